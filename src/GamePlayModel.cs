using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Session-wide game state held by GameFactory. Most flags are reset by initAny between games.
/// </summary>
public class GamePlayModel
{
    public string changeUserCode;

    public bool connectionNetWork;         //网络
    public bool loginNetWork;              //通道
    public bool callbackLoginBool;
    public int my_win;
    public int other_win;
    /// <summary>
    /// A field initializer only; initAny does not reset roundTime.
    /// </summary>
    public int roundTime = 30;

    /// <summary>
    /// Starts empty. It is only filled when initAny runs, which InitTwentyThree needs before it
    /// indexes slots 0-14.
    /// </summary>
    public List<int> twentyThreeBallList = new List<int>();

    public GamePlayModel()
    {
    }

    /// <summary>
    /// This is a method, not a constructor, despite the name. It creates the two lists that initAny
    /// clears, so it must run before initAny or initAny throws NullReferenceException.
    /// </summary>
    public void gamePlayModel()
    {
        edgeBallNum = new List<GameObject>();
        potBall = new List<GameObject>();

        // This field and joinMemoryRoomCallBack are set only here and not in initAny, so they
        // survive per-game resets.
        joinPlayerCreateMemoryRoom = false;

       //是否可以使用记忆房间
        joinMemoryRoomCallBack = true;

        // Runs last, after the lists exist.
        initAny();
    }

    /// <summary>
    /// 初始化参数
    /// </summary>
    public void initAny()
    {
        serveCueBall = false;  //是否发球
        
        edgeBallNum.Clear();
        potBall.Clear();
        loginOneMsg = false;
        loginMsg = false;
        strike = false;
        change = false;
        chooseColor = false;
        roundOver = false;
        gameover = false;
        sendChange = false;
        moveCueBall = false;
        reconnect = false;
        strike_player = false;
        winnerUsercode = string.Empty;
        mate_type = "1";
        watchBool = false;
        matchBool = false;
        matchOtherMessage = false;
        returnMode = false;
        createRoomBool = false;
        againResultBool = false;
        modeCountDown = 5f;
        gameMode = "1";
        changeUserCode = string.Empty;
        changeObjectString = string.Empty;
        joinReconnectRoomBool = false;
        gameFrame = 0;
        gameStrikeFrame = 0;
        my_win = 0;
        other_win = 0;
        firstCollisionBall = false;
        historyInfoBool = false;
        battleinfoBool = false;
        rankBool = false;

        ballRollingBool = false;
        putBlackBall = false;
        cueBallExceed = false;
      

        lineFreeRuleBool = false;

        lastHistory = false;
  
        canShowlastHistory = false;
        lastHistoryString = string.Empty;
        homePageRoomList = false;
        joinMemoryRoom = false;
        reLoading = false;
        create_room_uname = string.Empty;
        canUseChange = true;
        // Writes through the GameFactory instance rather than this object, so it only resets this
        // model when this object is that instance.
        GameFactory.GetInstance().gamePlayModel.random_hb = 0.0f;

        gameRule = GameRule.EightBallGame;
        // A new list in ascending order, 1-15. Any order received for a game replaces it after
        // this reset.
        twentyThreeBallList = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
        // Resets to 4 rounds and the current round to 0 on every reset.
        twentyThreeRound = 4;
        twentyThreeCurrentRound = 0;
        // Like random_hb, these also go through the factory instance.
        GameFactory.GetInstance().gamePlayModel.twentyThreeAnim = true;
        GameFactory.GetInstance().gamePlayModel.eightBallEnter = false;
    }

    /// <summary>
    /// 开球前
    /// </summary>
    public bool loginOneMsg { get; set; }

    /// <summary>
    /// 登陆状态
    /// </summary>
    public bool loginMsg { get; set; }

    /// <summary>
    /// 击球状态
    /// </summary>
    public bool strike { get; set; }

    /// <summary>
    /// 交换状态
    /// </summary>
    public bool change { get; set; }

