/*
 * Routes NGUI button clicks to cue-game actions and keeps the in-game settings menu in step with
 * the saved settings. UIActive dispatches on the clicked object's name. A strike runs strike, then
 * the chained coroutines cueMoveWait, wait and waitCamera, which animate the cue, set the
 * BluetoothLE flags, launch ball 0 and restore the button layout. The menu toggles are filled from
 * GameStatus when the menu opens, and CloseMenu writes them back through SetAction unless the menu
 * was closed without confirming. Most state lives on the GameFactory singleton, which every
 * handler reads and changes.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 按钮点击处理
/// </summary>
public class OnClick : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other components can reach the handler through OnClick.instance; a second
    /// instance in the scene would overwrite it.
    /// </summary>
    public static OnClick instance;

    /// <summary>
    /// 设置
    /// </summary>
    public GameObject setting;
    /// <summary>
    /// Shown together with setting by Back_Button when it is pressed outside StrikeBall mode.
    /// </summary>
    public GameObject black;

    /// <summary>
    /// 击球
    /// </summary>
    public GameObject strikeBall_Button;
    /// <summary>
    /// 返回主页
    /// </summary>
    public GameObject backHomePage_Button;
    /// <summary>
    /// 炸杆机制
    /// </summary>
    public GameObject zhaGan_Button;
    /// <summary>
    /// 准备
    /// </summary>
    public GameObject readHit_Button;
    /// <summary>
    /// 旋转
    /// </summary>
    public GameObject rotate_Button;
    /// <summary>
    /// 表情
    /// </summary>
    public GameObject Expression_Button;
    /// <summary>
    /// 菜单
    /// </summary>
    public GameObject menu_Button;
    /// <summary>
    /// 补救
    /// </summary>
    public GameObject free_Button;

    /// <summary>
    /// 连击控制
    /// </summary>
    float strikeLockTime;

    /// <summary>
    /// 聊天控制
    /// </summary>
    float sendTime;

    /// <summary>
    /// 退出炸开
    /// </summary>
    bool isBombBox;
    /// <summary>
    /// When true, CloseMenu hides the menu without running SetAction, so toggle changes are
    /// dropped. Close_Button and Quit_Button set it, Sure_Button clears it, and Keep_Button uses
    /// whatever value it last had.
    /// </summary>
    bool isClose;

    /// <summary>
    /// 射线
    /// </summary>
    Ray _ray;
    RaycastHit objhit;

    /// <summary>
    /// 击球动作是否允许
    /// </summary>
    public bool isStriking;

    /// <summary>
    /// 旋转控制
    /// </summary>
    private string strikeDirection = string.Empty;

    /// <summary>
    /// 运算Log
    /// </summary>
    string testLog = string.Empty;

    /// <summary>
    /// Pocket corner chosen by strikeCameraMove for the latest strike. It starts at LeftBottomHole,
    /// which is also what that method returns when no rail is found.
    /// </summary>
    HoleType holeType = HoleType.LeftBottomHole;

    /// <summary>
    /// Guards the Menu/Explain scale animation. It is set before MenuOrExplain starts and cleared
    /// when that coroutine ends, so a second click during the animation is ignored.
    /// </summary>
    bool isPlaying;

    /// <summary>
    /// Rows of the settings panel, filled once in Start in child order. SetAction and the toggle
    /// handlers read indexes 0 to 3 as the hand, club, cue-style and mode rows, so that child order
    /// must hold.
    /// </summary>
    [HideInInspector]
    public System.Collections.Generic.List<Transform> setToggle = new System.Collections.Generic.List<Transform>();

    void Awake()
    {
        // Assigned in Awake, which Unity runs before any Start in the scene, so other scripts'
        // Start methods can already use OnClick.instance.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Needs GameFactory's gameUI to be set already. If the Menu, Menu or SetUp_Sprite child is
        // missing, Find returns null and this loop throws.
        foreach (Transform toggleRow in GameFactory.GetInstance().gameUI.transform.Find("Menu").Find("Menu").Find("SetUp_Sprite"))
        {
            setToggle.Add(toggleRow);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        // A non-empty strikeDirection means a cue animation phase is active. cueStrike is called
        // every frame for as long as it is set.
        if (!strikeDirection.Equals(string.Empty)) //旋转标志
        {
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cueStrike(strikeDirection);
        }

        // Strike_Button sets this to 1, so after roughly one second of frames it reaches zero or
        // below and the next strike click is accepted. It may go slightly negative, which the <= 0
        // test in UIActive allows.
        if (strikeLockTime > 0) //连击限制
        {
            strikeLockTime -= Time.deltaTime;
        }

        // Send_Button sets 3 seconds here, and chat sends are refused while the value is above
        // zero.
        if (sendTime > 0) //聊天限制
        {
            sendTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// 隐藏Menu界面
    /// </summary>
    public IEnumerator CloseMenu()
    {
        // In AR mode the settings are applied before the one-fixed-update pause and the AR menu
        // animation follows. In standard mode the menu button is shown after the pause and the
        // settings are applied last.
        if (GameFactory.GetInstance().isARMode)
        {
            GameFactory.GetInstance().gameUI.transform.Find("Menu").gameObject.SetActive(false);

            if (!isClose)
            {
                SetAction();
            }

            yield return new WaitForFixedUpdate();

            StartCoroutine(GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").GetComponent<ARGameUI>().MenuAnim(true));
        }
        else
        {
            GameFactory.GetInstance().gameUI.transform.Find("Menu").gameObject.SetActive(false);
            yield return new WaitForFixedUpdate();
            menu_Button.SetActive(true);

            if (!isClose)
            {
                SetAction();
            }
        }
    }

    /// <summary>
    /// Reads the four setting rows and applies each choice to the UI, to GameFactory and to the
    /// saved GameStatus. CloseMenu calls it only when isClose is false.
    /// </summary>
    public void SetAction()
    {
        // 设置左右手
        if (setToggle[0].Find("Toggle_Left").GetComponent<UIToggle>().value)
        {
            // Any state other than Left being checked, including both toggles off, falls through
            // to the right hand.
            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().leftHand();
            GameFactory.GetInstance().operationHand = "left";
            GameStatus.setHand("left");
        }
        else
        {
            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().rightHand();
            GameFactory.GetInstance().operationHand = "right";
            GameStatus.setHand("right");
        }

        // 设置球杆类型
        if (setToggle[1].Find("Toggle_Nine").GetComponent<UIToggle>().value)
        {
            // Nine checked stores club 0 and anything else stores 1; Menu_Button maps 1 back to
            // the Snooker toggle.
            GameStatus.setUseClub(0);
            GameFactory.GetInstance().clubType = 0;
        }
        else
        {
            GameStatus.setUseClub(1);
            GameFactory.GetInstance().clubType = 1;
        }

        // 设置执杆方式
        if (setToggle[2].Find("Toggle_Amateur").GetComponent<UIToggle>().value)
        {
            // Cue style 0 shows readHit_Button and hides hitSprite, style 2 does the reverse, and
            // style 1 behaves like 0 but needs a bound address. If none of the three toggles is
            // on, the stored style stays as it was.
            GameStatus.setUseCue(0);
            GameFactory.GetInstance().useCue = 0;
            readHit_Button.SetActive(true);
            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(false);
        }
        else if (setToggle[2].Find("Toggle_Slide").GetComponent<UIToggle>().value)
        {
            GameStatus.setUseCue(2);
            GameFactory.GetInstance().useCue = 2;
            readHit_Button.SetActive(false);
            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(true);
        }
        else if (setToggle[2].Find("Toggle_Major").GetComponent<UIToggle>().value)
        {
            // Major is applied only when the player has a non-empty bleAddress; otherwise the
            // previous style is kept here. The Toggle_Major click handler reverts the toggle in
            // that case.
            if (!GameFactory.GetInstance().playerModel.bleAddress.Equals(string.Empty))
            {
                GameStatus.setUseCue(1);
                GameFactory.GetInstance().useCue = 1;
                readHit_Button.SetActive(true);
                GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(false);
            }
        }

        // 设置模式
        // AR
        if (setToggle[3].Find("Toggle_AR").GetComponent<UIToggle>().value)
        {
            // A mode switch starts only when the toggle differs from the current isARMode, so
            // confirming with the mode unchanged plays no transition.
            if (!GameFactory.GetInstance().isARMode)
            {
                UICamera.mainCamera.gameObject.GetComponent<WaterWaveEffect>().Play();
                StartCoroutine(ARKitController.instance.ChangeBlack(true));
            }
        }
        else // 标准
        {
            if (GameFactory.GetInstance().isARMode)
            {
                UICamera.mainCamera.gameObject.GetComponent<WaterWaveEffect>().Play();
                StartCoroutine(ARKitController.instance.ChangeBlack(false));
            }
        }
    }

    /// <summary>
    /// 点击事件，指定控制按钮点击操作，动态给NGUI控件添加改行代码
    /// </summary>
    /// <param name="obj"></param>
    public void UIActive(GameObject obj)
    {
        // Dispatches on the clicked object's name, and names with no case do nothing. The cases
        // that return early exit the whole method, not just the case.
        switch (obj.name)
        {
            case "LeftMove_Button":
                add();
                break;
            case "RightMove_Button":
                sub();
                break;
            case "Strike_Button":
                // A strike is accepted only in StrikeBall mode, with the cue visible and the
                // one-second lock expired. The lock is set before strike runs, so it holds even if
                // strike then returns because isReadHit is false.
                if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall)
                {
                    if (GameFactory.GetInstance().cueObj.activeSelf)
                    {
                        if (strikeLockTime <= 0)
                        {
                            strikeLockTime = 1f;
                            // 80 is the fixed button force. In wait it falls in the >= 80 band,
                            // which gives flag forward1 and a 0.1 second delay before ball 0 is
                            // launched.
                            strike(80f);
                        }
                    }
                }
                break;
            case "Back_Button":
                // In StrikeBall mode this cancels aiming: the highlighted ball's halo is cleared,
                // the cue hidden, the previous play mode restored and the camera tweened back. In
                // any other mode it opens the settings panel with its overlay.
                if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall)
                {
                    GameFactory.GetInstance().beforeHitTime = 0;
                    if (GameFactory.GetInstance().ballLight != null)
                    {
                        if (GameFactory.GetInstance().ballLight.transform.Find("Halo").gameObject.activeSelf)
                        {
                            GameFactory.GetInstance().ballLight.transform.Find("Halo").gameObject.SetActive(false);
                        }
                        GameFactory.GetInstance().ballLight = null;
                    }
                    GameFactory.GetInstance().cueObj.SetActive(false);
                    Camera.main.transform.GetComponent<FollowTarget>().SceneMove();
                    GameFactory.GetInstance().playMode = GameFactory.GetInstance().playModeBefore;
					// The camera returns to the choose-lay pose while the cue ball is being
					// served; otherwise it returns to the start-new-lay pose, and the table
					// direction is reset to ZhengMian.
					if(GameFactory.GetInstance().gamePlayModel.serveCueBall)
					{
						iTween.MoveTo(Camera.main.gameObject, new Vector3(Config.chooseLayPosX, Config.chooseLayPosY, Config.chooseLayPosZ), Config.itweenTime);
                        iTween.RotateTo (Camera.main.gameObject, new Vector3(Config.chooseLayRotX, Config.chooseLayRotY, Config.chooseLayRotZ), Config.itweenTime);
					}
					else
					{
						iTween.MoveTo(Camera.main.gameObject, new Vector3(Config.startNewLayPosX, Config.startNewLayPosY, Config.startNewLayPosZ), Config.itweenTime);
                        iTween.RotateTo(Camera.main.gameObject, new Vector3(Config.startNewLayRotX, Config.startNewLayRotY, Config.startNewLayRotZ), Config.itweenTime);
                        InitGame.instance.tableDir = BallTableDirection.ZhengMian;
                    }
                }
                else
                {
                    setting.SetActive(true);
                    black.SetActive(true);
                }

                // watchBool is cleared after both branches above, whichever mode the button was
                // pressed in.
                if (GameFactory.GetInstance().gamePlayModel.watchBool)
                {
                    GameFactory.GetInstance().gamePlayModel.watchBool = false;
                }
                break;
            case "Gold_Add":
                break;
            case "Silver_Add":
                break;
            case "Search_Button":
                break;
            case "FreeGame_Button":
                // The free game is marked with playerType Free and gameMode "0" before intoGameUI
                // and reStart run, so those calls see the new mode.
                GameFactory.GetInstance().homePageUI.SetActive(false);
                GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(false);
                GameFactory.GetInstance().playerType = PlayerType.Free;
                GameFactory.GetInstance().gamePlayModel.gameMode = "0";
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().intoGameUI();
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().reStart();
                break;
            case "ReGame_Button":
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().reStart();
                break;
            case "BackHomePage_Button":
                // From Watch it returns to ChooseBall and restores the normal buttons. From
                // StrikeBall it cancels the armed state, but only while no ball is rolling and
                // isReadHit is set.
                if (GameFactory.GetInstance().playMode == PlayMode.Watch)
                {
                    GameFactory.GetInstance().playMode = PlayMode.ChooseBall;

                    // useCue 2 uses hitSprite instead of readHit_Button; lookButton, reGameUI and
                    // wait repeat the same choice.
                    if (GameFactory.GetInstance().useCue == 2)
                    {
                        readHit_Button.SetActive(false);
                        GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(true);
                    }
                    else
                    {
                        GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(false);
                        readHit_Button.SetActive(true);
                    }
                    rotate_Button.SetActive(true);
                    Expression_Button.SetActive(true);
                    menu_Button.SetActive(true);
                    backHomePage_Button.SetActive(false);
                }
                else if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall)
                {
                    // The hand gesture is closed even when the checks below leave the mode
                    // unchanged.
                    GestureController.instance.closeHand();
                    if (!GameFactory.GetInstance().gamePlayModel.ballRollingBool)
                    {
                        if (GameFactory.GetInstance().isReadHit)
                        {
                            readHit_Button.SetActive(true);
                            GameFactory.GetInstance().isReadHit = false;
                            rotate_Button.SetActive(true);
                            Expression_Button.SetActive(true);
                            GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Prompt_Sprite").gameObject.SetActive(false);

                            if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall)
                            {
                                // The BluetoothLE flag is emptied as strike does, and the cue
                                // model's local x is reset to 0 with y and z kept.
                                GameFactory.GetInstance().blueTouthLEObj.GetComponent<BluetoothLE>().flag = string.Empty;
                                Transform cueModel = GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model");
                                cueModel.transform.localPosition = new Vector3(0f, cueModel.transform.localPosition.y, cueModel.transform.localPosition.z);
                            }
                            GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                            backHomePage_Button.SetActive(false);
                            menu_Button.SetActive(true);
                        }
                    }
                }
                break;
            case "Exit_Button":
                Application.Quit();
                break;
            case "ZhaGan_Button":
                // Outside Match games this button only flashes its label for two seconds.
                if (GameFactory.GetInstance().playerType != PlayerType.Match)
                {
                    StartCoroutine(Remind());
                }
                break;
            case "ReadHit_Button":
                // Arms a strike. Outside Match games, from ChooseBall or Watch with the cue
                // active, it enters StrikeBall and sets the BluetoothLE flag to afterward. strike
                // requires the isReadHit set here, so strikes are ignored until this has run.
                if (GameFactory.GetInstance().playerType != PlayerType.Match)
                {
                    if (GameFactory.GetInstance().playMode == PlayMode.ChooseBall || GameFactory.GetInstance().playMode == PlayMode.Watch)
                    {
                        if (GameFactory.GetInstance().cueObj != null && GameFactory.GetInstance().cueObj.activeSelf)
                        {
                            GameFactory.GetInstance().playMode = PlayMode.StrikeBall;
                            backHomePage_Button.SetActive(true);
                            menu_Button.SetActive(false);

                            GameFactory.GetInstance().blueTouthLEObj.GetComponent<BluetoothLE>().flag = "afterward";

                            // The UI swap and the gesture start happen only on the first arming.
                            // If isReadHit is already true, only the mode, the two buttons and the
                            // flag change.
                            if (GameFactory.GetInstance().isReadHit == false)
                            {
                                GameFactory.GetInstance().isReadHit = true;
                                readHit_Button.SetActive(false);
                                rotate_Button.SetActive(false);
                                Expression_Button.SetActive(false);
                                GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Prompt_Sprite").gameObject.SetActive(true);
                                GestureController.instance.ChooseGesture();
                            }
                        }
                    }
                }
                break;
            case "Menu_Button":
                // Opening the menu copies the saved settings into the toggles, so unconfirmed
                // changes from a previous visit are overwritten.
                GameFactory.GetInstance().gameUI.transform.Find("Menu").gameObject.SetActive(true);
                Transform setUpSprite = GameFactory.GetInstance().gameUI.transform.Find("Menu").Find("Menu").Find("SetUp_Sprite");

                // 设置菜单左右手选项
                if (GameStatus.getHand() == "left")
                {
                    setUpSprite.Find("Toggle_1").Find("Toggle_Left").GetComponent<UIToggle>().value = true;
                    setUpSprite.Find("Toggle_1").Find("Toggle_Right").GetComponent<UIToggle>().value = false;
                }
                else
                {
                    setUpSprite.Find("Toggle_1").Find("Toggle_Left").GetComponent<UIToggle>().value = false;
                    setUpSprite.Find("Toggle_1").Find("Toggle_Right").GetComponent<UIToggle>().value = true;
                }

                // 设置球杆类型
                if (GameStatus.getUseClub() == 0)
                {
                    setUpSprite.Find("Toggle_2").Find("Toggle_Nine").GetComponent<UIToggle>().value = true;
                    setUpSprite.Find("Toggle_2").Find("Toggle_Snooker").GetComponent<UIToggle>().value = false;
                }
                else
                {
                    setUpSprite.Find("Toggle_2").Find("Toggle_Nine").GetComponent<UIToggle>().value = false;
                    setUpSprite.Find("Toggle_2").Find("Toggle_Snooker").GetComponent<UIToggle>().value = true;
                }

                // 设置执杆方式
                if (GameStatus.getUseCue() == 0)
                {
                    setUpSprite.Find("Toggle_3").Find("Toggle_Amateur").GetComponent<UIToggle>().value = true;
                    setUpSprite.Find("Toggle_3").Find("Toggle_Major").GetComponent<UIToggle>().value = false;
                    setUpSprite.Find("Toggle_3").Find("Toggle_Slide").GetComponent<UIToggle>().value = false;
                }
                else if (GameStatus.getUseCue() == 1)
                {
                    setUpSprite.Find("Toggle_3").Find("Toggle_Amateur").GetComponent<UIToggle>().value = false;
                    setUpSprite.Find("Toggle_3").Find("Toggle_Major").GetComponent<UIToggle>().value = true;
                    setUpSprite.Find("Toggle_3").Find("Toggle_Slide").GetComponent<UIToggle>().value = false;
                }
                else if (GameStatus.getUseCue() == 2)
                {
                    setUpSprite.Find("Toggle_3").Find("Toggle_Amateur").GetComponent<UIToggle>().value = false;
                    setUpSprite.Find("Toggle_3").Find("Toggle_Major").GetComponent<UIToggle>().value = false;
                    setUpSprite.Find("Toggle_3").Find("Toggle_Slide").GetComponent<UIToggle>().value = true;
                }

                // 设置模式
                if (GameFactory.GetInstance().isARMode)
                {
                    setUpSprite.Find("Toggle_4").Find("Toggle_AR").GetComponent<UIToggle>().value = true;
                    setUpSprite.Find("Toggle_4").Find("Toggle_3D").GetComponent<UIToggle>().value = false;
                }
                else
                {
                    setUpSprite.Find("Toggle_4").Find("Toggle_AR").GetComponent<UIToggle>().value = false;
                    setUpSprite.Find("Toggle_4").Find("Toggle_3D").GetComponent<UIToggle>().value = true;
                }
                break;
            case "Quit_Button":
                isClose = false;
                if (GameFactory.GetInstance().playerType == PlayerType.Free) // 自由模式
                {
                    // The room created under this user's code is removed through SmartFox, and the
                    // player rejoins the lobby room before the home page is shown.
                    if (GameFactory.GetInstance().gamePlayModel.gameMode.Equals("CreateRoom"))
                    {
                        // 取消创建房间
                        SmartFox.smartRemoveCreateRoom(GameFactory.GetInstance().playerModel.userCode);
                        SmartFox.smartJoinReconnectRoom("lobby");
                    }

                    GameFactory.GetInstance().homePageUI.SetActive(true);
                    GameFactory.GetInstance().gameUI.transform.Find("Menu").gameObject.SetActive(false);
                    GameFactory.GetInstance().gameUI.SetActive(false);

                    // joinMemoryRoomCallBack works as a once-only latch. The join panel is shown
                    // and ownerBool cleared only the first time the flag is found false.
                    if (!GameFactory.GetInstance().gamePlayModel.joinMemoryRoomCallBack)
                    {
                        GameFactory.GetInstance().gamePlayModel.joinMemoryRoomCallBack = true;
                        GameFactory.GetInstance().playerModel.ownerBool = false;

                        GameFactory.GetInstance().OnGUI += "22222";
                        GameFactory.GetInstance().joinMemoryRoomUI.SetActive(true);
                    }
                }
                else if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Match)//比赛模式
                {
                    GameFactory.GetInstance().otherUI.transform.Find("GameGiveUp").gameObject.SetActive(true);
                    GameFactory.GetInstance().gameUI.transform.Find("Menu").gameObject.SetActive(false);
                    GameFactory.GetInstance().gameUI.transform.Find("GameUI").gameObject.SetActive(false);
                    GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").gameObject.SetActive(false);
                }
                // isClose ends true, so the CloseMenu started here hides the menu without applying
                // settings.
                isBombBox = true;
                isClose = true;
                StartCoroutine(CloseMenu());
                break;
            case "Keep_Button":
                GameFactory.GetInstance().gameUI.transform.Find("Menu").gameObject.SetActive(false);
                StartCoroutine(CloseMenu());
                break;
            case "Free_Button":
                // Only in ChooseBall. matchCamera runs even when the cue is absent or hidden.
                if (GameFactory.GetInstance().playMode == PlayMode.ChooseBall)
                {
                    if (GameFactory.GetInstance().cueObj != null && GameFactory.GetInstance().cueObj.activeSelf)
                    {
                        // Batter players hide the cue only for a FreeBall or LineFreeBall change.
                        // Other players always hide it and turn xuanDingObj to yaw 0 or 180 to
                        // match the table direction.
                        if (GameFactory.GetInstance().playerType == PlayerType.Batter)
                        {
                            if (GameFactory.GetInstance().change == Change.FreeBall || GameFactory.GetInstance().change == Change.LineFreeBall)
                            {
                                GameFactory.GetInstance().cueObj.SetActive(false);
                            }
                        }
                        else
                        {
                            GameFactory.GetInstance().cueObj.SetActive(false);
                            if (InitGame.instance.tableDir == BallTableDirection.ZhengMian)
                            {
                                GameFactory.GetInstance().xuanDingObj.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                            }
                            else
                            {
                                GameFactory.GetInstance().xuanDingObj.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                            }
                        }
                    }

                    InitGame.instance.matchCamera();
                }
                break;
            case "Toggle_Major": // 大杆
                // Without a bound address the click is refused and the toggles revert to the
                // stored style: Amateur for 0, Slide for 2. With an address, style 1 is saved at
                // once, before the menu is confirmed.
                if (GameFactory.GetInstance().playerModel.bleAddress.Equals(string.Empty))
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast("切换失败，当前您未绑定电子球杆，\n游戏结束后您可在【我的设备】中购买和绑定");

                    // 设置菜单执杆方式
                    if (GameFactory.GetInstance().useCue == 0)
                    {
                        setToggle[2].Find("Toggle_Amateur").GetComponent<UIToggle>().value = true;
                        setToggle[2].Find("Toggle_Slide").GetComponent<UIToggle>().value = false;
                    }
                    else if (GameFactory.GetInstance().useCue == 2)
                    {
                        setToggle[2].Find("Toggle_Amateur").GetComponent<UIToggle>().value = false;
                        setToggle[2].Find("Toggle_Slide").GetComponent<UIToggle>().value = true;
                    }

                    setToggle[2].Find("Toggle_Major").GetComponent<UIToggle>().value = false;
                }
                else
                {
                    GameStatus.setUseCue(1);
                    GameFactory.GetInstance().useCue = 1;
                }
                break;
            case "Toggle_AR": // AR
                // The mode row is forced back to 3D on every click, so this handler never leaves
                // AR checked.
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast("Android系统暂不支持AR模式");
                setToggle[3].Find("Toggle_3D").GetComponent<UIToggle>().value = true;
                setToggle[3].Find("Toggle_AR").GetComponent<UIToggle>().value = false;
                break;
            case "Toggle_Amateur": // 业余
                
                // In AR mode Amateur is refused and the row reverts to Major or Slide according to
                // useCue. Otherwise style 0 is saved immediately.
                if (GameFactory.GetInstance().isARMode)
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast("AR模式不支持抖动击球操作");

                    // 设置菜单执杆方式
                    if (GameFactory.GetInstance().useCue == 1)
                    {
                        setToggle[2].Find("Toggle_Major").GetComponent<UIToggle>().value = true;
                        setToggle[2].Find("Toggle_Slide").GetComponent<UIToggle>().value = false;
                    }
                    else if (GameFactory.GetInstance().useCue == 2)
                    {
                        setToggle[2].Find("Toggle_Major").GetComponent<UIToggle>().value = false;
                        setToggle[2].Find("Toggle_Slide").GetComponent<UIToggle>().value = true;
                    }

                    setToggle[2].Find("Toggle_Amateur").GetComponent<UIToggle>().value = false;
                }
                else
                {
                    GameStatus.setUseCue(0);
                    GameFactory.GetInstance().useCue = 0;
                }
                break;
            case "Sure_Button":
                // Confirms the menu: with isClose false, CloseMenu applies the toggles through
                // SetAction.
                isClose = false;
                StartCoroutine(CloseMenu());
                break;
            case "Explain_Button":
                {
                    // This return exits UIActive, so clicks made while an animation is running are
                    // dropped.
                    if (isPlaying)
                    {
                        return;
                    }
                    isPlaying = true;

                    StartCoroutine(MenuOrExplain(false));
                }
                break;
            case "MenuBack_Button":
                {
                    if (isPlaying)
                    {
                        return;
                    }
                    isPlaying = true;

                    StartCoroutine(MenuOrExplain(true));
                }
                break;
            case "Close_Button":
                // With isClose true, CloseMenu hides the menu and discards any unconfirmed toggle
                // changes.
                isClose = true;
                StartCoroutine(CloseMenu());
                break;
            case "Send_Button":
                string uiName;
                // The chat input lives under ARGameUI or GameUI depending on the mode, so the path
                // is chosen before the input is read.
                if (GameFactory.GetInstance().isARMode)
                {
                    uiName = "ARGameUI";
                }
                else
                {
                    uiName = "GameUI";
                }

                // Sends are limited to one every three seconds through sendTime, which Update
                // counts down.
                if (sendTime > 0)
                {
                    Debug.Log("3s发言限制");
                    return;
                }
                // Gets the input value.
                string words = GameFactory.GetInstance().gameUI.transform.Find(uiName).Find("Expression").Find("Send_Button").Find("Input").GetComponent<UIInput>().value;

                // Accepts 1 to 9 characters. For example "hi" (2 characters) passes, while an
                // empty string or a 10-character message is refused and the input is left as it
                // was.
                if (words.Length > 0 && words.Length < 10) 
                {
                    // On success the message is shown locally, the input cleared, the cooldown
                    // started, both expression panels hidden and the text sent to the other
                    // player's uid.
                    GameFactory.GetInstance().gameUI.GetComponent<GameUI>().ReceiveChatMessage(true, words);
                    GameFactory.GetInstance().gameUI.transform.Find(uiName).Find("Expression").Find("Send_Button").Find("Input").GetComponent<UIInput>().value = string.Empty;
                    sendTime = 3f;

                    GameFactory.GetInstance().gameUI.GetComponent<GameUI>().expression.SetActive(false);
                    GameFactory.GetInstance().gameUI.GetComponent<GameUI>().expression_AR.SetActive(false);

                    SmartFox.smartSendExpression("emoticon_send_events", words, GameFactory.GetInstance().playerModelAnother.uid, "2");
                }
                else
                {
                    Debug.Log("字符长度错误");
                }
                break;
        }
    }

    /// <summary>
    /// Swaps the Menu and Explain panels by scaling one from 1 down to 0 and the other from 0 up to
    /// 1 in 0.05 steps. false shows Explain and true shows Menu.
    /// </summary>
    IEnumerator MenuOrExplain(bool _isShowMenu)
    {
        if (!_isShowMenu)
        {
            for (float f = 1f; f >= 0; f -= 0.05f)
            {
                GameFactory.GetInstance().gameUI.transform.Find("Menu").Find("Menu").localScale = new Vector3(f, f, f);
                // Each step waits at least one frame, so each shrink or grow takes about 20
                // frames, not 20 milliseconds.
                yield return new WaitForSeconds(0.001f);
            }

            // Repeatedly subtracting 0.05 in float may not land exactly on 0, so the exact final
            // scale is set after the loop.
            GameFactory.GetInstance().gameUI.transform.Find("Menu").Find("Menu").localScale = new Vector3(0, 0, 0);

            for (float f = 0; f <= 1; f += 0.05f)
            {
                GameFactory.GetInstance().gameUI.transform.Find("Menu").Find("Explain").localScale = new Vector3(f, f, f);
                yield return new WaitForSeconds(0.001f);
            }

            // Sets the exact final scale of 1, since the float loop may stop just short of it.
            GameFactory.GetInstance().gameUI.transform.Find("Menu").Find("Explain").localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            for (float f = 1; f >= 0; f -= 0.05f)
            {
                GameFactory.GetInstance().gameUI.transform.Find("Menu").Find("Explain").localScale = new Vector3(f, f, f);
                yield return new WaitForSeconds(0.001f);
            }

            GameFactory.GetInstance().gameUI.transform.Find("Menu").Find("Explain").localScale = new Vector3(0, 0, 0);

            for (float f = 0; f <= 1; f += 0.05f)
            {
                GameFactory.GetInstance().gameUI.transform.Find("Menu").Find("Menu").localScale = new Vector3(f, f, f);
                yield return new WaitForSeconds(0.001f);
            }

            GameFactory.GetInstance().gameUI.transform.Find("Menu").Find("Menu").localScale = new Vector3(1f, 1f, 1f);
        }

        // Cleared only after both halves finish, so UIActive accepts the next swap only then.
        isPlaying = false;
    }

    /// <summary>
    /// 提示文字闪现
    /// </summary>
    /// <returns></returns>
    IEnumerator Remind()
    {
        // The label is shown for two seconds and then hidden again.
        zhaGan_Button.transform.Find("Label").gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        zhaGan_Button.transform.Find("Label").gameObject.SetActive(false);
    }

    /// <summary>
    /// 观看
    /// </summary>
    public void lookButton()
    {
        // Returns to ChooseBall. The BluetoothLE flag and the cue model offset are reset only if
        // StrikeBall was active; the buttons and the choose camera are restored in every case.
        if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall)
        {
            GameFactory.GetInstance().blueTouthLEObj.GetComponent<BluetoothLE>().flag = string.Empty;
            Transform cueModel = GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model");
            cueModel.transform.localPosition = new Vector3(0f, cueModel.transform.localPosition.y, cueModel.transform.localPosition.z);
        }
        if (GameFactory.GetInstance().useCue == 2)
        {
            readHit_Button.SetActive(false);
            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(true);
        }
        else
        {
            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(false);
            readHit_Button.SetActive(true);
        }
        GameFactory.GetInstance().playMode = PlayMode.ChooseBall;


        backHomePage_Button.SetActive(false);
        menu_Button.SetActive(true);
        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().chooseCamera();
    }

    /// <summary>
    /// 调整击球方向
    /// </summary>
    public void add()
    {
        // Rotates the cue about world up around its target's position by -1 degree times
        // Time.deltaTime, so one click at 60 frames per second turns it about 0.017 degrees. sub
        // does the same with +1.
        GameFactory.GetInstance().adjustCue = true;
        GameFactory.GetInstance().cueObj.transform.RotateAround(GameFactory.GetInstance().cueObj.GetComponent<CueControl>().target.transform.position, new Vector3(0, 1, 0), -1 * Time.deltaTime);
        Camera.main.transform.GetComponent<FollowTarget>().CueMove();

        // The aim line of ball 0 is recomputed from the new position of the cue's Cue child, so
        // the guide follows the turn.
        GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction = GameFactory.GetInstance().cueObj.transform.Find("Cue").position - GameFactory.GetInstance().ballDic[0].transform.position;
    }

    /// <summary>
    /// 调整击球方向
    /// </summary>
    public void sub()
    {
        GameFactory.GetInstance().adjustCue = true;
        GameFactory.GetInstance().cueObj.transform.RotateAround(GameFactory.GetInstance().cueObj.GetComponent<CueControl>().target.transform.position, new Vector3(0, 1, 0), 1 * Time.deltaTime);
        Camera.main.transform.GetComponent<FollowTarget>().CueMove();

        GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction = GameFactory.GetInstance().cueObj.transform.Find("Cue").position - GameFactory.GetInstance().ballDic[0].transform.position;
    }

    /// <summary>
    /// 设置力度
    /// </summary>
    public void strike(float force)
    {
        // Does nothing until ReadHit_Button has set isReadHit.
        if (!GameFactory.GetInstance().isReadHit)
        {
            return;
        }

        // isStriking stays true through cueMoveWait, wait and waitCamera. With force 80 that is at
        // least 0.3 + 0.1 + 0.1 = 0.5 seconds.
        isStriking = true;

        GameFactory.GetInstance().gamePlayModel.canUseChange = true;
        
        GameFactory.GetInstance().gamePlayModel.ballRollingBool = true;

        {
            // Takes a snapshot of the cue and ball transforms before anything moves. For Batter
            // players, strikeWithServer runs only after the snapshot is complete.
            GameFactory.GetInstance().strikeModel.cuePos = GameFactory.GetInstance().cueObj.transform.position;
            GameFactory.GetInstance().strikeModel.cueRotate = GameFactory.GetInstance().cueObj.transform.rotation.eulerAngles;
            GameFactory.GetInstance().strikeModel.cueStrikePos = GameFactory.GetInstance().cueObj.transform.Find("Cue").position;
            testLog = string.Empty;
            if (GameFactory.GetInstance().testLog)
            {
                testLog = "CueBall：Pos: X=" + GameFactory.GetInstance().strikeModel.cuePos.x + "  Y=" + GameFactory.GetInstance().strikeModel.cuePos.y +
                         "  Z=" + GameFactory.GetInstance().strikeModel.cuePos.z + "cue:X=" + GameFactory.GetInstance().cueObj.transform.Find("Cue").position.x +
                         "y=" + GameFactory.GetInstance().cueObj.transform.Find("Cue").position.y + "z=" + GameFactory.GetInstance().cueObj.transform.Find("Cue").position.z +
                         "   Rota:  X" + GameFactory.GetInstance().strikeModel.cueRotate.x + "  Y=" + GameFactory.GetInstance().strikeModel.cueRotate.y +
                         "   Z=" + GameFactory.GetInstance().strikeModel.cueRotate.z + "\n";
            }

            // Cleared before refilling, so the snapshot holds only the balls now in ballDic, each
            // keyed by its number.
            GameFactory.GetInstance().strikeModel.ballPos.Clear();
            GameFactory.GetInstance().strikeModel.ballRotate.Clear();

            GameFactory.GetInstance().blueTouthLEObj.GetComponent<BluetoothLE>().flag = string.Empty;
            // -1 clears any ball selection.
            GameFactory.GetInstance().selectBallNum = -1;
            foreach (int num in GameFactory.GetInstance().ballDic.Keys)
            {
                GameFactory.GetInstance().strikeModel.ballPos.Add(num, GameFactory.GetInstance().ballDic[num].transform.position);
                GameFactory.GetInstance().strikeModel.ballRotate.Add(num, GameFactory.GetInstance().ballDic[num].transform.rotation.eulerAngles);
            }
            GameFactory.GetInstance().strikeModel.cueForce = force;
            if (GameFactory.GetInstance().playerType == PlayerType.Batter)
            {
                GameFactory.GetInstance().strikeWithServer();
            }
        }

        // The pocket corner is computed from ball 0 and the cue's QiuGan/Back point and kept in
        // holeType.
        holeType = strikeCameraMove(GameFactory.GetInstance().ballDic[0].transform.position.x, GameFactory.GetInstance().ballDic[0].transform.position.z, GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("Back").position.x, GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("Back").position.z);

        StartCoroutine(cueMoveWait());
    }

    /// <summary>
    /// First strike phase: setting strikeDirection to afterward makes Update call cueStrike every
    /// frame for 0.3 seconds. Then, unless gameTest is set, the vibrate method of the current
    /// Android activity is called, and wait takes over.
    /// </summary>
    IEnumerator cueMoveWait()
    {
        strikeDirection = "afterward";
        yield return new WaitForSeconds(0.3f);
        if (!GameFactory.GetInstance().gameTest)
        {
            // Reaches the current activity through Unity's Android Java bridge; this runs only
            // when gameTest is false.
            AndroidJavaClass jb = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jb.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("vibrate");
        }
        StartCoroutine(wait());
    }

    /// <summary>
    /// Restores the idle button layout, the same one as wait's non-AR branch, without changing the
    /// play mode or isReadHit.
    /// </summary>
    public void reGameUI()
    {
        backHomePage_Button.SetActive(false);
        rotate_Button.SetActive(true);
        Expression_Button.SetActive(true);
        menu_Button.SetActive(true);
        if (GameFactory.GetInstance().useCue == 2)
        {
            readHit_Button.SetActive(false);
            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(true);
        }
        else
        {
            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(false);
            readHit_Button.SetActive(true);
        }
        GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Prompt_Sprite").gameObject.SetActive(false);
    }

    IEnumerator wait()
    {
        // Clearing strikeDirection first ends the per-frame cueStrike calls.
        strikeDirection = string.Empty;
        float cueMoveTime = 0f;
        // Force bands: 80 or more gives forward1 and 0.1 s, 30 up to below 80 gives forward2 and
        // 0.3 s, and below 30 gives forward3 and 0.6 s. For example, force 50 sets forward2 and
        // waits 0.3 s.
        if (GameFactory.GetInstance().strikeModel.cueForce >= 80)
        {
            GameFactory.GetInstance().blueTouthLEObj.GetComponent<BluetoothLE>().flag = "forward1";
            cueMoveTime = 0.1f;
        }
        else if (GameFactory.GetInstance().strikeModel.cueForce >= 30 && GameFactory.GetInstance().strikeModel.cueForce < 80)
        {
            GameFactory.GetInstance().blueTouthLEObj.GetComponent<BluetoothLE>().flag = "forward2";
            cueMoveTime = 0.3f;
        }
        else
        {
            GameFactory.GetInstance().blueTouthLEObj.GetComponent<BluetoothLE>().flag = "forward3";
            cueMoveTime = 0.6f;
        }
        GameFactory.GetInstance().blueTouthLEObj.GetComponent<BluetoothLE>().flagFront = string.Empty;

        yield return new WaitForSeconds(cueMoveTime);
        // The cue sound plays after the band delay, and the flag is then emptied.
        GameFactory.GetInstance().ballDic[0].transform.Find("Sound").GetComponent<GameSound>().StartBgm(SoundType.Trigger_Cue);
        
        GameFactory.GetInstance().blueTouthLEObj.GetComponent<BluetoothLE>().flag = string.Empty;

        // The idle layout is restored here only outside AR and novice play; isReadHit and
        // GameUI.isStrike are cleared in every case.
        if(!GameFactory.GetInstance().isARMode && !GameFactory.GetInstance().isNovice)
        {
            GestureController.instance.closeHand();
            if (GameFactory.GetInstance().useCue == 2)
            {
                readHit_Button.SetActive(false);
                GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(true);
            }
            else
            {
                GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(false);
                readHit_Button.SetActive(true);
            }
            backHomePage_Button.SetActive(false);
            rotate_Button.SetActive(true);
            Expression_Button.SetActive(true);
            menu_Button.SetActive(true);
            GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Prompt_Sprite").gameObject.SetActive(false);
        }
        GameFactory.GetInstance().isReadHit = false;
        {
            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().isStrike = false;
        }

        // Deactivating the cue does not move its transform, so the Cue child position read below
        // is still the aiming position.
        GameFactory.GetInstance().cueObj.SetActive(false);
        if (GameFactory.GetInstance().ballLight != null)
        {
            if (GameFactory.GetInstance().ballLight.transform.Find("Halo").gameObject.activeSelf)
            {
                GameFactory.GetInstance().ballLight.transform.Find("Halo").gameObject.SetActive(false);
            }
            GameFactory.GetInstance().ballLight = null;
        }

        // lineDirection is the x and z offset from ball 0 to the cue's Cue child, each taken
        // through Formula.decimalSub, with y set to 0 and the result scaled by cueForce. For
        // example, an offset of (0.1, -0.2) at force 80 gives (8, 0, -16).
        GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.lineDirection = new Vector3(Formula.decimalSub(GameFactory.GetInstance().cueObj.transform.Find("Cue").position.x, GameFactory.GetInstance().ballDic[0].transform.position.x), 0, Formula.decimalSub(GameFactory.GetInstance().cueObj.transform.Find("Cue").position.z, GameFactory.GetInstance().ballDic[0].transform.position.z)) * GameFactory.GetInstance().strikeModel.cueForce;
        if (GameFactory.GetInstance().testLog)
        {
            testLog += "lineDirection:X=" + GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.lineDirection.x + "Z=" + GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.lineDirection.z;
            // With testLog on, the strike snapshot and this direction are written to TestBug.txt
            // under persistentDataPath.
            InitGame.instance.CreateFile(Application.persistentDataPath, "TestBug.txt", testLog);
        }

        // Ball 0 is launched only when jiasaiBool is set. A nonzero rotateBallPos sends
        // lineDirection to the angular-speed path; otherwise power applies a plain cue hit.
        if (GameFactory.GetInstance().gamePlayModel.jiasaiBool)
        {
            if (GameFactory.GetInstance().rotateBallPos.x != 0 || GameFactory.GetInstance().rotateBallPos.y != 0)
            {
                Formula.startAngularSpeed(GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.lineDirection);
            }
            else
            {
                GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().power(Power.Cue, GameFactory.GetInstance().cueObj);
            }
        }
        StartCoroutine(waitCamera());
    }

    /// <summary>
    /// Final phase: after 0.1 s the match camera is set outside AR, and both strike flags are
    /// cleared, which ends isStriking.
    /// </summary>
    IEnumerator waitCamera()
    {
        yield return new WaitForSeconds(0.1f);
        if (!GameFactory.GetInstance().isARMode)
        {
            InitGame.instance.matchCamera();
        }
        GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").GetComponent<ARGameUI>().isStrike = false;
        isStriking = false;
    }

    /// <summary>
    /// 击球Camera方向
    /// </summary>
    public static HoleType strikeCameraMove(float ballx, float ballz, float cuex, float cuez)
    {
        // Finds where the ray from the ball through the cue's Back point meets the edge of the
        // rectangle x in [-1.3, 1.3], z in [-0.65, 0.65], then picks the corner at one end of that
        // edge.
        HoleType holeType = HoleType.LeftBottomHole;
        float x = 0f;
        float z = 0f;
        float holeX = 0f;
        float holeZ = 0f;
        float x1 = 0f;
        float z1 = 0f;
        float x2 = 0f;
        float z2 = 0f;
        float sx = 0f;
        float sz = 0f;
        float sx1 = 0f;
        float sz1 = 0f;

        // The vertical and horizontal cases avoid dividing by zero in the slope. Each sign test
        // keeps only the edge on the cue's side of the ball.
        if (ballx == cuex)
        {
            x = ballx;
            // Example: ball (0.2, 0) with Back (0.2, 0.3) gives 0.3 * 0.65 > 0, so the hit is
            // (0.2, 0.65) on the +z edge, with corners (1.3, 0.65) and (-1.3, 0.65).
            if ((cuez - ballz) * (0.65f - ballz) > 0)
            {
                z = 0.65f;
                sx = 1.3f;
                sz = 0.65f;
                sx1 = -1.3f;
                sz1 = 0.65f;
            }
            else if ((cuez - ballz) * (-0.65f - ballz) > 0)
            {
                z = -0.65f;
                sx = 1.3f;
                sz = -0.65f;
                sx1 = -1.3f;
                sz1 = -0.65f;
            }
        }
        else if (ballz == cuez)
        {
            z = ballz;
            if ((cuex - ballx) * (1.3f - ballx) > 0)
            {
                x = 1.3f;
                sx = 1.3f;
                sz = 0.65f;
                sx1 = 1.3f;
                sz1 = -0.65f;
            }
            else if ((cuex - ballx) * (-1.3f - ballx) > 0)
            {
                x = -1.3f;
                sx = -1.3f;
                sz = 0.65f;
                sx1 = -1.3f;
                sz1 = -0.65f;
            }
        }
        else
        {
            // General case: each of the four edges is tried in turn, and a hit counts when it lies
            // within the edge and its dot product with the ball-to-cue vector is positive. A later
            // match overwrites an earlier one, so at a corner the z edges win over the x edges.
            z1 = ballz + (ballz - cuez) / (ballx - cuex) * (1.3f - ballx);
            if (z1 >= -0.65f && z1 <= 0.65f && (cuex - ballx) * (1.3f - ballx) + (cuez - ballz) * (z1 - ballz) > 0)
            {
                x = 1.3f;
                z = z1;
                sx = 1.3f;
                sz = 0.65f;
                sx1 = 1.3f;
                sz1 = -0.65f;
            }

            z2 = ballz + (ballz - cuez) / (ballx - cuex) * (-1.3f - ballx);
            if (z2 >= -0.65f && z2 <= 0.65f && (cuex - ballx) * (-1.3f - ballx) + (cuez - ballz) * (z2 - ballz) > 0)
            {
                x = -1.3f;
                z = z2;
                sx = -1.3f;
                sz = 0.65f;
                sx1 = -1.3f;
                sz1 = -0.65f;
            }

            x1 = ballx + (ballx - cuex) / (ballz - cuez) * (0.65f - ballz);
            if (x1 >= -1.3f && x1 <= 1.3f && (cuex - ballx) * (x1 - ballx) + (cuez - ballz) * (0.65f - ballz) > 0)
            {
                x = x1;
                z = 0.65f;
                sx = 1.3f;
                sz = 0.65f;
                sx1 = -1.3f;
                sz1 = 0.65f;
            }

            x2 = ballx + (ballx - cuex) / (ballz - cuez) * (-0.65f - ballz);
            if (x2 >= -1.3f && x2 <= 1.3f && (cuex - ballx) * (x2 - ballx) + (cuez - ballz) * (-0.65f - ballz) > 0)
            {
                x = x2;
                z = -0.65f;
                sx = 1.3f;
                sz = -0.65f;
                sx1 = -1.3f;
                sz1 = -0.65f;
            }
        }

        // Picks the corner that lies toward the cue along the edge. If the ray is perpendicular to
        // the edge, the nearer corner wins and a tie goes to the second corner. Example: ball
        // (0,0) and Back (1,0.2) hit x=1.3 at z=0.26, and (1,0.2)·(0,0.39)=0.078>0 picks
        // (1.3,0.65).
        if ((cuex - ballx) * (sx - x) + (cuez - ballz) * (sz - z) > 0)
        {
            holeX = sx;
            holeZ = sz;
        }
        else if ((cuex - ballx) * (sx - x) + (cuez - ballz) * (sz - z) < 0)
        {
            holeX = sx1;
            holeZ = sz1;
        }
        else if (((sx - x) * (sx - x) + (sz - z) * (sz - z)) < ((sx1 - x) * (sx1 - x) + (sz1 - z) * (sz1 - z)))
        {
            holeX = sx;
            holeZ = sz;
        }
        else
        {
            holeX = sx1;
            holeZ = sz1;
        }

        // Exact float equality works because holeX and holeZ hold the same literals tested here.
        // Mapping: (1.3,0.65) LeftTop, (1.3,-0.65) RightTop, (-1.3,0.65) LeftBottom, (-1.3,-0.65)
        // RightBottom. If no edge was found the corners stay 0 and LeftBottomHole is returned.
        if (holeX == 1.3f && holeZ == 0.65f)
        {
            holeType = HoleType.LeftTopHole;
        }

        if (holeX == 1.3f && holeZ == -0.65f)
        {
            holeType = HoleType.RightTopHole;
        }

        if (holeX == -1.3f && holeZ == 0.65f)
        {
            holeType = HoleType.LeftBottomHole;
        }

        if (holeX == -1.3f && holeZ == -0.65f)
        {
            holeType = HoleType.RightBottomHole;
        }

        return holeType;
    }
}
