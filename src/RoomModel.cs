/// <summary>
/// Room description. Every RoomModel allocates its own PlayerModel, which also runs
/// PlayerModel.init.
/// </summary>
public class RoomModel
{
    public RoomModel() {
        // Defaults to MatchType.Mathing. The same enum also drives table-mode checks.
        roomType = MatchType.Mathing;
        roomNumber = string.Empty;
        roomName = string.Empty;

        roomPlayerTotalScene = 0;
        // Building this PlayerModel runs its init, which touches GameFactory, so a RoomModel
        // should not be built before GameFactory is available.
        createPlayer = new PlayerModel();
    }
    /// <summary>
    /// 房间号
    /// </summary>
    public string roomNumber { get; set; }
    /// <summary>
    /// 房间名称
    /// </summary>
    public string roomName { get; set; }

    /// <summary>
    /// 比赛或匹配   注意球桌模式同时使用了MatchType类型判断
    /// </summary>
    public MatchType roomType { get; set; }

    /// <summary>
    /// 消耗类型 1金币 2元宝
    /// </summary>
    public int roomExpendType { get; set; }
    /// <summary>
    /// 总局数
    /// </summary>
    public int roomPlayerTotalScene { get; set; }
    /// <summary>
    /// 一局玩家应加入 人数   只用在匹配中
    /// </summary>
    public int JoinOnePlayer { get; set; }
    /// <summary>
    /// 创建房间的玩家
    /// </summary>
    public PlayerModel createPlayer { get; set; }
}
