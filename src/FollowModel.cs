/// <summary>
/// Follow-list entry. The three string fields start empty rather than null, so UI binding does not
/// need null checks.
/// </summary>
public class FollowModel
{
    public FollowModel() {
        // phone, iconType, sex and if_captain are not initialized and stay null or 0 until filled.
        user_name = string.Empty;
        icon = string.Empty;
        circleName = string.Empty;
    }

    /// <summary>
    /// 玩家名称
    /// </summary>
    public string user_name { get; set; }

    /// <summary>
    /// 玩家头像
    /// </summary>
    public string icon {get;set;}
    /// <summary>
    /// 玩家头像类型
    /// </summary>
    public int iconType { get; set; }
    /// <summary>
    /// 性别
    /// </summary>
    public int sex { get; set; }
    /// <summary>
    /// 圈子名称
    /// </summary>
    public string circleName { get; set; }
    /// <summary>
    /// 是否是圈子队长
    /// </summary>
    public int if_captain { get; set; }
    /// <summary>
    /// 有没有加对方好友
    /// </summary>
    public string phone { get; set; }
}
