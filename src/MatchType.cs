/// <summary>
/// 比赛类型（ToString 即 SmartFox 房间名/游戏类型）
/// </summary>
public enum MatchType
{
    Mathing = 0,//默认
    integral_room,//积分房
    hb_room,//红包场
    activity_room,//活动红包场
    friend_pk,//好友约战
    twentyThree//23分
}
