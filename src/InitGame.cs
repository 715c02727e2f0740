/*
 * Sets up and runs a billiards scene from one MonoBehaviour whose static instance other code
 * reaches, with almost all game state read from and written to the GameFactory singleton. Awake
 * prepares the factory state, the balls, the table and a hidden cue, calls SmartFox to connect
 * when needed, and copies the saved hand, club and cue preferences into the settings toggles. Each
 * frame, Update waits for every ball to stop after a shot. It then passes the turn to the matching
 * pot handler or, in free play, brings the cue back through waitLookBall. After that it turns
 * pointer drags into cue rotation or into an orbiting watch camera. The other public methods move
 * the camera, step the cue model along its axis, refresh the match-title UI and write debug log
 * files.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 初始化游戏，将相应的对象生成
/// </summary>

public class InitGame : MonoBehaviour
{

    /// <summary>
    /// Quadrant of a screen point relative to the cue ball's projected screen position, as worked
    /// out by touchDirection.
    /// </summary>
    public enum TouchPositionByCueBall { LeftUp, LeftDown, RightUp, RightDown };

    //触摸点
    public float downMouse;
    /// <summary>
    /// Pointer position from the previous frame while dragging. Update resets it after each applied
    /// drag, so moveX and moveY are per-frame deltas, not totals since the press. downMouse holds
    /// the same x on its own for the strike-mode and watch-mode rotations.
    /// </summary>
    public Vector2 downMouseVector2;
    private float downMouse_x;
    private float downMouse_y;
    //触摸时间
    private float timeDown;
    /// <summary>
    /// Yaw speed in degrees per second for the choose-ball drag, computed from the horizontal drag
    /// and timeDown; it is recomputed on every frame that uses it.
    /// </summary>
    private float tempV;

    // 按下时碰撞
    private RaycastHit objhit;
    /// <summary>
    /// _ray and objhit are refilled every frame to test whether the pointer is over a UI-layer
    /// collider seen by the UI camera.
    /// </summary>
    private Ray _ray;

    private RaycastHit objhit3D;
    /// <summary>
    /// _ray3D is built from the main camera in watch mode, next to the UI ray.
    /// </summary>
    private Ray _ray3D;

    //字符串
    public UILabel textMessage;
    //玩家聚焦对象
    private GameObject lookBallObj;
    /// <summary>
    /// Orbit rig for watch mode. lookCamera is a child of lookBallObj, so turning lookBallObj
    /// swings lookCamera around it, and the main camera is then placed at lookCamera. Both objects
    /// are created in InitCameraFollow.
    /// </summary>
    private GameObject lookCamera;

    private float downPos;
    //记录球桌位置
    [HideInInspector]
    public BallTableDirection tableDir;
    /// <summary>
    /// Assigned in Awake, so the last InitGame to wake becomes the shared instance.
    /// </summary>
    public static InitGame instance;

    /// <summary>
    /// Countdown in seconds that limits the match-title dial refresh in Update to about once per
    /// second. Update subtracts Time.deltaTime and resets it to 1 when it reaches zero or below.
    /// </summary>
    private float strikeTime = 1f;

    [HideInInspector]
    public Quaternion clubRota = Quaternion.identity;
    private float socketHeartTime = 3f;

    private float attackTime = 0.5f;
    private Quaternion attackRota = Quaternion.identity;

    private int num = 0;

    /// <summary>
    /// before and after are only written by cameraMove.
    /// </summary>
    private GameObject before;
    private GameObject after;

    // Use this for initialization
    void Awake()
    {
        // Assigned first so that anything run during the rest of Awake can already reach this
        // component through instance.
        instance = this;
#region 游戏初始化化设置

        // Both debug switches start off on every launch. gameTest gates the on-screen debug text
        // in Update, and testLog gates SaveFile and SaveFileTongBu.
        GameFactory.GetInstance().gameTest = false;
        GameFactory.GetInstance().testLog = false;

        // Both log files are removed at startup, so Rule.txt, which SaveFile appends to, only
        // holds entries from the current run.
        RemoveFile(Application.persistentDataPath, "GameBug.txt");
        RemoveFile(Application.persistentDataPath, "Rule.txt");
        //设置文本框颜色
        textMessage.color = Color.white;
        //设置文本框字体大小
        textMessage.fontSize = 15;

        // Runs before initPoolEight, which reads initGameObj and ballDic from the factory;
        // initCue, called at its end, needs the balls keyed 0 and 8 to be present.
        GameFactory.GetInstance().initGame();
        initPoolEight();
        // The connection is started only when gameUserName is not empty and no network login is
        // recorded yet.
        if (!GameFactory.GetInstance().playerModel.gameUserName.Equals(string.Empty) && !GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {
            SmartFox.smartInit();
            SmartFox.smartConnect();
        }
        // Created here because loadHead later goes through AsyncImageDownload.Instance.
        AsyncImageDownload.CreateSingleton();
        // Free play starts ready to aim rather than in the factory's default mode.
        if (GameFactory.GetInstance().playerType == PlayerType.Free)
        {
            GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
        }
        // Saved preferences are copied into the factory first; the toggles below read GameStatus
        // again rather than these copies.
        GameFactory.GetInstance().operationHand = GameStatus.getHand();
        GameFactory.GetInstance().clubType = GameStatus.getUseClub();
        GameFactory.GetInstance().useCue = GameStatus.getUseCue();

        // Settings panel with three toggle pairs; in each pair exactly one toggle is switched on,
        // matching the saved value.
        Transform loginSetUI = GameFactory.GetInstance().gameUI.transform.Find("Menu").Find("Menu").Find("SetUp_Sprite");
        // Only the exact string "left" selects the left-handed layout; any other stored value
        // falls through to right-handed.
        if (GameStatus.getHand() == "left")
        {
            loginSetUI.Find("Toggle_1").Find("Toggle_Left").GetComponent<UIToggle>().value = true;
            loginSetUI.Find("Toggle_1").Find("Toggle_Right").GetComponent<UIToggle>().value = false;
            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().leftHand();
        }
        else
        {
            loginSetUI.Find("Toggle_1").Find("Toggle_Left").GetComponent<UIToggle>().value = false;
            loginSetUI.Find("Toggle_1").Find("Toggle_Right").GetComponent<UIToggle>().value = true;
            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().rightHand();
        }

        // A stored club value of 0 turns on Toggle_Nine; every other value turns on
        // Toggle_Snooker.
        if (GameStatus.getUseClub() == 0)
        {
            loginSetUI.Find("Toggle_2").Find("Toggle_Nine").GetComponent<UIToggle>().value = true;
            loginSetUI.Find("Toggle_2").Find("Toggle_Snooker").GetComponent<UIToggle>().value = false;
        }
        else
        {
            loginSetUI.Find("Toggle_2").Find("Toggle_Nine").GetComponent<UIToggle>().value = false;
            loginSetUI.Find("Toggle_2").Find("Toggle_Snooker").GetComponent<UIToggle>().value = true;
        }
        // The cue uses the same mapping: 0 selects Toggle_Amateur, and anything else selects
        // Toggle_Major.
        if (GameStatus.getUseCue() == 0)
        {
            loginSetUI.Find("Toggle_3").Find("Toggle_Amateur").GetComponent<UIToggle>().value = true;
            loginSetUI.Find("Toggle_3").Find("Toggle_Major").GetComponent<UIToggle>().value = false;
        }
        else
        {
            loginSetUI.Find("Toggle_3").Find("Toggle_Amateur").GetComponent<UIToggle>().value = false;
            loginSetUI.Find("Toggle_3").Find("Toggle_Major").GetComponent<UIToggle>().value = true;
        }
#endregion

        // Builds the watch-mode orbit rig last; Update uses lookBallObj and lookCamera only in
        // watch mode.
        InitCameraFollow();
    }

    public void test()
    {
        Debug.Log("adasdasd");
    }

    // Use this for initialization
    void Start()
    {
    }

    void InitCameraFollow()
    {
        // Both objects are created at the world origin with lookBallObj as the pivot. The child
        // offset of (-1.75, 0.5, 0) puts the camera point 1.75 units out and 0.5 up, so it circles
        // the pivot at that radius when the pivot turns.
        lookBallObj = new GameObject("lookBallObj");
        lookCamera = new GameObject("lookCamera");
        lookCamera.transform.parent = lookBallObj.transform;
        lookCamera.transform.localPosition = new Vector3(-1.75f, 0.5f, 0f);
    }

    /// <summary>
    /// Resets a finished game for another round. It re-racks the balls for the current rule, tweens
    /// the camera back to its start pose, and clears both players' state and the per-game counters.
    /// Only the eight-ball and twenty-three rules re-rack; any other rule keeps the current ball
    /// positions but still gets every other reset.
    /// </summary>
    public void reStart()
    {
        if (GameFactory.GetInstance().gamePlayModel.gameRule == GameRule.EightBallGame)
        {
            GameFactory.GetInstance().initGameObj.GetComponent<InitEightBall>().initPoolEightBall();
        }
        else if (GameFactory.GetInstance().gamePlayModel.gameRule == GameRule.TwentyThreeGame)
        {
            GameFactory.GetInstance().initGameObj.GetComponent<InitTwentyThree>().initTwentyThreeBall();
        }

        GameFactory.GetInstance().expressionBool = false;
        GameFactory.GetInstance().onClickObj.GetComponent<OnClick>().lookButton();

        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().chooseCamera();

        GameFactory.GetInstance().playerModel.init();
        GameFactory.GetInstance().playerModelAnother.init();
        GameFactory.GetInstance().playerModelAnother.download = false;
        GameFactory.GetInstance().gamePlayModel.serveCueBall = false;
        // Round time goes back to 30. Update divides by this value for the title dial, so a player
        // roundTime of 15 is drawn as 15*360/30 = 180 degrees.
        GameFactory.GetInstance().gamePlayModel.roundTime = 30;
        GameFactory.GetInstance().gamePlayModel.my_win = 0;
        GameFactory.GetInstance().gamePlayModel.other_win = 0;
        GameFactory.GetInstance().gamePlayModel.twentyThreeCurrentRound = 0;
        GameFactory.GetInstance().gamePlayModel.twentyThreeAnim = true;

        // With endStrike true and the mode set to ChooseBall, the next Update skips the stop
        // check, which needs StrikeBall mode.
        GameFactory.GetInstance().gamePlayModel.endStrike = true;
        GameFactory.GetInstance().potStrike.reInit();
        GameFactory.GetInstance().playMode = PlayMode.ChooseBall;

        // The cue stays hidden until cueShow places it again.
        GameFactory.GetInstance().cueObj.SetActive(false);
        tableDir = BallTableDirection.ZhengMian;
    }

    /// <summary>
    /// 初始化珠三角8球的球
    /// </summary>
    public void initPoolEight()
    {
        // Balls are created before the table is set up and before initCue, which places the cue at
        // ballDic[0] and aims it at ballDic[8].
        GameFactory.GetInstance().initGameObj.GetComponent<InitEightBall>().createPoolEightBall();
        GameFactory.GetInstance().initGameObj.GetComponent<InitEightBall>().initPoolEightTable();
        initCue();
    }

    /// <summary>
    /// 初始化珠三角8球的视角
    /// </summary>
    public void initPoolEightCamera()
    {
        // Watch mode makes Update orbit the camera on drag. In AR mode only the mode changes, and
        // the main camera's pose is left alone.
        GameFactory.GetInstance().playMode = PlayMode.Watch;
        if (!GameFactory.GetInstance().isARMode)
        {
            Camera.main.transform.position = new Vector3(Config.startNewLayPosX, Config.startNewLayPosY, Config.startNewLayPosZ);
            tableDir = BallTableDirection.ZhengMian;
            Camera.main.transform.rotation = Quaternion.Euler(new Vector3(Config.startNewLayRotX, Config.startNewLayRotY, Config.startNewLayRotZ));
            Camera.main.fieldOfView = Config.fieldView;
        }
    }

    /// <summary>
    /// 初始化球杆
    /// </summary>
    public void initCue()
    {
        // LookAt aims the object's forward axis at ballDic[8], then 90 degrees are taken off the
        // yaw. cueShow applies the same offset, so both keep the cue in the same relation to its
        // target.
        GameFactory.GetInstance().cueObj = (GameObject)Instantiate(Resources.Load("Prefabs/QiuGan"));
        GameFactory.GetInstance().cueObj.transform.position = GameFactory.GetInstance().ballDic[0].transform.position;
        GameFactory.GetInstance().cueObj.transform.LookAt(GameFactory.GetInstance().ballDic[8].transform);
        GameFactory.GetInstance().cueObj.transform.rotation = Quaternion.Euler(GameFactory.GetInstance().cueObj.transform.localEulerAngles.x, GameFactory.GetInstance().cueObj.transform.localEulerAngles.y - 90, GameFactory.GetInstance().cueObj.transform.localEulerAngles.z);
        // cueInitBool records that the cue exists; the cue is then hidden until cueShow activates
        // it.
        GameFactory.GetInstance().cueInitBool = true;
        if (!GameFactory.GetInstance().isARMode)
        {
            // FollowTarget on the main camera is only driven outside AR mode.
            Camera.main.transform.GetComponent<FollowTarget>().SceneMove();
        }
        GameFactory.GetInstance().cueObj.SetActive(false);
    }

    /// <summary>
    /// Each frame first runs the end-of-shot check for the current player type. Then, unless the
    /// novice course is active, it handles pointer input, either for aiming the cue or for orbiting
    /// the watch camera.
    /// </summary>
    void Update()
    {

        // Copies the factory's debug text into the label only while gameTest is on; Awake turns it
        // off.
        if (GameFactory.GetInstance().gameTest)
        {
            textMessage.text = GameFactory.GetInstance().OnGUI;
        }

        if (GameFactory.GetInstance().playerType == PlayerType.Batter)
        {
            // The stop check runs only once a shot is under way: StrikeBall mode with the cue
            // created and hidden. Every ball must report a lineSpeed of zero or less, and a single
            // moving ball keeps endStrike false for this frame. An empty ballDic counts as stopped
            // at once.
            if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall && GameFactory.GetInstance().cueObj != null && !GameFactory.GetInstance().cueObj.activeSelf)
            {
                bool isBallStop = true;
                foreach (var tempBall in GameFactory.GetInstance().ballDic.Values)
                {
                    BallModel ballModel = tempBall.transform.GetComponent<Ball>().ballModel;
                    if (Formula.lineSpeed(ballModel.lineDirection) > 0)
                    {
                        isBallStop = false;
                    }
                }
                if (isBallStop)
                {
                    // Switching to PlayMode.Null keeps this check from running again for the same
                    // shot. The own-side handler for the active rule then settles the result, and
                    // waitPutBlackBall clears putBlackBall 0.3 seconds later.
                    GameFactory.GetInstance().gamePlayModel.ballRollingBool = false;
                    GameFactory.GetInstance().playMode = PlayMode.Null;
                    StartCoroutine(waitPutBlackBall());
                    if (GameFactory.GetInstance().gamePlayModel.gameRule == GameRule.EightBallGame)
                    {
                        GameFactory.GetInstance().potStrike.EndStrike();
                    }
                    else if (GameFactory.GetInstance().gamePlayModel.gameRule == GameRule.TwentyThreeGame)
                    {
                        GameFactory.GetInstance().potTwentyThree.EndStrike();
                    }
                    GameFactory.GetInstance().gamePlayModel.endStrike = true;
                }
                else
                {
                    GameFactory.GetInstance().gamePlayModel.endStrike = false;
                }
            }

            // Refreshes the own dial and zeroes the opponent's about once per second. Example: a
            // playerModel.roundTime of 10 with a gamePlayModel.roundTime of 30 gives 10*360/30 =
            // 120 degrees about z.
            if (strikeTime <= 0)
            {
                strikeTime = 1f;
                GameObject matchTitle = GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Match_Title").gameObject;
                float dialAngle = GameFactory.GetInstance().playerModel.roundTime * 360 / GameFactory.GetInstance().gamePlayModel.roundTime;
                matchTitle.transform.Find("MyData").Find("XuanQiu").localEulerAngles = new Vector3(0, 0, dialAngle);
                matchTitle.transform.Find("OtherData").Find("XuanQiu").localEulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                strikeTime -= Time.deltaTime;
            }
        }
        else if (GameFactory.GetInstance().playerType == PlayerType.Match)
        {
            // Same stop check as for the batter, but the result goes to the opponent-side handlers
            // potAnother and potTwentyThreeAnother.
            if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall && GameFactory.GetInstance().cueObj != null && !GameFactory.GetInstance().cueObj.activeSelf)
            {
                bool isBallStop = true;
                foreach (var tempBall in GameFactory.GetInstance().ballDic.Values)
                {
                    BallModel ballModel = tempBall.transform.GetComponent<Ball>().ballModel;
                    if (Formula.lineSpeed(ballModel.lineDirection) > 0)
                    {
                        isBallStop = false;
                    }
                }
                if (isBallStop)
                {
                    GameFactory.GetInstance().gamePlayModel.ballRollingBool = false;
                    GameFactory.GetInstance().playMode = PlayMode.Null;
                    StartCoroutine(waitPutBlackBall());
                    if (GameFactory.GetInstance().gamePlayModel.gameRule == GameRule.EightBallGame)
                    {
                        GameFactory.GetInstance().potAnother.EndStrike();
                    }
                    else if (GameFactory.GetInstance().gamePlayModel.gameRule == GameRule.TwentyThreeGame)
                    {
                        GameFactory.GetInstance().potTwentyThreeAnother.EndStrike();
                    }
                    GameFactory.GetInstance().gamePlayModel.endStrike = true;
                }
                else
                {
                    GameFactory.GetInstance().gamePlayModel.endStrike = false;
                }
            }

            // Drives the opponent's dial from playerModelAnother. In AR mode the timer is not
            // reset here, so once it reaches zero this block does nothing until the mode changes.
            if (strikeTime <= 0)
            {
                if (!GameFactory.GetInstance().isARMode)
                {

                    strikeTime = 1f;
                    GameObject matchTitle = GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Match_Title").gameObject;
                    float dialAngle = GameFactory.GetInstance().playerModelAnother.roundTime * 360 / GameFactory.GetInstance().gamePlayModel.roundTime;
                    matchTitle.transform.Find("OtherData").Find("XuanQiu").localEulerAngles = new Vector3(0, 0, dialAngle);
                    matchTitle.transform.Find("MyData").Find("XuanQiu").localEulerAngles = new Vector3(0, 0, 0);
                }
            }
            else
            {
                strikeTime -= Time.deltaTime;
            }
        }
        else if (GameFactory.GetInstance().playerType == PlayerType.Free)
        {
            // In free play the cue ball counts as moving only while cueBallHole is false, so a
            // pocketed cue ball that is still rolling does not delay the end of the shot. Every
            // other ball must have stopped.
            if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall && GameFactory.GetInstance().cueObj != null && !GameFactory.GetInstance().cueObj.activeSelf)
            {
                bool isBallStop = true;
                foreach (var tempBall in GameFactory.GetInstance().ballDic.Values)
                {
                    BallModel ballModel = tempBall.transform.GetComponent<Ball>().ballModel;
                    if (Formula.lineSpeed(ballModel.lineDirection) > 0 && ballModel.ballType != PoolEightBallSort.CueBall)
                    {
                        isBallStop = false;
                    }
                    if (Formula.lineSpeed(ballModel.lineDirection) > 0 && ballModel.ballType == PoolEightBallSort.CueBall && !GameFactory.GetInstance().cueBallHole)
                    {
                        isBallStop = false;
                    }
                }
                if (isBallStop)
                {
                    // Clears the last contact and both rotation inputs so the next aim starts from
                    // zero, and returns to ChooseBall at once; waitLookBall sets ChooseBall again
                    // after its delay.
                    GameFactory.GetInstance().gamePlayModel.collisionBall = null;
                    GameFactory.GetInstance().gamePlayModel.ballRollingBool = false;
                    GameFactory.GetInstance().rotateBallPos = Vector3.zero;
                    GameFactory.GetInstance().gameUI.GetComponent<RotateBall>().rotateBall = Vector3.zero;
                    GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                    if (GameFactory.GetInstance().isNovice)
                    {
                        // Novice step three. If the ball keyed 8 is still on the table and the cue
                        // ball was not pocketed, the hint is shown and the aim line turned back on
                        // for another try. If ball 8 is gone, the course moves to step four. If
                        // the cue ball was pocketed, the rest of that step is left to waitLookBall
                        // after its one-second delay.
                        if (NoviceCourse.instance.noviceType == NoviceCourseType.Third)
                        {
                            if (GameFactory.GetInstance().ballDic.ContainsKey(8))
                            {
                                if (!GameFactory.GetInstance().cueBallHole)
                                {
                                    NoviceCourse.instance.NotInShow();
                                    NoviceCourse.instance.line.enabled = true;
                                }
                            }
                            else
                            {
                                NoviceCourse.instance.noviceType = NoviceCourseType.Fourth;
                                if (!GameFactory.GetInstance().cueBallHole)
                                {
                                    NoviceCourse.instance.OperationCourse();
                                    // Records course progress as 3. On the first run it reports
                                    // "3" through SmartFox when a network is available and a login
                                    // is recorded; otherwise it shows the disconnect logo.
                                    GameStatus.setNoviceCourseNum(3);
                                    if (NoviceCourse.instance.isFirst)
                                    {
                                        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                                        {
                                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
                                            SmartFox.smartGuidanceStatistic("3");
                                        }
                                        else
                                        {
                                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                                        }
                                    }
                                }
                            }
                        }
                        else if (NoviceCourse.instance.noviceType == NoviceCourseType.Seventh)
                        {
                            // Step seven. If ball 8 is still present, the course goes to NotIn.
                            // Otherwise it moves to step eight and, on the first run, reports "8"
                            // in the same way as step three.
                            if (GameFactory.GetInstance().ballDic.ContainsKey(8))
                            {
                                NoviceCourse.instance.NotInShow();
                                NoviceCourse.instance.noviceType = NoviceCourseType.NotIn;
                                NoviceCourse.instance.OperationCourse();
                            }
                            else
                            {
                                NoviceCourse.instance.noviceType = NoviceCourseType.Eighth;
                                NoviceCourse.instance.OperationCourse();
                                if (NoviceCourse.instance.isFirst)
                                {
                                    if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                                    {
                                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
                                        SmartFox.smartGuidanceStatistic("8");
                                    }
                                    else
                                    {
                                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                                    }
                                }
                            }
                        }
                    }
                    if (GameFactory.GetInstance().gamePlayModel.firstCollisionBall)
                    {
                        GameFactory.GetInstance().gamePlayModel.serveCueBall = true;
                    }
                    // A pocketed cue ball waits one second before waitLookBall restores it.
                    // Otherwise the cue ball's resting position is stored in beforeCueBall, and
                    // the cue comes back after a zero-second wait.
                    float cueBallHoleTime = 0;
                    if (GameFactory.GetInstance().cueBallHole)
                    {
                        cueBallHoleTime = 1;
                    }
                    else
                    {
                        GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().beforeCueBall = GameFactory.GetInstance().ballDic[0].transform.position;
                    }
                    StartCoroutine(waitLookBall(cueBallHoleTime));
                }
            }
        }

        // Nothing below runs while the novice course is active.
        if (GameFactory.GetInstance().isNovice) return;

        if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall || GameFactory.GetInstance().playMode == PlayMode.ChooseBall)
        {
            // Input is ignored while pickUp or isReadHit is set.
            if (!GameFactory.GetInstance().pickUp && !GameFactory.GetInstance().isReadHit)
            {
                // In AR mode, before the strike starts, the local shooter's cue is turned to face
                // the AR camera and given a 90-degree yaw. Its z angle is then zeroed so it has no
                // roll. The aim line direction is taken from the cue's Cue child to the cue ball.
                if (GameFactory.GetInstance().isARMode && !GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").GetComponent<ARGameUI>().isStrike)
                {
                    if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Free)
                    {
                        GameFactory.GetInstance().cueObj.transform.LookAt(ARKitController.instance.ar_camera.transform);
                        GameFactory.GetInstance().cueObj.transform.Rotate(new Vector3(0, 90, 0));
                        GameFactory.GetInstance().cueObj.transform.eulerAngles = new Vector3(GameFactory.GetInstance().cueObj.transform.eulerAngles.x, GameFactory.GetInstance().cueObj.transform.eulerAngles.y, 0f);
                        GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction =
                            GameFactory.GetInstance().cueObj.transform.Find("Cue").position -
                                    GameFactory.GetInstance().ballDic[0].transform.position;
                    }
                }
                else
                {
                    // In AR mode this branch is reached only once ARGameUI reports a strike, and
                    // input ends here. Outside AR, the GameUI strike flag ends input in the same
                    // way.
                    if (GameFactory.GetInstance().isARMode)
                    {
                        return;
                    }
                    if (GameFactory.GetInstance().gameUI.GetComponent<GameUI>().isStrike)
                    {
                        return;
                    }
                    // Layer 5 is Unity's built-in UI layer. If a ray from the UI camera hits a
                    // collider on that layer, the pointer is over the interface, and drags there
                    // do not move the cue.
                    bool touchOffUI = true;
                    _ray = GameFactory.GetInstance().UICameraobj.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(_ray, out objhit))
                    {
                        if (objhit.collider.gameObject.layer == 5)
                        {
                            touchOffUI = false;
                        }
                    }                    

                    if (touchOffUI)
                    {
                        // A new press resets the drag reference and timeDown, so the first held
                        // frame measures movement from the press point.
                        if (Input.GetMouseButtonDown(0))
                        {
                            downMouse = Input.mousePosition.x;
                            downMouseVector2 = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                            timeDown = 0;

                            downMouse_x = Input.mousePosition.x;
                            downMouse_y = Input.mousePosition.y;
                        }

                        if (Input.GetMouseButton(0))
                        {
                            // Only the shooter can turn the cue, and only while it is visible;
                            // adjustCue is set in the factory while this happens.
                            if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Free)
                            {
                                if (GameFactory.GetInstance().cueObj.activeSelf)
                                {
                                    GameFactory.GetInstance().adjustCue = true;

                                    if (GameFactory.GetInstance().playMode == PlayMode.ChooseBall)
                                    {
                                        TouchPositionByCueBall touchPosition = touchDirection(Input.mousePosition);
                                        
                                        float moveX = 0.0f;
                                        float moveY = 0.0f;

                                        moveX = Input.mousePosition.x - downMouseVector2.x;
                                        moveY = Input.mousePosition.y - downMouseVector2.y;

                                        // The larger axis of this frame's drag decides what moves.
                                        // Horizontal drags yaw the cue around CueControl.target,
                                        // and vertical drags raise or lower the cue's Camera
                                        // child.
                                        if (Mathf.Abs(moveX) >= Mathf.Abs(moveY))
                                        {
                                            if (moveX != 0)
                                            {
                                                timeDown += Time.deltaTime;
                                                // Speed grows with the square of the drag, and
                                                // timeDown is about one frame's deltaTime here
                                                // because it is zeroed after each use. Example: a
                                                // moveX of 10 px at 0.02 s gives |10/0.02|/200*10 =
                                                // 25 degrees per second, a 0.5-degree turn this
                                                // frame. Values above 1000 are divided by 10, so
                                                // 2500 becomes 250.
                                                tempV = Mathf.Abs(moveX / timeDown) / 200 * moveX;
                                                if (Mathf.Abs(tempV) > 1000)
                                                {
                                                    tempV = tempV / 10;
                                                }
                                                GameFactory.GetInstance().cueObj.transform.RotateAround(GameFactory.GetInstance().cueObj.GetComponent<CueControl>().target.transform.position, new Vector3(0, 1, 0), tempV * Time.deltaTime);
                                            }

                                            // Zeroed every frame so the next rate uses only that
                                            // frame's time.
                                            timeDown = 0;
                                        }
                                        else
                                        {
                                            // Each pixel of vertical drag moves the camera 1/500
                                            // of a unit, so 50 px lifts it by 0.1. The result is
                                            // clamped to the range 0.3 to 2.5.
                                            GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition = new Vector3(GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.x, GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.y + moveY/500, GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.z);
                                            if (GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.y > 2.5f)
                                            {
                                                GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition = new Vector3(GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.x, 2.5f, GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.z);
                                            }
                                            if (GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.y < 0.3f)
                                            {
                                                GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition = new Vector3(GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.x, 0.3f, GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.z);
                                            }
                                        }
                                    }
                                    else if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall)
                                    {
                                        // While striking, only a slower yaw is allowed. The x
                                        // change since the last frame divided by 8 gives degrees
                                        // per second, so 40 px at 0.02 s turns the cue 0.1
                                        // degrees.
                                        GameFactory.GetInstance().cueObj.transform.RotateAround(GameFactory.GetInstance().cueObj.GetComponent<CueControl>().target.transform.position, new Vector3(0, 1, 0), (Input.mousePosition.x - downMouse) * 1f / 8 * Time.deltaTime);
                                    }

                                    // The reference moves to the current point after each applied
                                    // frame, so the deltas above are per frame rather than since
                                    // the press.
                                    downMouse = Input.mousePosition.x;
                                    downMouseVector2 = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

                                    downMouse_x = Input.mousePosition.x;
                                    downMouse_y = Input.mousePosition.y;

                                    // The cue ball's aim line runs from the cue's Cue child toward
                                    // the cue ball and is recomputed after each turn, so it stays
                                    // in line with the cue.
                                    GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction =
                                        GameFactory.GetInstance().cueObj.transform.Find("Cue").position -
                                                GameFactory.GetInstance().ballDic[0].transform.position;
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (GameFactory.GetInstance().playMode == PlayMode.Watch)
        {
            // Watch mode orbits lookBallObj on horizontal drag unless something is picked up. A
            // press over the UI still updates downMouse, so sliding off the interface does not
            // cause a jump.
            if (!GameFactory.GetInstance().pickUp)
            {
                bool touchOffUI = true;//>>>>>>>>>>>>>>>>Ray检测
                _ray = GameFactory.GetInstance().UICameraobj.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                _ray3D = Camera.main.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(_ray, out objhit))
                {
                    if (objhit.collider.gameObject.layer == 5)
                    {
                        downMouse = Input.mousePosition.x;
                        touchOffUI = false;
                    }

                }

                if (touchOffUI)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        downMouse = Input.mousePosition.x;
                    }

                    if (Input.GetMouseButton(0))
                    {
                        GameFactory.GetInstance().adjustCue = false;
                        if (!GameFactory.GetInstance().isARMode)
                        {
                            // Outside AR, the main camera is moved to lookCamera and aimed at the
                            // pivot before the pivot turns this frame. The turn rate is 10 degrees
                            // per second per pixel, so a 5 px drag at 0.02 s turns the pivot 1
                            // degree.
                            Camera.main.transform.position = lookCamera.transform.position;
                            Camera.main.transform.LookAt(lookBallObj.transform);
                        }
                        lookBallObj.transform.RotateAround(lookBallObj.transform.position, new Vector3(0, 1, 0), (Input.mousePosition.x - downMouse) * 10 * Time.deltaTime);
                        downMouse = Input.mousePosition.x;
                    }
                }

            }
        }

    }

    /// <summary>
    /// Stores the given objects in the before and after fields.
    /// </summary>
    public void cameraMove(GameObject before, GameObject after)
    {
        this.before = before;
        this.after = after;
    }

    /// <summary>
    /// 设置新摄像机视角
    /// </summary>
    public void chooseCamera()
    {
        // Outside AR, tweens the main camera to the start position and rotation over
        // Config.itweenTime; tableDir is reset to ZhengMian in either case.
        if (!GameFactory.GetInstance().isARMode)
        {
            iTween.MoveTo(Camera.main.gameObject, new Vector3(Config.startNewLayPosX, Config.startNewLayPosY, Config.startNewLayPosZ), Config.itweenTime);
            iTween.RotateTo(Camera.main.gameObject, new Vector3(Config.startNewLayRotX, Config.startNewLayRotY, Config.startNewLayRotZ), Config.itweenTime);
        }
        tableDir = BallTableDirection.ZhengMian;
    }

    public void matchCamera()
    {
        // Picks the side from the cue's x relative to the cue ball's. Zero or negative keeps the
        // start pose and ZhengMian; positive mirrors the camera's x position and y rotation and
        // sets FanMian. Both tableDir branches reach the same result. Example: a cue at x 0.3 and
        // a cue ball at 0.1 give 0.2, which selects the mirrored side.
        float cueOffsetX = GameFactory.GetInstance().cueObj.transform.position.x - GameFactory.GetInstance().ballDic[0].transform.position.x;
        if (tableDir == BallTableDirection.ZhengMian)
        {            
            if (cueOffsetX <= 0)
            {
                if (!GameFactory.GetInstance().isARMode)
                {
                    iTween.MoveTo(Camera.main.gameObject, new Vector3(Config.startNewLayPosX, Config.startNewLayPosY, Config.startNewLayPosZ), Config.itweenTime);
                    iTween.RotateTo(Camera.main.gameObject, new Vector3(Config.startNewLayRotX, Config.startNewLayRotY, Config.startNewLayRotZ), Config.itweenTime);
                }
                tableDir = BallTableDirection.ZhengMian;
            }
            else
            {
                if (!GameFactory.GetInstance().isARMode)
                {
                    iTween.MoveTo(Camera.main.gameObject, new Vector3(-Config.startNewLayPosX, Config.startNewLayPosY, Config.startNewLayPosZ), Config.itweenTime);
                    iTween.RotateTo(Camera.main.gameObject, new Vector3(Config.startNewLayRotX, -Config.startNewLayRotY, Config.startNewLayRotZ), Config.itweenTime);
                }
                tableDir = BallTableDirection.FanMian;
            }
        }
        else
        {            
            if (cueOffsetX <= 0)
            {
                if (!GameFactory.GetInstance().isARMode)
                {
                    iTween.MoveTo(Camera.main.gameObject, new Vector3(Config.startNewLayPosX, Config.startNewLayPosY, Config.startNewLayPosZ), Config.itweenTime);
                    iTween.RotateTo(Camera.main.gameObject, new Vector3(Config.startNewLayRotX, Config.startNewLayRotY, Config.startNewLayRotZ), Config.itweenTime);
                }
                tableDir = BallTableDirection.ZhengMian;
            }
            else
            {
                if (!GameFactory.GetInstance().isARMode)
                {
                    iTween.MoveTo(Camera.main.gameObject, new Vector3(-Config.startNewLayPosX, Config.startNewLayPosY, Config.startNewLayPosZ), Config.itweenTime);
                    iTween.RotateTo(Camera.main.gameObject, new Vector3(Config.startNewLayRotX, -Config.startNewLayRotY, Config.startNewLayRotZ), Config.itweenTime);
                }
                tableDir = BallTableDirection.FanMian;
            }
        }
    }

    /// <summary>
    /// 加载头像
    /// </summary>
    /// <param name="playerModel">玩家对象</param>
    /// <param name="head">玩家头像</param>
    public void loadHead(PlayerModel playerModel, Transform head)
    {
        // playerSex values 0 and 1 get placeholder textures, and other values leave the current
        // texture. The downloader then targets the first UITexture on head or its children, which
        // is head's own texture when it has one.
        if (playerModel.playerSex == 0)
        {
            head.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Textures/woman");
        }
        else if (playerModel.playerSex == 1)
        {
            head.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Textures/man");
        }
        AsyncImageDownload.Instance.SetAsyncImage(playerModel.playerPhoto, head.GetComponentInChildren<UITexture>());
    }

    /// <summary>
    /// 显示Toast
    /// </summary>
    /// <param name="message">toast内容</param>
    public void showToast(string message)
    {
        // Messages are queued in toastString, and the toast UI is switched on only if it is off,
        // so several calls in a row just lengthen the queue.
        GameFactory.GetInstance().toastString.Add(message);
        if (!GameFactory.GetInstance().toastUI.activeSelf)
        {
            GameFactory.GetInstance().toastUI.SetActive(true);
        }
    }

    /// <summary>
    /// 显示目标球玩家球种
    /// </summary>
    public void showBallSort()
    {
        // The in-game UI takes precedence over the spectator UI. In both the AR and normal titles,
        // the own icon shows the player's sort and the opponent's icon shows the other sort. A
        // sort other than SolidBall or StripeBall changes nothing.
        if (GameFactory.GetInstance().gameUI.activeSelf)
        {
            if (GameFactory.GetInstance().playerModel.sort == PoolEightBallSort.SolidBall)
            {
                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Match_Title").Find("MyData").Find("XuanQiu").Find("Ball_Sort").gameObject.SetActive(true);
                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Match_Title").Find("MyData").Find("XuanQiu").Find("Ball_Sort").GetComponent<UISprite>().spriteName = "sort_quan";
                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Match_Title").Find("OtherData").Find("XuanQiu").Find("Ball_Sort").gameObject.SetActive(true);
                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Match_Title").Find("OtherData").Find("XuanQiu").Find("Ball_Sort").GetComponent<UISprite>().spriteName = "sort_hua";

                GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Match_Title").Find("MyData").Find("XuanQiu").Find("Ball_Sort").gameObject.SetActive(true);
                GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Match_Title").Find("MyData").Find("XuanQiu").Find("Ball_Sort").GetComponent<UISprite>().spriteName = "sort_quan";
                GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Match_Title").Find("OtherData").Find("XuanQiu").Find("Ball_Sort").gameObject.SetActive(true);
                GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Match_Title").Find("OtherData").Find("XuanQiu").Find("Ball_Sort").GetComponent<UISprite>().spriteName = "sort_hua";
            }
            else if (GameFactory.GetInstance().playerModel.sort == PoolEightBallSort.StripeBall)
            {
                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Match_Title").Find("MyData").Find("XuanQiu").Find("Ball_Sort").gameObject.SetActive(true);
                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Match_Title").Find("MyData").Find("XuanQiu").Find("Ball_Sort").GetComponent<UISprite>().spriteName = "sort_hua";
                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Match_Title").Find("OtherData").Find("XuanQiu").Find("Ball_Sort").gameObject.SetActive(true);
                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Match_Title").Find("OtherData").Find("XuanQiu").Find("Ball_Sort").GetComponent<UISprite>().spriteName = "sort_quan";

                GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Match_Title").Find("MyData").Find("XuanQiu").Find("Ball_Sort").gameObject.SetActive(true);
                GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Match_Title").Find("MyData").Find("XuanQiu").Find("Ball_Sort").GetComponent<UISprite>().spriteName = "sort_hua";
                GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Match_Title").Find("OtherData").Find("XuanQiu").Find("Ball_Sort").gameObject.SetActive(true);
                GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Match_Title").Find("OtherData").Find("XuanQiu").Find("Ball_Sort").GetComponent<UISprite>().spriteName = "sort_quan";
            }
        }
        else if (GameFactory.GetInstance().spectatorUI.activeSelf)
        {
            if (GameFactory.GetInstance().spectatorPlayerModel.sort == PoolEightBallSort.SolidBall)
            {
                GameFactory.GetInstance().spectatorUI.transform.Find("GameUI").Find("Match_Title").Find("MyData").Find("XuanQiu").Find("Ball_Sort").gameObject.SetActive(true);
                GameFactory.GetInstance().spectatorUI.transform.Find("GameUI").Find("Match_Title").Find("MyData").Find("XuanQiu").Find("Ball_Sort").GetComponent<UISprite>().spriteName = "sort_quan";
                GameFactory.GetInstance().spectatorUI.transform.Find("GameUI").Find("Match_Title").Find("OtherData").Find("XuanQiu").Find("Ball_Sort").gameObject.SetActive(true);
                GameFactory.GetInstance().spectatorUI.transform.Find("GameUI").Find("Match_Title").Find("OtherData").Find("XuanQiu").Find("Ball_Sort").GetComponent<UISprite>().spriteName = "sort_hua";
            }
            else if (GameFactory.GetInstance().spectatorPlayerModel.sort == PoolEightBallSort.StripeBall)
            {
                GameFactory.GetInstance().spectatorUI.transform.Find("GameUI").Find("Match_Title").Find("MyData").Find("XuanQiu").Find("Ball_Sort").gameObject.SetActive(true);
                GameFactory.GetInstance().spectatorUI.transform.Find("GameUI").Find("Match_Title").Find("MyData").Find("XuanQiu").Find("Ball_Sort").GetComponent<UISprite>().spriteName = "sort_hua";
                GameFactory.GetInstance().spectatorUI.transform.Find("GameUI").Find("Match_Title").Find("OtherData").Find("XuanQiu").Find("Ball_Sort").gameObject.SetActive(true);
                GameFactory.GetInstance().spectatorUI.transform.Find("GameUI").Find("Match_Title").Find("OtherData").Find("XuanQiu").Find("Ball_Sort").GetComponent<UISprite>().spriteName = "sort_quan";
            }
        }
    }

    public void cueShow()
    {
        // The cue is activated, placed at the cue ball and turned toward the table's CenterPoint
        // with the same -90 yaw as initCue. The model slide is reset to 0 and the QiuGan child
        // tilted -3 degrees about z, and then the aim line is recomputed.
        GameFactory.GetInstance().cueObj.SetActive(true);
        GameFactory.GetInstance().cueObj.transform.position = GameFactory.GetInstance().ballDic[0].transform.position;
        GameFactory.GetInstance().cueObj.transform.LookAt(GameFactory.GetInstance().table.transform.Find("CenterPoint"));
        GameFactory.GetInstance().cueObj.transform.rotation = Quaternion.Euler(GameFactory.GetInstance().cueObj.transform.localEulerAngles.x, GameFactory.GetInstance().cueObj.transform.localEulerAngles.y - 90, GameFactory.GetInstance().cueObj.transform.localEulerAngles.z);
        GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model").localPosition = new Vector3(0, 0, 0);
        GameFactory.GetInstance().cueObj.transform.Find("QiuGan").localRotation = Quaternion.Euler(0, 0, -3);
        GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction = GameFactory.GetInstance().cueObj.transform.Find("Cue").position - GameFactory.GetInstance().ballDic[0].transform.position;
    }

    public void cueShift(string flag)
    {
        // Moves the cue model along its local x in small steps. Each forward flag moves it up
        // while x is below -0.05, and afterward moves it back 0.01 while x is above -0.25. The
        // check happens before the step, so the range ends slightly past these limits: from
        // -0.055, forward adds 0.0075 and reaches -0.0475. From the 0 that cueShow sets, forward
        // flags do nothing until afterward has moved the model back.
        Transform qiuGan = GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model");
        if (flag.Equals("forward"))
        {
            if (qiuGan.localPosition.x < -0.05)
            {
                qiuGan.localPosition = new Vector3(qiuGan.localPosition.x + 0.0075f, qiuGan.localPosition.y, qiuGan.localPosition.z);
            }
        }
        else if (flag.Equals("afterward"))
        {
            if (qiuGan.localPosition.x > -0.25f)
            {
                qiuGan.localPosition = new Vector3(qiuGan.localPosition.x - 0.01f, qiuGan.localPosition.y, qiuGan.localPosition.z);
            }
        }
        else if (flag.Equals("forward1"))
        {
            if (qiuGan.localPosition.x < -0.05)
            {
                qiuGan.localPosition = new Vector3(qiuGan.localPosition.x + 0.008f, qiuGan.localPosition.y, qiuGan.localPosition.z);
            }
        }
        else if (flag.Equals("forward2"))
        {
            if (qiuGan.localPosition.x < -0.05)
            {
                qiuGan.localPosition = new Vector3(qiuGan.localPosition.x + 0.005f, qiuGan.localPosition.y, qiuGan.localPosition.z);
            }
        }
        else if (flag.Equals("forward3"))
        {
            if (qiuGan.localPosition.x < -0.05)
            {
                qiuGan.localPosition = new Vector3(qiuGan.localPosition.x + 0.002f, qiuGan.localPosition.y, qiuGan.localPosition.z);
            }
        }
    }

    /// <summary>
    /// A finer version of cueShift: forward adds 0.0025 while x is below -0.05, and afterward
    /// subtracts 0.005 while x is above -0.1, so the backward limit is much shorter.
    /// </summary>
    public void cueShiftFront(string flag)
    {
        Transform qiuGan = GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model");
        if (flag.Equals("forward"))
        {
            if (qiuGan.localPosition.x < -0.05)
            {
                qiuGan.localPosition = new Vector3(qiuGan.localPosition.x + 0.0025f, qiuGan.localPosition.y, qiuGan.localPosition.z);
            }
        }
        else if (flag.Equals("afterward"))
        {
            if (qiuGan.localPosition.x > -0.1f)
            {
                qiuGan.localPosition = new Vector3(qiuGan.localPosition.x - 0.005f, qiuGan.localPosition.y, qiuGan.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Uses larger steps than cueShift. Forward from -0.3 takes seven calls: -0.255, -0.21, -0.165,
    /// -0.12, -0.075, -0.03, then 0.015, which is no longer below -0.015 and stops further moves.
    /// Afterward moves back 0.02 per call until x is no longer above -0.3, which takes roughly 15
    /// calls from 0.
    /// </summary>
    public void cueStrike(string flag)
    {
        Transform qiuGan = GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model");
        if (flag.Equals("forward"))
        {
            if (qiuGan.localPosition.x < -0.015f)
            {
                qiuGan.localPosition = new Vector3(qiuGan.localPosition.x + 0.045f, qiuGan.localPosition.y, qiuGan.localPosition.z);
            }
        }
        else if (flag.Equals("afterward"))
        {
            if (qiuGan.localPosition.x > -0.3f)
            {
                qiuGan.localPosition = new Vector3(qiuGan.localPosition.x - 0.02f, qiuGan.localPosition.y, qiuGan.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Started by the free-play stop check, with time set to 1 if the cue ball was pocketed and 0
    /// otherwise.
    /// </summary>
    IEnumerator waitLookBall(float time)
    {
        yield return new WaitForSeconds(time);

        if (GameFactory.GetInstance().isNovice)
        {
            // Step three: the cue ball's model data is reset and cueBallHole cleared, and the hint
            // and aim line are shown again.
            if (NoviceCourse.instance.noviceType == NoviceCourseType.Third)
            {
                NoviceCourse.instance.NotInShow();
                GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.initData();
                NoviceCourse.instance.line.enabled = true;
                GameFactory.GetInstance().cueBallHole = false;
            }
            else if (NoviceCourse.instance.noviceType == NoviceCourseType.Fourth && GameFactory.GetInstance().cueBallHole)
            {
                NoviceCourse.instance.OperationCourse();
                GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.initData();
                GameFactory.GetInstance().cueBallHole = false;
                GameStatus.setNoviceCourseNum(3);
                if (NoviceCourse.instance.isFirst)
                {
                    if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                    {
                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
                        SmartFox.smartGuidanceStatistic("3");
                    }
                    else
                    {
                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                    }
                }
            }
        }
        else
        {
            // A pocketed cue ball is put back at (-1.2, Config.ballHigh, 0). It is first made
            // kinematic and a trigger, so forces do not move it and it has no physical collisions,
            // and its motion data is then reset with initData.
            if (GameFactory.GetInstance().cueBallHole)
            {
                GameFactory.GetInstance().cueBallHole = false;
                GameFactory.GetInstance().ballDic[0].transform.GetComponent<Rigidbody>().isKinematic = true;
                GameFactory.GetInstance().ballDic[0].transform.GetComponent<SphereCollider>().isTrigger = true;

                GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-1.2f, Config.ballHigh, 0);

                GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.initData();
            }
            // cueShow needs the cue ball in its final place, so it runs after the reposition.
            cueShow();
            GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
        }
    }

    /// <summary>
    /// Only activates the disconnect logo; repeated calls leave it on.
    /// </summary>
    public void cannotConnect()
    {
        if (!GameFactory.GetInstance().disConnectLogo.activeSelf)
        {
            GameFactory.GetInstance().disConnectLogo.SetActive(true);
        }
    }

    /// <summary>
    /// Sets playerType from the uid in changeUserCode: the local uid makes this player Batter, and
    /// anything else makes it Match. Every XuanQiu dial in both the normal and AR titles is zeroed
    /// whichever branch runs. The spectator UI only has its dials zeroed.
    /// </summary>
    public void changeTitleProgress()
    {
        if (GameFactory.GetInstance().gameUI.activeSelf)
        {
            GameObject matchTitle = GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Match_Title").gameObject;

            GameObject matchTitleAr = GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Match_Title").gameObject;

            Transform MyData = matchTitle.transform.Find("MyData");
            Transform MyDataAr= matchTitleAr.transform.Find("MyData");

            if (GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals(GameFactory.GetInstance().playerModel.uid))
            {
                MyData.Find("XuanQiu").localEulerAngles = Vector3.zero;
                MyDataAr.Find("XuanQiu").localEulerAngles = Vector3.zero;
                GameFactory.GetInstance().playerType = PlayerType.Batter;
            }
            else
            {
                MyData.Find("XuanQiu").localEulerAngles = Vector3.zero;
                MyDataAr.Find("XuanQiu").localEulerAngles = Vector3.zero;
                GameFactory.GetInstance().playerType = PlayerType.Match;
            }

            Transform OtherData = matchTitle.transform.Find("OtherData");
            Transform OtherDataAr= matchTitleAr.transform.Find("OtherData");
            if (GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals(GameFactory.GetInstance().playerModelAnother.uid))
            {
                OtherData.Find("XuanQiu").localEulerAngles = Vector3.zero;
                OtherDataAr.Find("XuanQiu").localEulerAngles = Vector3.zero;
            }
            else
            {
                OtherData.Find("XuanQiu").localEulerAngles = Vector3.zero;
                OtherDataAr.Find("XuanQiu").localEulerAngles = Vector3.zero;
            }
        }
        else if (GameFactory.GetInstance().spectatorUI.activeSelf)
        {
            GameObject matchTitle = GameFactory.GetInstance().spectatorUI.transform.Find("GameUI").Find("Match_Title").gameObject;

            Transform MyData = matchTitle.transform.Find("MyData");

            if (GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals(GameFactory.GetInstance().spectatorPlayerModel.uid))
            {
                MyData.Find("XuanQiu").localEulerAngles = Vector3.zero;
            }
            else
            {
                MyData.Find("XuanQiu").localEulerAngles = Vector3.zero;
            }

            Transform OtherData = matchTitle.transform.Find("OtherData");
            if (GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals(GameFactory.GetInstance().spectatorPlayerModelAnother.uid))
            {
                OtherData.Find("XuanQiu").localEulerAngles = Vector3.zero;
            }
            else
            {
                OtherData.Find("XuanQiu").localEulerAngles = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Show and hide each change the wait overlay only when it is in the other state.
    /// </summary>
    public void showWaitSmartCallBack()
    {
        if (!GameFactory.GetInstance().waitSmartCallBack.activeSelf)
        {
            GameFactory.GetInstance().waitSmartCallBack.SetActive(true);
        }
    }

    public void hideWaitSmartCallBack()
    {
        if (GameFactory.GetInstance().waitSmartCallBack.activeSelf)
        {
            GameFactory.GetInstance().waitSmartCallBack.SetActive(false);
        }
    }

    /// <summary>
    /// Clears putBlackBall 0.3 seconds after a shot ends; Update starts this when all balls stop
    /// for a batter or match player.
    /// </summary>
    IEnumerator waitPutBlackBall()
    {
        yield return new WaitForSeconds(0.3f);
        GameFactory.GetInstance().gamePlayModel.putBlackBall = false;
    }

    public void ShowClub(Quaternion _rata)
    {
    }

    /// <summary>
    /// The false argument makes this overwrite any existing content, and WriteLine adds a line
    /// break after the text.
    /// </summary>
    public void CreateFile(string path, string name, string info)
    {
        StreamWriter sw;
        sw = new StreamWriter(path + "//" + name, false);
        sw.WriteLine(info);
        sw.Close(); sw.Dispose();
    }

    /// <summary>
    /// 保存cs-ios
    /// </summary>
    /// <param name="path">ios和cs</param>
    /// <param name="name">路径</param>
    /// <param name="info">内容</param>
    public void SaveFile(string path, string name, string info)
    {
        // Does nothing unless testLog is on, and Awake turns it off. Every entry goes to Rule.txt
        // under path, whatever name is passed. The added \n plus WriteLine's own line break leave
        // a blank line after each entry.
        if (!GameFactory.GetInstance().testLog)
        {
            return;
        }

        info += "\n";
        StreamWriter sw;
        FileInfo file = new FileInfo(path + "//" + "Rule.txt");
        if (!file.Exists)
        {
            sw = file.CreateText();
        }
        else
        {
            sw = file.AppendText();
        }
        sw.WriteLine(info);
        sw.Close(); sw.Dispose();
    }

    /// <summary>
    /// 保存cs-ios
    /// </summary>
    /// <param name="path">ios和cs</param>
    /// <param name="name">路径</param>
    /// <param name="info">内容</param>
    public void SaveFileTongBu(string path, string name, string info)
    {
        // Same gate as SaveFile, but it writes to the given name and adds only WriteLine's line
        // break. The file is created on first use and appended to afterwards.
        if (!GameFactory.GetInstance().testLog)
        {
            return;
        }
        StreamWriter sw;
        FileInfo file = new FileInfo(path + "//" + name);
        if (!file.Exists)
        {
            sw = file.CreateText();
        }
        else
        {
            sw = file.AppendText();
        }
        sw.WriteLine(info);
        sw.Close(); sw.Dispose();
    }

    public void RemoveFile(string path, string name)
    {
        // Deletes the file if it is present; a missing file is simply skipped.
        FileInfo file = new FileInfo(path + "//" + name);
        if (file.Exists)
        {
            file.Delete();
        }
        return;
    }

    /// <summary>
    /// Projects the cue ball into screen space with the main camera and compares the touch with
    /// that point. Ties go to Right or Up: with the ball at (400, 300), a touch at (400, 250) is
    /// RightDown and (399, 300) is LeftUp.
    /// </summary>
    public TouchPositionByCueBall touchDirection(Vector2 touch)
    {
        TouchPositionByCueBall _direction = TouchPositionByCueBall.LeftUp;
        Vector3 ballPoint = Camera.main.WorldToScreenPoint(GameFactory.GetInstance().ballDic[0].transform.position);
        if (touch.x >= ballPoint.x)
        {
            if (touch.y >= ballPoint.y)
            {
                _direction = TouchPositionByCueBall.RightUp;
            }
            else
            {
                _direction = TouchPositionByCueBall.RightDown;
            }
        }
        else
        {
            if (touch.y >= ballPoint.y)
            {
                _direction = TouchPositionByCueBall.LeftUp;
            }
            else
            {
                _direction = TouchPositionByCueBall.LeftDown;
            }
        }
        return _direction;
    }

    public void intoGameUI()
    {
        // Shows the game UI and hides the home page, the Room entry in the scroll view and the
        // Break panel.
        GameFactory.GetInstance().gameUI.SetActive(true);
        GameFactory.GetInstance().homePageUI.SetActive(false);
        GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(false);
        GameFactory.GetInstance().otherUI.transform.Find("Break").gameObject.SetActive(false);
    }

}
