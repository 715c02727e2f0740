/// <summary>
/// 界面文字
/// </summary>
public static class StringConfig
{
    #region ==玩家==
    /// <summary>
    /// Labels that a value follows end in a colon, as here and in roomName.
    /// </summary>
    public const string nicknameUI = "昵称:";
    public const string member = "队员";
    public const string captain = "队长";
    public const string followSuccess = "关注成功";
    public const string dontFollowSuccess = "已取消关注";
    #endregion

    #region ==换台提示==
    /// <summary>
    /// Each foul or swap message comes in a pair: the plain one speaks to the player who struck,
    /// and the Other one to the opponent who gains the turn.
    /// </summary>
    public const string jiQiuFoul = "击球犯规，对方获得自由球";
    public const string jiQiuFoulOther = "对方击球犯规，你获得自由球";
    public const string kaiQiuFoul = "开球犯规，对方获得线后自由球";
    public const string kaiQiuFoulOther = "对方开球犯规，你获得线后自由球";
    public const string changGui = "交换球权，轮到对方击球";
    public const string changGuiOther = "交换球权，轮到你击球";
    /// <summary>
    /// The timeout pair differs from the others: ToOther is the text for when the opponent timed
    /// out, and ToPlayer for when this player did.
    /// </summary>
    public const string changeStrike_NotServeCueBall_ToOther = "对方超时未击球，你获得线后自由球";
    public const string changeStrike_NotServeCueBall_ToPlayer = "你超时未击球，对方获得线后自由球";
    /// <summary>
    /// PotStrike.EndStrike shows this when the black eight goes in without the winning conditions,
    /// just before the opponent is recorded as winner.
    /// </summary>
    public const string wuRuFoul = "误入黑八，犯规输球";
    #endregion

    #region ==比赛==
    public const string firstStrike = "与你对战，你先开球";
    public const string secondStrike = "匹配成功，对手先开球";
    public const string JoinCreateRoomMyStart = "对手已加入，你先开球";
    public const string JoinCreateRoomOtherStart = "对手已加入，对手先开球";
    /// <summary>
    /// biFen ends in a space, and di and biSaiKaiShi are fragments that read as a sentence only
    /// with a round number placed between them.
    /// </summary>
    public const string biFen = "比分 ";
    public const string di = "第";
    public const string biSaiKaiShi = "局比赛开始";
    public const string gameover_Win = "恭喜你赢得比赛";
    public const string gameover_Lose = "很遗憾，你输掉了比赛";
    public const string giveUp = "认输";
    public const string backHomePage = "返回首页";
    public const string zhaqing = "炸清";
    public const string jieqing = "接清";
    #endregion

    #region ==房间==
    public const string roomName = "房间号:";
    public const string integral_room_name = "公平竞技，实力对决";
    public const string inputRoomName = "请输入好友房间号";
    public const string joinCreateRoom = "房间创建成功，等待好友加入";
    public const string joinPrivateRoomFail = "请输入正确的房间号";
    public const string noRoom = "房间不存在";
    public const string waitOwner_online = "房主在线，请等待房主开始游戏";
    public const string waitOwner_offline = "房主不在线，请稍后再来";
    public const string my_refuse = "你已拒绝对方加入房间";
    public const string other_refuse = "房主拒绝了你的加入请求";
    public const string player_to_spectator_error = "进入观战失败，比赛可能已结束";
    /// <summary>
    /// choose_gameMode is only an opening fragment, unlike timeLimitFree, which is a complete note
    /// in parentheses.
    /// </summary>
    public const string choose_gameMode = "(消耗";
    public const string timeLimitFree = "(限时免费)";
    #endregion

    #region ==货币==
    public const string gold = "金币";
    public const string silver = "银币";
    public const string integral = "积分";
    public const string HongBao = "红包";
    /// <summary>
    /// These per-round units pair with gold and silver above and read correctly only after an
    /// amount.
    /// </summary>
    public const string gold_minimum = "金币/局";
    public const string silver_minimum = "银币/局";
    public const string HBMode = "红包赛:";
    public const string share_gift_yb = "分享可获得";
    #endregion

    #region ==历史记录==
    /// <summary>
    /// Room labels for the history list, one for each kind of room a past match was played in.
    /// </summary>
    public const string free_room = "免费场";
    public const string gold_room = "金币场";
    public const string HB_room = "红包场";
    public const string PK_room = "好友PK";
    #endregion

    #region ==网络==
    /// <summary>
    /// Connection status texts; loginFail asks the user to retry later rather than reporting a
    /// cause.
    /// </summary>
    public const string needConnectNet = "网络未连接，请检查网络设置";
    public const string reconnectionServer = "正在重新连接服务器...";
    public const string loginSucess = "登录成功";
    public const string loginFail = "登录失败，请稍后重试";
    #endregion

    #region ==其他==
    public const string shareAPPQuan = "我在台球游戏里打了一场精彩的比赛，快来一起玩吧！";
    /// <summary>
    /// The Bluetooth pair: one text when no cue device is found, one when it connects.
    /// </summary>
    public const string notFindBLE = "未找到电子球杆，请打开蓝牙并靠近球杆";
    public const string connectBLE = "电子球杆连接成功";
    #endregion
}
