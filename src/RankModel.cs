/// <summary>
/// One leaderboard row. All fields except rank are strings.
/// </summary>
public class RankModel
{
    /// <summary>
    /// Nothing is initialized, so the string fields are null until assigned.
    /// </summary>
    public RankModel() { }

    /// <summary>
    /// 玩家昵称
    /// </summary>
    public string uname {get;set;}

    /// <summary>
    /// 胜率
    /// </summary>
    public string successPercent {get;set;}

    /// <summary>
    ///性别
    /// </summary>
    public string sex { get; set; }

    /// <summary>
    /// 头像
    /// </summary>
    public string icon { get; set; }

    /// <summary>
    /// userCode
    /// </summary>
    public string userCode { get; set; }
    /// <summary>
    /// 战斗力
    /// </summary>
    public string user_fighting_capacity { get; set; }
    /// <summary>
    /// 头像类型
    /// </summary>
    public string iconType { get; set; }
    /// <summary>
    /// 玩家名次
    /// </summary>
    public int rank {get;set;}
    /// <summary>
    /// 是不是圈子队长
    /// </summary>
    public string isCaptain { get; set; }
    /// <summary>
    /// 圈子名称
    /// </summary>
    public string circleName { get; set; }
}