    /// <summary>
    /// 选球状态
    /// </summary>
    public bool chooseColor { get; set; }

    /// <summary>
    /// 接收到请求轮数结束
    /// </summary>
    public bool roundOver { get; set; }

    /// <summary>
    /// 接收到请求局数结束
    /// </summary>
    public bool gameover { get; set; }

    /// <summary>
    /// 请求下一轮和下一局
    /// </summary>
    public bool sendChange { get; set; }

    /// <summary>
    /// 移动白球
    /// </summary>
    public bool moveCueBall { get; set; }

    /// <summary>
    /// 重连
    /// </summary>
    public bool reconnect { get; set; }

    /// <summary>
    /// 发送击球状态
    /// </summary>
    public bool strike_player { get; set; }

    /// <summary>
    ///  shifou shou dao duiying meiyou player  true 已接收
    /// </summary>
    public bool matchOtherMessage { get; set; }

    /// <summary>
    /// 退出
    /// </summary>
    public bool returnMode { get; set; }

    /// <summary>
    /// 一回合结束
    /// </summary>
    public bool roundOverBool { get; set; }

    /// <summary>
    /// 一局游戏结束
    /// </summary>
    public bool gameOverBool { get; set; }

    /// <summary>
    ///观战者 一局游戏结束
    /// </summary>
    public bool spectatorGameOverBool { get; set; }

    /// <summary>
    /// 创建房间返回
    /// </summary>
    public bool createRoomBool { get; set; }

    /// <summary>
    /// 请求房间号状态
    /// </summary>
    public bool roomStatusBool { get; set; }

    /// <summary>
    /// 再来一局的返回
    /// </summary>
    public bool againResultBool { get; set; }
    /// <summary>
    /// 加入重连房间成功
    /// </summary>
    public bool joinReconnectRoomBool { get; set; }
    /// <summary>
    /// 关注成功
    /// </summary>
    public bool followSuccess { get; set; }
    /// <summary>
    /// 取消关注成功
    /// </summary>
    public bool cancelFollowSuccess { get; set; }
    /// <summary>
    /// 游戏模式
    /// </summary>
    public string mate_type { get; set; }
    /// <summary>
    /// Reset to 5 by initAny.
    /// </summary>
    public float modeCountDown { get; set; }

    /// <summary>
    /// 判断是否是本人的球开始发球   为1时球可以开始移动
    /// </summary>
    public bool serveCueBall { get; set; }

    /// <summary>
    /// 每轮一个玩家第一个碰撞的球
    /// </summary>
    public GameObject collisionBall { get; set; }

    /// <summary>
    ///  每轮一个玩家第一个碰撞的球是否是第一个碰撞的球 
    /// </summary>
    public bool firstCollisionBall { get; set; }

    /// <summary>
    /// 碰撞到边的次数
    /// </summary>
    public List<GameObject> edgeBallNum { get; set; }

    /// <summary>
    /// 每轮一个玩家缓存打进得球
    /// </summary>
    public List<GameObject> potBall { get; set; }

    /// <summary>
    ///  用于存储获取游戏赢的玩家   要减掉该房间号
    /// </summary>
    public string winnerUsercode { get; set; }

    /// <summary>
    /// 游戏币增加数
    /// </summary>
    public int addGold { get; set; }

    /// <summary>
    /// 游戏币扣费数
    /// </summary>
    public int subGold { get; set; }

    /// <summary>
    ///  观战者状态
    /// </summary>
    public bool watchBool { get; set; }

    /// <summary>
    /// 控快进进度条滑动实时,是否更新(用两个相同的值,区分)
    /// </summary>
    public float moment { get; set; }

    /// <summary>
    /// 匹配状态
    /// </summary>
    public bool matchBool { get; set; }

    /// <summary>
    /// 约战状态
    /// </summary>
    public MatchType matchType { get; set; }

    /// <summary>
    /// 该局游戏的模式
    /// </summary>
    public string gameMode { get; set; }

