/// <summary>
/// Spectatable room entry. Counts and codes are kept as strings; game_type uses 1, 2 or 4.
/// </summary>
public class SpectatorsModel
{
    public SpectatorsModel() { 
    }
    /// <summary>
    /// 房间号
    /// </summary>
    public string roomNum { get; set; }
    /// <summary>
    /// 1普通 2计时 4积分
    /// </summary>
    public string game_type { get; set; }
    /// <summary>
    /// 观众数
    /// </summary>
    public string spectators_count { get; set; }
    /// <summary>
    /// 玩家昵称
    /// </summary>
    public string userName { get; set; }
    /// <summary>
    /// 玩家性别
    /// </summary>
    public string user_sex { get; set; }
    /// <summary>
    /// 玩家头像类型
    /// </summary>
    public string user_icon { get; set; }
    /// <summary>
    /// The by_ fields are the second player's name, sex and icon, paired with the userName fields
    /// above.
    /// </summary>
    public string by_userName { get; set; }
    public string by_user_sex { get; set; }
    public string by_user_icon { get; set; }
}
