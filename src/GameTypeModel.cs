/// <summary>
/// Pricing and reward settings per game mode. The amounts are kept as strings, so callers must
/// parse them.
/// </summary>
public class GameTypeModel
{
    public GameTypeModel()
    {
        // Only these eight strings start empty; every other string field here stays null until
        // assigned.
        awardGold = string.Empty;
        expendGold = string.Empty;
        awardSilver = string.Empty;
        expendSilver = string.Empty;
        yb_title = string.Empty;
        gold_title = string.Empty;
        award_RMB_hb = string.Empty;
        expend_gold_hb = string.Empty;
    }
    /// <summary>
    /// gameMode has no default and is null until set.
    /// </summary>
    public string gameMode { get; set; }

    /// <summary>
    ///  胜利奖励元宝
    /// </summary>
    public string awardGold { get; set; }
    /// <summary>
    ///  消耗元宝
    /// </summary>
    public string expendGold { get; set; }
    /// <summary>
    ///  胜利奖励金币
    /// </summary>
    public string awardSilver { get; set; }
    /// <summary>
    ///  消耗金币
    /// </summary>
    public string expendSilver { get; set; }

    /// <summary>
    ///  元宝的称呼
    /// </summary>
    public string yb_title { get; set; }
    /// <summary>
    ///  金币的称呼
    /// </summary>
    public string gold_title { get; set; }

    /// <summary>
    ///  红币比赛最小奖励
    /// </summary>
    public string award_RMB_hb { get; set; }
    /// <summary>
    ///  红币比赛消耗的元宝数
    /// </summary>
    public string expend_gold_hb { get; set; }

    /// <summary>
    ///  金币约战消耗金币数
    /// </summary>
    public string expend_silver_pk { get; set; }

    /// <summary>
    ///  计时场的称呼
    /// </summary>
    public string pk_title { get; set; }

    /// <summary>
    ///  计时场消耗金币数
    /// </summary>
    public string timing_vip { get; set; }

    /// <summary>
    ///  分享奖励元宝数
    /// </summary>
    public string share_award_yb { get; set; }

    #region  表情房 
    /// <summary>
    /// 表情房表情购买的价格
    /// </summary>
    public string emo_buy_value { get; set; }

    /// <summary>
    /// 表情房表情的有效时间
    /// </summary>
    public string emo_limit_time { get; set; }
    #endregion

    #region 积分场
    /// <summary>
    /// 积分场玩家每天赠送的免费积分
    /// </summary>
    public string user_everyday_free_jf { get; set; }

    /// <summary>
    /// 积分场vip玩家每天赠送的免费积分
    /// </summary>
    public string vip_everyday_free_jf { get; set; }

    /// <summary>
    /// 红币比赛中奖励的红币数量的起始值
    /// </summary>
    public string competition_hb_award_min { get; set; }
    /// <summary>
    /// 红币比赛中奖励的红币数量的结束范围
    /// </summary>
    public string competition_hb_award_max { get; set; }

    /// <summary>
    /// 报名一次红币比赛消耗的1万积分   
    /// </summary>
    public string competition_hb_expend_integral { get; set; }

    /// <summary>
    /// 积分约战中奖励的金币值
    /// </summary>
    public string competition_integral_award_gold { get; set; }

    /// <summary>
    /// 积分约战中奖励的元宝值
    /// </summary>
    public string competition_integral_award_yb { get; set; }

    /// <summary>
    /// 积分约战消耗的金币
    /// </summary>
    public string competition_integral_expend_gold { get; set; }


    /// <summary>
    /// 积分约战消耗的元宝
    /// </summary>
    public string competition_integral_expend_yb { get; set; }

    /// <summary>
    /// 赠送积分
    /// </summary>
    public string award_integral_free { get; set; }
    /// <summary>
    /// 赠送积分
    /// </summary>
    public string award_integral_free_vip { get; set; }

    /// <summary>
    ///  一轮比赛一个玩家的免费积分额   就是每日积分上限  
    /// </summary>
    public string competition_free_integral_limit { get; set; }
    /// <summary>
    ///一轮比赛一个玩家的免费积分额   就是每日积分上限
    /// </summary>
    public string competition_free_integral_limit_vip { get; set; }

    /// <summary>
    /// 积分场锦标赛的积分奖励  免费场
    /// </summary>
    public string tournament_free_integral_award_value { get; set; }

    /// <summary>
    /// 积分场锦标赛的积分奖励 金币场
    /// </summary>
    public string tournament_gold_integral_award_gold_value { get; set; }

    /// <summary>
    /// 23球局时的每一轮
    /// </summary>
    public int score_23_round_value { get; set; }
    #endregion

    #region 新手指导相关
    /// <summary>
    /// 战胜 轻松新手 奖励的金币
    /// </summary>
    public string game_guidance_award_gold { get; set; }

    /// <summary>
    /// 战胜 正常水平 奖励的奖金
    /// </summary>
    public string game_guidance_award_bonus { get; set; }
    #endregion
}