    /// <summary>
    /// 消息传递过来的游戏类型
    /// </summary>
    public int game_mode { get; set; }
    /// <summary>
    /// 缓存数据用在下一个消息
    /// </summary>
    public string changeObjectString { get; set; }
    /// <summary>
    /// 每局胜利的玩家userCode
    /// </summary>
    public string roundUserCode { get; set; }
    /// <summary>
    ///  最后胜的玩家  要签到的玩家信息
    /// </summary>
    public int gameOverUserCode { get; set; }

    /// <summary>
    /// 再来一局(1是用户,2是观战者)
    /// </summary>
    public int againGame { get; set; }

    /// <summary>
    ///  战绩
    /// </summary>
    public bool historyInfoBool { get; set; }

    /// <summary>
    /// 对战信息
    /// </summary>
    public bool battleinfoBool { get; set; }

    /// <summary>
    /// 排行榜
    /// </summary>
    public bool rankBool { get; set; }

    /// <summary>
    /// 关注
    /// </summary>
    public bool followBool { get; set; }

    /// <summary>
    /// 返回玩家主页判断数据的来源
    /// </summary>
    public PageMode playerInfo_before { get; set; }


    /// <summary>
    /// 是谁在滚动
    /// </summary> 
    public bool ballRollingBool { get; set; }

    /// <summary>
    /// Not reset by initAny.
    /// </summary>
    public GameNeedCoin gameNeedCoin { get; set; }

    /// <summary>
    /// 游戏币用或者不用
    /// </summary>
   public UseCoinButton useCoinButton { get; set; }

    /// <summary>
    /// 黑8进洞
    /// </summary>
    public bool putBlackBall { get; set; }

    /// <summary>
    /// 母球犯规
    /// </summary>
    public bool cueBallExceed { get; set; }

    /////////////////////局数统计
    public bool jiasaiBool { get; set; }
    /////////////////////局数统计

    ////////////////////////////////直线规则
    public bool lineFreeRuleBool { get; set; }

    /// <summary>
    /// Reset to empty by initAny.
    /// </summary>
    public string create_room_uname { get; set; }

    public bool lastHistory { get; set; }


    public bool canShowlastHistory { get; set; }

    public string lastHistoryString { get; set; }

    /// <summary>
    /// 是否在游戏大厅显示房间列表
    /// </summary>
    public bool homePageRoomList { get; set; }

    /// <summary>
    /// 加入记忆房间
    /// </summary>
    public bool joinMemoryRoom { get; set; }
    /// <summary>
    /// 加入记忆房间回调(不到游戏房间)
    /// </summary>
    public bool joinMemoryRoomCallBack { get; set; }
    /// <summary>
    /// 消耗积分 extra:加时  reLoading:重新发牌
    /// </summary>
    public bool reLoading { get; set; }
    /// <summary>
    /// 随机数    -1：差时    1：顺时    0：本身比较球的总数
    /// </summary>
    public float random_hb { get; set; }
    /// <summary>
    /// The two expend-type strings are never reset in initAny and keep the last room's values.
    /// </summary>
    public string create_expend_type { get; set; }
    public string join_expend_type { get; set; }
    public bool joinPlayerCreateMemoryRoom { get; set; }
  
    //局时：变量增加30毫秒
    public int gameFrame { get; set; }
    //击球时：变量增加30毫秒
    public int gameStrikeFrame { get; set; }


    /// <summary>
    /// initAny sets this to true, unlike most flags here, which reset to false.
    /// </summary>
    public bool canUseChange { get; set; }

    /// <summary>
    /// initAny forces EightBallGame, so a fifteen-ball game must set gameRule again after every
    /// reset.
    /// </summary>
    public GameRule gameRule { set; get; }
    public int twentyThreeRound { get; set; }
    public int twentyThreeCurrentRound { get; set; }
    public bool twentyThreeAnim { get; set; }
    /// <summary>
    /// Not reset by initAny.
    /// </summary>
    public bool endStrike { get; set; }

    public bool eightBallEnter { get; set; }
}
