/// <summary>
/// One finished-match record. Only loser_sex is a public field; all other data uses properties.
/// </summary>
public class HistoryModel
{
    /// <summary>
    /// A public field rather than a property, so serializers that only map properties may skip it.
    /// </summary>
    public int loser_sex;

    public HistoryModel() { 
   
    }
    /// <summary>
    /// ID
    /// </summary>
    public long id { get; set; }
    /// <summary>
    /// 游戏类型  播报消息需要用这个类型
    /// </summary>
    public int type { get; set; }
    /// <summary>
    /// 游戏规则  比如当局23还不够，需要学播报为21选11，对应：907
    /// </summary>
    public int mateType { get; set; }
    /// <summary>
    /// 胜利玩家编码
    /// </summary>
    public string winner_ucode { get; set; }
    /// <summary>
    /// 胜利玩家昵称
    /// </summary>
    public string winner_uname { get; set; }
    /// <summary>
    /// 胜利玩家头像地址
    /// </summary>
    public string winner_icon_url { get; set; }
    /// <summary>
    /// 胜利玩家头像类型
    /// </summary>
    public int winner_icon_type { get; set; }
    /// <summary>
    /// 胜利玩家性别
    /// </summary>
    public int winner_sex { get; set; }
    /// <summary>
    /// 胜利奖励
    /// </summary>
    public string winner_award_value { get; set; }
    /// <summary>
    /// 失败玩家昵称
    /// </summary>
    public string loser_uname { get; set; }
    /// <summary>
    /// 失败玩家头像
    /// </summary>
    public string loser_icon_url { get; set; }
    /// <summary>
    /// 失败玩家编码
    /// </summary>
    public string loser_ucode { get; set; }
    /// <summary>
    /// 失败玩家头像类型
    /// </summary>
    public int loser_icon_type { get; set; }
    /// <summary>
    /// 失败玩家消耗
    /// </summary>
    public string loser_expend_value { get; set; }
    /// <summary>
    /// 创建时间
    /// </summary>
    public string createDate { get; set; }
    /// <summary>
    /// 失败玩家消耗类型
    /// </summary>
    public int loser_expend_type { get; set; }
}
