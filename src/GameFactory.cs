/*
 * Holds the shared state of a billiards client in one lazily created instance: lobby and room
 * lists, ball and cue objects, player and spectator models, Bluetooth and compass values, and
 * references to the main UI panels. initGame resets the per-game models and collections, looks up
 * the UI objects by tag and sets which panels start visible, so it has to run before other code
 * reads fields such as ballDic or gamePlayModel. The remaining methods each build a message
 * through SendSocket.sendMessage with a numeric code and pass it, with the current room number, to
 * a SmartFox call for a strike, a cue-direction change, a colour choice, a cue-ball placement or
 * the end of a round.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using Thread = System.Threading.Thread;

public class GameFactory
{
    /// <summary>
    /// Created by the first GetInstance call and returned by every later one.
    /// </summary>
    private static GameFactory _instance;

    #region ==work==
    public string OnGUI;
    public bool gameTest = false;//是否是单机测试
    public bool testLog = false;//假数据的判断，只在单机时打开
    public int gameCatchCode;//防作弊
    #endregion

    #region ==作弊如果出现，会出现数据无法更新时，重新加载预制体==
    public List<string> toastString = new List<string>();//toast队列
    /// <summary>
    /// 游戏中---/游戏房间数
    /// </summary>
    public List<RoomModel> roomList = new List<RoomModel>();//大厅房间列表数据
    /// <summary>
    /// Like roomList above, this list is created when the instance is constructed and initGame
    /// never replaces it, so both keep their contents across games.
    /// </summary>
    public List<GameObject> roomObjList = new List<GameObject>();//大厅房间列表实例化的Obj集合
    public GameObject table;//灰球桌实例化GameObj 掉落球时判断用到
    public GameObject SceneModel; //自由球规则点实例化
    /// <summary>
    /// Null until initGame creates it empty; MoveCue.getCompass reads the entry under key 0, so
    /// that key must be filled before compass input arrives.
    /// </summary>
    public Dictionary<int, GameObject> ballDic;//灰球集合
    public List<GameObject> ballShadowList;//红灰球阴影集合
    public List<GameObject> myBallList;//落袋序号球
    public int myBallIndex;//球序号
    /// <summary>
    /// Starts at -1, and initGame does not reset it.
    /// </summary>
    public int selectBallNum = -1;
    public Dictionary<int, GameObject> ballDicRemove;//移除自由球后球的灰球集合

    public Vector3 moveCueBallVec3;//自由球 中 点击目标
    /// <summary>
    /// initGame sets this to null, and MoveCue.getCompass dereferences it once a compass starting
    /// heading exists, so it must be assigned before then.
    /// </summary>
    public GameObject cueObj;//球杆
    public PlayMode playMode;//当前模式
    public PlayMode playModeBefore;//之前模式
    public FoulPlace foulPlace;
    public GameObject ballLight;//灰球背光实例化GameObj
    public PlayerType playerType;//玩家类型球的选择
    public GamePlayModel gamePlayModel; //游戏运行时 各种参数记录
    public Dictionary<string, GameTypeModel> gameTypeModelDic;
    #endregion

    #region ==玩家信息==
    public PlayerModel playerModel; //本人 各种参数 记录
    public PlayerModel playerModelAnother; //对手 各种参数 记录
    public PlayerModel spectatorPlayerModel;//旁观者 各种参数 记录
    public PlayerModel spectatorPlayerModelAnother;//旁观者对手 各种参数 记录
    public PlayerModel playerModelInfo;//玩个人信息 记录
    #endregion

    #region ==流程控制参数==
    public bool foulNearBall;//是否碰到接近球 犯规
    public bool cueInitBool;//球杆是否鼠标初始化

    public float cueForce;//球杆力量
    public PotStrike potStrike;
    public PotAnother potAnother;
    public PotTwentyThree potTwentyThree;
    public PotTwentyThreeAnother potTwentyThreeAnother;
    public TableHole factHole;//虚拟球洞位置
    public bool cueBallHole;//案子被进洞
    public System.Threading.Timer t;
    public Socket clientSocket;//socket连接
    public string clientId;
    /// <summary>
    /// initGame resets it to Change.Common; the changeDroit methods choose which player's uid to
    /// send by testing whether it is Common.
    /// </summary>
    public Change change;
    public StrikeModel strikeModel;
    public bool adjustCue;
    public bool pickUp;
    #endregion

    #region ==基础界面==
    public GameObject homePageUI;//主页
    public GameObject gameUI;//游戏中
    public GameObject gameoverUI;//结束页面
    public GameObject toastUI;

    public GameObject otherUI;
    public GameObject spectatorUI;
    public GameObject joinMemoryRoomUI;//断线时类似toast重连效果ui
    public GameObject noticeObj;
    #endregion

    /// <summary>
    /// 新手教程
    /// </summary>
    #region ==新手教学==
    public GameObject noviceCourse; //新手教学UI
    public bool isNovice; //记录是否是新手
    public bool isEndNovice = true; //记录是否已经结束新手教程过
    #endregion

    /// <summary>
    /// 红包场
    /// </summary>
    #region ==红包场==
    public bool activity_hb;
    #endregion

    #region ==蓝牙==
    public GameObject blueTouthLEObj;//蓝牙gameobject
    public GameObject scrollView;//滚动条

    public float bleNum = 0;//蓝牙击打时的数值
    public BleType bleType;//蓝牙类型
    /// <summary>
    /// -1000 lies outside the 0 to 360 compass range and marks that no starting heading is recorded
    /// yet; MoveCue.getCompass stores its first reading here and measures every later reading
    /// against it.
    /// </summary>
    public float directionBenchmark = -1000f;//安卓指南针方向
    public bool bleStrike;//蓝牙是否击打成功
    #endregion

    #region ==数据交换==
    public TipsModel tipsModel;//提示
    public int gameCode;//游戏编码
    public string BLEName;//蓝牙名称 如果不是后台设置 会是nothing
    public Vector3 rotateBallPos;//球旋转时 球的坐标
    public float phoneAngle;//手机倾斜角度
    public bool isARMode;
    public bool isSupport;
    public float beforeHitTime;//瞄准时球杆击打前的数据
    public float afterHitTime;//瞄准时球杆击打后的数据
    public bool initPlayerModel;//重置变量
    public RoomModel roomModel;
    public int clubType;//本人 还是对手
    public float shiftCue;//球杆移动
    #endregion

    #region ==历史记录记录==
    /// <summary>
    /// Null until initGame assigns new empty lists to this and to the ranking and follow
    /// collections below; each call to initGame discards the previous lists.
    /// </summary>
    public List<HistoryModel> historyList;//历史记录集合
    public List<GameObject> historyObjList;//历史记录实例化的Obj集合
    #endregion

    #region ==排行榜数据==
    public List<RankModel> rankingList;//排行榜
    public List<GameObject> rankingObjList;//排行榜实例化的Obj集合
    #endregion

    #region ==最近/已关注玩家数据==
    public List<FollowModel> followList;//关注玩家列表数据
    public List<GameObject> followObjList;//关注玩家列表实例化Obj集合
    #endregion

    #region ==游戏截屏==
    public UnityEngine.Texture2D screenshotTexture;//截图Texture2d
    public string filename;//文件名
    #endregion

    #region ==抽水活动，开启/结束，在线人数==
    public string gold_onLine_number;//金币活动开启及在线人数
    public string hb_onLine_number;//红包活动开启及在线人数
    #endregion

    #region ==线杆表情控制==
    public bool expressionBool;//表情状态  开启/结束
    #endregion

    #region == 拖动杆事件记录==
    public bool isMoveClub;
    public bool isReadHit;
    #endregion

    #region ==Sockt收数据==
    private int lengthMax = 0;
    private int lengthNow = 0;
    private byte[] receive;
    private NetWork netWork = new NetWork();
    private bool complete = true;
    #endregion

    #region ==观战==
    public SpectatorsModel mySpectatorsModel = new SpectatorsModel();//观战者Model
    public List<SpectatorsModel> spectatorsList = new List<SpectatorsModel>();//观战者列表信息
    public List<RoomModel> allRoomList = new List<RoomModel>();//所有的房间信息
    public List<RoomModel> hongBaoRoomList = new List<RoomModel>();//红包场房间信息
    public List<RoomModel> goldRoomList = new List<RoomModel>();//金币场房间信息
    public List<RoomModel> twentyThreeRoomList = new List<RoomModel>();//21+2房间信息
    #endregion

    #region ==阿拉伯和谐提示==
    public GameObject waitSmartCallBack;
    #endregion

    #region ==距离==
    public GameObject UICameraobj;//克隆UIcamera
    #endregion

    #region ==提示click==
    public GameObject onClickObj;
    #endregion

    #region ==追加项目==
    public int useCue = 2;//是否需要3项：1：需要 2：不需要
    public string operationHand = "left";//记录左右手瞄准。
    public GameObject xuanDingObj;//悬顶界面
    public bool gameoverBool;//以前的数据清除掉                                                
    public float strikeTemp_0 = 1.8f;//力量条击打判断区间值
    public float strikeTemp_1 = 2.5f;//力量条击打判断区间值
    public float strikeValue_0 = 1.5f;//力量条击打判断区间值
    public float strikeValue_1 = 2.2f;//力量条击打判断区间值
    public Vector3 cueBallStartRota = new Vector3(-89.4003f, -162.6001f, 111.1002f);//择大、小角度 是否超过角度就严重大小值
    #endregion

    #region ==三人对战==
    public GameObject disConnectLogo;//断线

    #endregion

    #region ==购买道具提示==
    public GameObject buyToApp;//手机
    #endregion

    #region ==游戏结束判断==
    public GameObject initGameObj;//游戏进行中的父级物体，当在游戏中判断是否tag为disConnect时，如果tag是disConnect就证明游戏已经结束
    #endregion

    #region ==后台返回的各种提示==
    /// <summary>
    /// Smartfox返回
    /// </summary>
    public List<List<string>> smartFoxCallBackQueue = new List<List<string>>();//存储后台返回的结果；通讯本身没有轮询机制，只有回调机制
    /// <summary>
    /// initGame sets it back to true on every call.
    /// </summary>
    public bool queueExecutable = true;//是否可真的执行队列函数的判断
    #endregion

    #region ==跑马灯效果==
    public List<string> worldNoticeList = new List<string>();//世界广播队列
    #endregion

    /// <summary>
    /// The class has only the default public constructor, so new GameFactory() elsewhere would give
    /// a separate object that the send methods below ignore.
    /// </summary>
    public static GameFactory GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameFactory();
        }
        return _instance;
    }

    /// <summary>
    /// 游戏核心逻辑-初始化值
    /// </summary>
    public void initGame()
    {
        // Per-game containers are replaced with fresh, empty ones, so any reference to the old
        // dictionaries or lists held elsewhere stops seeing updates.
        roomModel = new RoomModel();
        ballDic = new Dictionary<int, GameObject>();
        ballShadowList = new List<GameObject>();
        gameTypeModelDic = new Dictionary<string, GameTypeModel>();
        myBallList = new List<GameObject>();
        myBallIndex = 0;
        ballDicRemove = new Dictionary<int, GameObject>();

        cueObj = null;
        // Both mode fields start at Serve, so playModeBefore equals playMode until a mode change
        // is recorded.
        playMode = PlayMode.Serve;
        playModeBefore = PlayMode.Serve;
        playerType = PlayerType.Free;

        cueForce = 0;
        foulNearBall = false;
        cueInitBool = false;

        t = null;
        // The model's gamePlayModel method runs right after construction, before any send method
        // reads canUseChange, gameFrame or winnerUsercode.
        gamePlayModel = new GamePlayModel();
        gamePlayModel.gamePlayModel();
        // Only the opponent and spectator models are replaced; playerModel and playerModelInfo
        // keep their current values through a reset.
        playerModelAnother = new PlayerModel();
        spectatorPlayerModel = new PlayerModel();
        spectatorPlayerModelAnother = new PlayerModel();
        potStrike = new PotStrike();
        potAnother = new PotAnother();
        potTwentyThree = new PotTwentyThree();
        potTwentyThreeAnother = new PotTwentyThreeAnother();
        change = Change.Common;
        strikeModel = new StrikeModel();

        // Bluetooth strike values are cleared here, but directionBenchmark is not, so a compass
        // starting heading from an earlier game stays in force.
        bleNum = 0;
        bleType = BleType.Null;
        bleStrike = false;
        queueExecutable = true;
        tipsModel = new TipsModel();
        historyList = new List<HistoryModel>();//历史记录集合
        historyObjList = new List<GameObject>();//历史记录实例化的Obj集合
        rankingList = new List<RankModel>();//排行榜
        rankingObjList = new List<GameObject>();//排行榜实例化的Obj集合
        followList = new List<FollowModel>();//关注玩家列表数据
        followObjList = new List<GameObject>();//关注玩家列表实例化Obj集合

        // BLEName is overwritten with a fixed default on each call, replacing any name set
        // earlier.
        BLEName = "Nordic_BPS";//连接默认的蓝牙类型
        rotateBallPos = new Vector3(0f, 0f, 0f);

        //找界面
        homePageUI = GameObject.FindGameObjectWithTag("HomePageUI");
        // FindGameObjectWithTag returns an active object with the tag, or null when none is
        // active, so each tagged object must be active when initGame runs; several of them are
        // deactivated at the end of this method.
        gameUI = GameObject.FindGameObjectWithTag("GamePlayUI");
        gameoverUI = GameObject.FindGameObjectWithTag("GameOverUI");
        initGameObj = GameObject.FindGameObjectWithTag("GamePlay");
        UICameraobj = GameObject.FindGameObjectWithTag("UICamera");
        onClickObj = GameObject.FindGameObjectWithTag("OnClick");
        toastUI = GameObject.FindGameObjectWithTag("ToastUI");
        otherUI = GameObject.FindGameObjectWithTag("OtherUI");
        scrollView = GameObject.FindGameObjectWithTag("ScrollView");
        noticeObj = GameObject.FindGameObjectWithTag("NoticeObj");
        // noticeObj has to be found first because these three panels are located by child name
        // under it; a missing parent or child throws a NullReferenceException here.
        joinMemoryRoomUI = noticeObj.transform.Find("JoinMemoryRoom").gameObject;
        disConnectLogo = noticeObj.transform.Find("DisConnectLogo").gameObject;
        waitSmartCallBack = noticeObj.transform.Find("WaitSmartCallBack").gameObject;
        blueTouthLEObj = GameObject.FindGameObjectWithTag("BlueTouthLE");
        xuanDingObj = GameObject.FindGameObjectWithTag("XuanDingObj");
        buyToApp = GameObject.FindGameObjectWithTag("BuyToApp");

        //&&新手教学找 
        noviceCourse = GameObject.FindGameObjectWithTag("NoviceCourseUI");
        spectatorUI = GameObject.FindGameObjectWithTag("SpectatorUI");
        // SceneModel is looked up by object name rather than by tag.
        SceneModel = GameObject.Find("SceneModel");

        //初始ui及物体显示
        noviceCourse.SetActive(false);
        // Only the home page is switched on; the novice course, game, spectator, game-over and
        // toast panels, and xuanDingObj, start hidden.
        homePageUI.SetActive(true);
        gameUI.SetActive(false);
        spectatorUI.SetActive(false);
        gameoverUI.SetActive(false);
        toastUI.SetActive(false);
        xuanDingObj.SetActive(false);
    }

    public Vector3 ballBeeline(Vector3 cueball, Vector3 targetBall)
    {
        return new Vector3(0, 0, 0);

    }

    public void login()
    {
    }

    /*
     * 击球
     */
    public void strikeWithServer()
    {
        // Message code 2 carries the strike; like every sender below, this reads roomModel through
        // GetInstance() rather than this.
        SmartFox.smartServer("STRIKE", GameFactory.GetInstance().roomModel.roomNumber, "strike", SendSocket.sendMessage(2));
    }

    /// <summary>
    /// 变换球杆方向
    /// </summary>
    public void changeDroit()
    {
        // When canUseChange is false nothing is sent and gameFrame stays unchanged.
        if (GameFactory.GetInstance().gamePlayModel.canUseChange)
        {
            string message = SendSocket.sendMessage(3);

            // The frame counter is raised before sending, so with gameFrame at 5 the change goes
            // out tagged 6.
            GameFactory.GetInstance().gamePlayModel.gameFrame++;

            // When change is anything but Common the opponent's uid is sent, otherwise the local
            // player's.
            if (GameFactory.GetInstance().change != Change.Common)
            {
                SmartFox.smartChange("CHANGE", GameFactory.GetInstance().roomModel.roomNumber, "change_user_info", message, GameFactory.GetInstance().playerModelAnother.uid, GameFactory.GetInstance().gamePlayModel.gameFrame);
            }
            else
            {
                SmartFox.smartChange("CHANGE", GameFactory.GetInstance().roomModel.roomNumber, "change_user_info", message, GameFactory.GetInstance().playerModel.uid, GameFactory.GetInstance().gamePlayModel.gameFrame);
            }
        }
    }

    /// <summary>
    /// 变换球杆方向
    /// </summary>
    public void changeDroitOther()
    {
        if (GameFactory.GetInstance().gamePlayModel.canUseChange)
        {
            // Same steps as changeDroit with message code 20, but the uid choice is reversed: the
            // local player's uid when change is not Common, the opponent's when it is.
            string message = SendSocket.sendMessage(20);

            GameFactory.GetInstance().gamePlayModel.gameFrame++;

            if (GameFactory.GetInstance().change != Change.Common)
            {
                SmartFox.smartChange("CHANGE", GameFactory.GetInstance().roomModel.roomNumber, "change_user_info", message, GameFactory.GetInstance().playerModel.uid, GameFactory.GetInstance().gamePlayModel.gameFrame);
            }
            else
            {
                SmartFox.smartChange("CHANGE", GameFactory.GetInstance().roomModel.roomNumber, "change_user_info", message, GameFactory.GetInstance().playerModelAnother.uid, GameFactory.GetInstance().gamePlayModel.gameFrame);
            }
        }
    }

    /// <summary>
    /// 变换球杆方向
    /// </summary>
    public void changeDroitTwentyThree()
    {
        if (GameFactory.GetInstance().gamePlayModel.canUseChange)
        {
            // Message code 22 with changeDroit's uid choice: the opponent when change is not
            // Common, the local player when it is.
            string message = SendSocket.sendMessage(22);

            GameFactory.GetInstance().gamePlayModel.gameFrame++;

            if (GameFactory.GetInstance().change != Change.Common)
            {
                SmartFox.smartChange("CHANGE", GameFactory.GetInstance().roomModel.roomNumber, "change_user_info", message, GameFactory.GetInstance().playerModelAnother.uid, GameFactory.GetInstance().gamePlayModel.gameFrame);
            }
            else
            {
                SmartFox.smartChange("CHANGE", GameFactory.GetInstance().roomModel.roomNumber, "change_user_info", message, GameFactory.GetInstance().playerModel.uid, GameFactory.GetInstance().gamePlayModel.gameFrame);
            }
        }
    }

    /// <summary>
    /// 变换球杆方向
    /// </summary>
    public void changeDroitOtherTwentyThree()
    {
        if (GameFactory.GetInstance().gamePlayModel.canUseChange)
        {
            // Message code 23 with changeDroitOther's reversed uid choice: the local player when
            // change is not Common, the opponent when it is.
            string message = SendSocket.sendMessage(23);

            GameFactory.GetInstance().gamePlayModel.gameFrame++;

            if (GameFactory.GetInstance().change != Change.Common)
            {
                SmartFox.smartChange("CHANGE", GameFactory.GetInstance().roomModel.roomNumber, "change_user_info", message, GameFactory.GetInstance().playerModel.uid, GameFactory.GetInstance().gamePlayModel.gameFrame);
            }
            else
            {
                SmartFox.smartChange("CHANGE", GameFactory.GetInstance().roomModel.roomNumber, "change_user_info", message, GameFactory.GetInstance().playerModelAnother.uid, GameFactory.GetInstance().gamePlayModel.gameFrame);
            }
        }
    }

    public void chooseColor()
    {
        // chooseColor and chooseColorOther send the same command and key and differ only in
        // message code, 4 here and 21 below.
        SmartFox.smartServer("CHOOSECOLOR", GameFactory.GetInstance().roomModel.roomNumber, "choose_color", SendSocket.sendMessage(4));
    }

    public void chooseColorOther()
    {
        SmartFox.smartServer("CHOOSECOLOR", GameFactory.GetInstance().roomModel.roomNumber, "choose_color", SendSocket.sendMessage(21));
    }

    public void roundOver(bool giveGold)
    {
        // The winner's user code is sent with the string flag 1 when giveGold is true and 0
        // otherwise.
        if (giveGold)
        {
            SmartFox.smartRoundOver(GameFactory.GetInstance().roomModel.roomNumber, GameFactory.GetInstance().gamePlayModel.winnerUsercode, "1");
        }
        else
        {
            SmartFox.smartRoundOver(GameFactory.GetInstance().roomModel.roomNumber, GameFactory.GetInstance().gamePlayModel.winnerUsercode, "0");
        }
    }

    public void gameCatch()
    {
    }

    /// <summary>
    /// 摆球
    /// </summary>
    public void moveCueBall()
    {
        // Sends message code 8 without checking playMode or foulPlace first.
        SmartFox.smartServer("MOVECUEBALL", GameFactory.GetInstance().roomModel.roomNumber, "move_cueball", SendSocket.sendMessage(8));
    }
}
