using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Player profile and per-game state. The constructor calls init first and then sets identity
/// fields, so init must not depend on them.
/// </summary>
public class PlayerModel
{
    public PlayerModel()
    {
        // Runs before the assignments below, so the string defaults set here are the final values
        // for those fields.
        init();
        userCode = string.Empty;
        download = false;
        gameMode = "1";
        circleName = string.Empty;
        uid = string.Empty;
        if_vip = "0";

        playerPhoto = string.Empty;
        roomName = string.Empty;
        bleAddress = string.Empty;
        if_lottery = string.Empty;
        loginSp = string.Empty;
        ownerBool = false;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void init()
    {
        // Appends to OnGUI on the factory instance each time a PlayerModel is built or reset.
        GameFactory.GetInstance().OnGUI += "11111";
        zhaqing = string.Empty;
        jieqing = string.Empty;
        // Resets roundTime to 60, while GamePlayModel's own roundTime field defaults to 30.
        roundTime = 60;

        sort = PoolEightBallSort.Null;
        tableHole = TableHole.Null;

        // The fifteen-ball score state is cleared each init, and twentyThreeList gets a new
        // instance instead of being cleared.
        twentyThreeFraction = 0;
        twentyThreeFractionBefore = 0;
        twentyThreeList = new List<int>();
    }

    /// <summary>
    /// 头像是否下载成功
    /// </summary>
    public bool download { get; set; }

    /// <summary>
    ///  米大师的登陆的唯一编码   追加游戏名
    /// </summary>
    public string uid { get; set; }

    /// <summary>
    ///  米大师的昵称 
    /// </summary>
    public string gameUserName { get; set; }

    /// <summary>
    ///  数据库的userCode 
    /// </summary>
    public string userCode { get; set; }

    /// <summary>
    /// 玩家的终端code
    /// </summary>
    public int playerCode { get; set; }

    /// <summary>
    /// 玩家昵称
    /// </summary>
    public string playerName { get; set; }

    /// <summary>
    /// 玩家段位
    /// </summary>
    public string playerRank { get; set; }

    /// <summary>
    /// 玩家pai照片
    /// </summary>
    public string playerPhoto { get; set; }

    /// <summary>
    ///  玩家头像类型  1本地头像   2网络头像
    /// </summary>
    public int playerSex { get; set; }

    /// <summary>
    /// 玩家的红币
    /// </summary>
    public float balance { get; set; }

    /// <summary>
    /// 玩家的积分
    /// </summary>
    public float integral { get; set; }

    /// <summary>
    /// 玩家的元宝
    /// </summary>
    public int gold { get; set; }

    /// <summary>
    /// 玩家的金币
    /// </summary>
    public int silver { get; set; }

    /// <summary>
    /// 玩家的每日免费积分
    /// </summary>
    public int free_integral_num { get; set; }

    /// <summary>
    /// 玩家的vip等级
    /// </summary>
    public string if_vip { get; set; }

    /// <summary>
    /// 玩家头像类型
    /// </summary>
    public int playerPhotoType { get; set; }

    /// <summary>
    /// 赢了游戏币数
    /// </summary>
    public float gameWinCoin { get; set; }

    /// <summary>
    /// 输了游戏币数
    /// </summary>
    public float gameLoseCoin { get; set; }

    /// <summary>
    /// 判断每局玩家花了几秒钟  时间处理
    /// </summary>
    public int roundTime { get; set; }

    /// <summary>
    ///  玩家所有普通球的种类
    /// </summary>
    public PoolEightBallSort sort { get; set; }

    /// <summary>
    ///  玩家所有的什么球进入一号球洞
    /// </summary>
    public TableHole tableHole { get; set; }

    /// <summary>
    /// 每局开始时前把玩家所有的球洞都要缓存一份
    /// </summary>
    public TableHole tableHoleCache { get; set; }

    /// <summary>
    /// 房间模式（玩家的房间关系）
    /// </summary>
    public string gameMode { get; set; }

    /// <summary>
    /// 房间名称
    /// </summary>
    public string roomName { get; set; }

    /// <summary>
    /// 圈子名称
    /// </summary>
    public string circleName { get; set; }
    /// <summary>
    ///  是不是圈子的队长
    /// </summary>
    public int if_captain { get; set; }
    /// <summary>
    /// 玩家的胜率
    /// </summary>
    public double win_rate { get; set; }
    /// <summary>
    /// 玩家的逃跑率
    /// </summary>
    public double run_away_rate { get; set; }
    /// <summary>
    /// 玩家的战力值
    /// </summary>
    public int comprehensive { get; set; }
    /// <summary>
    /// 玩家的总场次
    /// </summary>
    public int total_number { get; set; }
    /// <summary>
    /// 米大师的token
    /// </summary>
    public string token { get; set; }
    /// <summary>
    /// 炸请
    /// </summary>
    public string zhaqing { get; set; }
    /// <summary>
    /// 解请
    /// </summary>
    public string jieqing { get; set; }
    /// <summary>
    ///  三连胜
    /// </summary>
    public string three_win_streak { get; set; }
    /// <summary>
    /// 用于缓存玩家查询本次比赛的信息 炸清
    /// </summary>
    public string zhaqing_GameOver { get; set; }
    /// <summary>
    /// 用于缓存玩家查询本次比赛的信息 解清
    /// </summary>
    public string jieqing_GameOver { get; set; }
    /// <summary>
    /// 用于缓存玩家查询本次比赛的信息 三连胜
    /// </summary>
    public string three_win_streak_GameOver { get; set; }
    /// <summary>
    /// 8球|23球中打败8自由发挥|23球的团队名称
    /// </summary>
    public string champion_user { get; set; }
    /// <summary>
    /// 玩家第一名获得的积分数
    /// </summary>
    public string champion_jc_value { get; set; }
    /// <summary>
    /// 玩家的userCode
    /// </summary>
    public string otherUserCode { get; set; }
    /// <summary>
    /// 玩家的团队编码
    /// </summary>
    public string team_code { get; set; }
    /// <summary>
    /// 玩家所选用的球桌蓝牙地址
    /// </summary>
    public string bleAddress { get; set; }
    /// <summary>
    /// 自己创房间房主
    /// </summary>
    public bool ownerBool { get; set; }
    /// <summary>
    /// 玩家是否在线 0：离线 1：在线
    /// </summary>
    public string onLine_status { get; set; }
    /// <summary>
    /// 玩家的累计胜场
    /// </summary>
    public string leizhu { get; set; }

    /// <summary>
    /// 玩家状态返回值
    /// </summary>
    public string whether_online_status { get; set; }

    /// <summary>
    /// 米大师摇身一变的标识
    /// </summary>
    public string loginSp { get; set; }
    /// <summary>
    /// 玩家判断知否有新安装情关闭摇8
    /// </summary>
    public string if_lottery { get; set; }
    /// <summary>
    /// 玩家是否领取了积分
    /// </summary>
    public string if_user_integral { get; set; }

    #region  23球专用
    /// <summary>
    /// 23球服务器传递过来的玩家得分   玩家继承后清0
    /// </summary>
    public int twentyThreeFraction { get; set; }
    /// <summary>
    /// 23球玩家击打前的玩家得分   玩家继承后清0
    /// </summary>
    public float twentyThreeFractionBefore { get; set; }

    /// <summary>
    /// 23球状态1状态共5秒时存储假超时球的球洞位置放入到该List中 求一次
    /// </summary>
    public List<int> twentyThreeList { get; set; }
    #endregion
}
