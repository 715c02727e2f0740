/*
 * Runs a guided tutorial on a billiards table: it shows one panel per step, places the cue ball,
 * ball 8 and the cue for each step, and lets the player aim and then strike with a drag gesture.
 * Update defers setup until the player model's download flag is set; InitCourse then resumes at a
 * stored progress number. Each frame Update runs aiming, the strike gesture and a scrolling hint,
 * and noviceType gates all three. Button handlers and OnChickEvent change noviceType and then call
 * OperationCourse, which applies the panel and table layout for the new step. State is shared
 * through the GameFactory singleton (playMode, isReadHit, ballDic, cueObj), and when isFirst is
 * set, step changes also send a guidance statistic or report that no connection is available.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoviceCourse : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so other scripts reach the running course through this static field after
    /// this component has started.
    /// </summary>
    public static NoviceCourse instance;
    /// <summary>
    /// Direct children of this transform in sibling order, filled in Start. Index 0 holds the
    /// in-game buttons (ReadHit_Button, Menu_Button and so on), and indices 1 to 7 are the step
    /// panels: 1 start, 2 Second, 3 Third, 4 Fourth, 5 Fifth, 6 Sixth to Seventh, 7 Eighth.
    /// </summary>
    private List<GameObject> planList = new List<GameObject>();
    private GameObject startBtn;
    
    /// <summary>
    /// Looked up by object name at the end of InitCourse; StrikeBall reads its isStriking flag and
    /// passes it the computed force.
    /// </summary>
    private OnClick onClick;

    /// <summary>
    /// Serves two uses. MoveCue stores the pointer x here on a press, and StrikeBall stores the
    /// press y when a strike begins. On the press frame MoveCue runs first, so StrikeBall's y is
    /// the value that survives, and later frames keep it because MoveCue returns while isStrike is
    /// set.
    /// </summary>
    private float downMouse;
    /// <summary>
    /// Pointer position from the previous held frame. It is rewritten every frame the button is
    /// held, so drag deltas in MoveCue are per frame, not measured from the original press.
    /// </summary>
    private Vector2 downMouseVector2;
    private float downMouse_x;
    private float downMouse_y;
    /// <summary>
    /// Time base of the rotation speed formula. It is zeroed on press and after every horizontal
    /// step, so when it is used it holds just one frame's deltaTime.
    /// </summary>
    private float timeDown;
    /// <summary>
    /// Cue rotation speed in degrees per second, passed to RotateAround after being scaled by
    /// deltaTime.
    /// </summary>
    private float tempV;

    /// <summary>
    /// Ray from the UI camera through the pointer, used only to test whether the pointer is over a
    /// UI-layer collider.
    /// </summary>
    private Ray _ray;
    private RaycastHit objhit;
    private float downPos;

    /// <summary>
    /// Current tutorial step. MoveCue, StrikeBall, HitAnim and each OnChickEvent case compare
    /// against it, so a handler only acts in the step it belongs to.
    /// </summary>
    [HideInInspector]public NoviceCourseType noviceType;


    /// <summary>
    /// LineRenderer named Line_Novice under ball 0. It is assigned only in the Second case of
    /// OperationCourse and is later toggled by StrikeBall, so a strike relies on Second having run
    /// first.
    /// </summary>
    [HideInInspector]public LineRenderer line;

    /// <summary>
    /// Makes Update call InitCourse only once, on the first frame the download flag is true.
    /// </summary>
    private bool isStart = false;

    /// <summary>
    /// True from a press inside the strike zone until the release. While it is set, MoveCue returns
    /// at once so aiming is frozen.
    /// </summary>
    private bool isStrike;
    /// <summary>
    /// Vertical UV offset for the hint texture, kept in the range 0 to below 1 by HitAnim.
    /// </summary>
    private float hitY;
    /// <summary>
    /// Pull distance from the last held frame as a fraction of 400 pixels; StrikeBall reads it on
    /// release to derive the force.
    /// </summary>
    private float hit_vale;

    /// <summary>
    /// Hint texture under GameUI. It is turned on only in the Third step, and StrikeBall does
    /// nothing while it is inactive.
    /// </summary>
    private GameObject hitSprite;

    /// <summary>
    /// Power meter under GameUI/Rotate_Button. It is shown with an empty fill when a strike starts
    /// and hidden on release.
    /// </summary>
    private GameObject liDu_Sprite;

    /// <summary>
    /// Starts true and becomes false after RestBtnEvent. While true, step changes send statistics
    /// and reward panels show the reward text; once false, they show the alternate label.
    /// </summary>
    public bool isFirst;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
         // Each chained Find returns null when a child is missing, and the following .gameObject
         // would then throw, so these paths must exist under this object.
         hitSprite = transform.Find("GameUI").Find("Hit_Sprite").gameObject;
        liDu_Sprite = transform.Find("GameUI").Find("Rotate_Button").Find("LiDu").gameObject;
        // Iterating a Transform yields only direct children in hierarchy order, so the planList
        // indices used throughout follow sibling order.
        foreach (Transform trans in transform)
        {
            planList.Add(trans.gameObject);
        }

        // Needs at least eight children. The start panel's button starts Second, panel 4's
        // Next_Button goes to Fifth, and panel 7's Go and Rest buttons end or replay the course.
        startBtn = planList[1].transform.Find("StartButton").gameObject;
        startBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(StartBtnEvent));
        
        
        planList[4].transform.Find("Next_Button").GetComponent<UIButton>().onClick.Add(new EventDelegate(NextBtnEvent));
        
        planList[7].transform.Find("Go_Button").GetComponent<UIButton>().onClick.Add(new EventDelegate(EndBtnEvent));
        planList[7].transform.Find("Rest_Button").GetComponent<UIButton>().onClick.Add(new EventDelegate(RestBtnEvent));
        isFirst = true;
    }
    /// <summary>
    /// 瞄准
    /// </summary>
    void MoveCue()
    {
        // Aiming is blocked for the whole strike gesture, which also keeps StrikeBall's stored
        // press y from being overwritten.
        if (isStrike)
        {
            return;
        }
        // Aiming runs only in StrikeBall or ChooseBall play mode, and only when no ball is picked
        // up and the read-hit state is off. ReadHit_Button and the strike gesture both turn that
        // state on.
        if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall || GameFactory.GetInstance().playMode == PlayMode.ChooseBall)
        {
            if (!GameFactory.GetInstance().pickUp && !GameFactory.GetInstance().isReadHit)
            {
                // Only the Second and Third steps allow aiming.
                if (noviceType != NoviceCourseType.Second && noviceType != NoviceCourseType.Third)
                {
                    return;
                }

                // Layer 5 is Unity's built-in UI layer. If the UI camera's ray hits any collider
                // on it, the pointer is over a widget, so the drag is ignored.
                bool touchOffUI = true;
                _ray = GameFactory.GetInstance().UICameraobj.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(_ray, out objhit) && objhit.collider.gameObject.layer == 5)
                {
                    touchOffUI = false;
                }

                if (touchOffUI)
                {
                    // A fresh press resets the reference position and timer so the first held
                    // frame starts from a zero delta.
                    if (Input.GetMouseButtonDown(0))
                    {
                        downMouse = Input.mousePosition.x;
                        downMouseVector2 = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
                        timeDown = 0;
                        downMouse_x = Input.mousePosition.x;
                        downMouse_y = Input.mousePosition.y;
                    }

                    if (Input.GetMouseButton(0))
                    {
                        // Aiming needs a Batter or Free player type and an active cue object;
                        // InitCourse and StartBtnEvent set the type to Free.
                        if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Free)
                        {
                            if (GameFactory.GetInstance().cueObj.activeSelf)
                            {
                                if (GameFactory.GetInstance().playMode == PlayMode.ChooseBall)
                                {
                                    // Reaching the target angle in Second advances the course.
                                    // When the cue's yaw is strictly between 285 and 300 degrees,
                                    // the step becomes Third. Because noviceType is then Third,
                                    // this block cannot fire again on later frames.
                                    if ((GameFactory.GetInstance().cueObj.transform.eulerAngles.y < 300) &&
                                        (GameFactory.GetInstance().cueObj.transform.eulerAngles.y > 285))
                                    {
                                        if (noviceType != NoviceCourseType.Third)
                                        {
                                            // Statistic "2" is sent only during a first run;
                                            // otherwise the step change is silent.
                                            if (isFirst)
                                            {
                                                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                                                {
                                                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>()
                                                        .hideWaitSmartCallBack();
                                                    SmartFox.smartGuidanceStatistic("2");
                                                }
                                                else
                                                {
                                                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                                                }
                                            }
                                            
                                            // Setting Third before OperationCourse makes the Third
                                            // case swap panel 2 for panel 3 and show the hint,
                                            // which enables StrikeBall on this same frame.
                                            noviceType = NoviceCourseType.Third;
                                            OperationCourse();
                                        }
                                    }


                                    // The per-frame drag decides what to move. A drag that is at
                                    // least as wide as it is tall rotates the cue around the ball,
                                    // and a mostly vertical drag raises or lowers the cue camera.
                                    // A zero delta falls into the horizontal branch and changes
                                    // nothing.
                                    float xT = 0;
                                    float yT = 0;
                                    xT = Input.mousePosition.x - downMouseVector2.x;
                                    yT= Input.mousePosition.y - downMouseVector2.y;
                                    if (Mathf.Abs(xT)>=Mathf.Abs(yT))
                                    {
                                        if (xT != 0)
                                        {
                                            // Since timeDown was zero, it now equals deltaTime, so
                                            // xT / timeDown is the pointer speed in pixels per
                                            // second.
                                            timeDown += Time.deltaTime;
                                            // Speed grows with the square of the drag. With xT =
                                            // 10 and deltaTime = 0.02, speed is 500/200*10 = 25,
                                            // giving 0.5 degrees this frame. With xT = 40, speed
                                            // is 2000/200*40 = 400, giving 8 degrees.
                                            tempV =
                                                Mathf.Abs(xT / timeDown) /
                                                200 * xT;
                                            // Very fast drags are damped tenfold. With xT = 100
                                            // and deltaTime = 0.02, speed is 2500, which becomes
                                            // 250, giving 5 degrees this frame instead of 50.
                                            if (Mathf.Abs(tempV) > 1000)
                                            {
                                                tempV = tempV / 10;
                                            }
                                            // Rotates about the world up axis through CueControl's
                                            // target, so the cue swings around that point without
                                            // leaving the table plane.
                                            GameFactory.GetInstance().cueObj.transform
                                                .RotateAround(GameFactory.GetInstance()
                                                    .cueObj.GetComponent<CueControl>().target.transform.position,
                                                    new Vector3(0,
                                                        1, 0),
                                                    tempV * Time.deltaTime);
                                        }

                                        timeDown = 0;
                                    }
                                    else
                                    {
                                        // Moves the cue's child Camera up by yT/500 in local
                                        // space, then clamps it to between 0.3 and 2.5. For
                                        // example, a 50 pixel upward drag raises it by 0.1.
                                        GameFactory.GetInstance().cueObj.transform
                                                .Find("Camera").localPosition = new Vector3(
                                            GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.x,
                                            GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.y+ (yT/500),
                                            GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.z);
                                        if (GameFactory.GetInstance().cueObj.transform
                                                .Find("Camera").localPosition.y> 2.5f)
                                        {
                                            GameFactory.GetInstance().cueObj.transform
                                                .Find("Camera").localPosition = new Vector3(
                                                GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.x,
                                                2.5f,
                                                GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.z);
                                        }
                                        if (GameFactory.GetInstance().cueObj.transform
                                                .Find("Camera").localPosition.y < 0.3f)
                                        {
                                            GameFactory.GetInstance().cueObj.transform
                                                .Find("Camera").localPosition = new Vector3(
                                                GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.x,
                                                0.3f,
                                                GameFactory.GetInstance().cueObj.transform.Find("Camera").localPosition.z);
                                        }
                                    }
                                }
                                // The reference updates on every held frame while the cue is
                                // active, even outside ChooseBall mode, so the next delta is
                                // measured from here.
                                downMouse = Input.mousePosition.x;
                                downMouseVector2 = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
                                
                                downMouse_x = Input.mousePosition.x;
                                downMouse_y = Input.mousePosition.y;

                                // Keeps ball 0's Line direction in step with the cue by using the
                                // vector from the ball to the cue's Cue child after this frame's
                                // rotation.
                                GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction = GameFactory
                                    .GetInstance().cueObj.transform.Find("Cue").position - GameFactory.GetInstance()
                                    .ballDic[0].transform.position;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Input, strike and animation run once a frame, so each GetMouseButtonDown/Up is seen once.
    /// </summary>
    void Update()
    {
        // Setup waits for the player model's download flag; isStart keeps InitCourse from running
        // again on later frames.
        if (GameFactory.GetInstance().playerModel.download&&!isStart)
        {
            InitCourse();
            isStart = true;
        }
        // Order matters: MoveCue runs before StrikeBall, so on a press frame the strike's stored y
        // overwrites the x that MoveCue recorded.
        MoveCue();
        StrikeBall();

        HitAnim();
    }

    void InitCourse()
    {
        // Hides every panel, including index 0, so the chosen step starts from a blank state;
        // index 0 is re-enabled just below.
        foreach (GameObject go in planList)
        {
            go.gameObject.SetActive(false);
        }

        GameFactory.GetInstance().playerType = PlayerType.Free;
        GameFactory.GetInstance().gamePlayModel.jiasaiBool = false;
        // Zeroes RotateBall's rotation vector before panel 0 is shown again.
        planList[0].GetComponent<RotateBall>().rotateBall = Vector3.zero;
        planList[0].SetActive(true);

        planList[0].transform.Find("Match_Title").Find("MyData").Find("UserName").GetComponent<UILabel>().text =
            GameFactory.GetInstance().playerModel.playerName;
        // A playerSex of 0 selects the woman head texture; any other value selects the man
        // texture.
        if (GameFactory.GetInstance().playerModel.playerSex == 0)
        {
            planList[0].transform.Find("Match_Title").Find("MyData").Find("Head").GetComponent<UITexture>().mainTexture =
                Resources.Load<Texture>("Textures/woman");
        }
        else
        {
            planList[0].transform.Find("Match_Title").Find("MyData").Find("Head").GetComponent<UITexture>().mainTexture =
                Resources.Load<Texture>("Textures/man");
        }


        // Resumes at the stored progress: 0 shows the start panel, 1 goes to Second, 3 to Fifth
        // and 4 to Sixth. Any other value matches no case, so only panel 0 is visible and
        // noviceType keeps its previous value.
        switch (GameStatus.getUseNoviceCourseNum())
        {
            case 0:
                noviceType = NoviceCourseType.First;
                planList[1].SetActive(true);
                hitSprite.SetActive(false);
                break;
            case 1:
                noviceType = NoviceCourseType.Second;
                planList[1].SetActive(false);
                planList[2].SetActive(true);
                
                planList[2].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().ResetToBeginning();
                planList[2].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().PlayForward();
                // Stores progress 1 again, so a later restart also resumes at Second.
                GameStatus.setNoviceCourseNum(1);
                OperationCourse();
                break;
            case 3:
                // Before Fifth, every ball except the cue ball and ball 8 is hidden together with
                // its shadow.
                foreach (KeyValuePair<int,GameObject> dic in GameFactory.GetInstance().ballDic)
                {
                    if (dic.Key!=0 && dic.Key != 8)
                    {
                        dic.Value.SetActive(false);
                        dic.Value.GetComponent<Ball>().ballShadow.SetActive(false);
                    }
                }
                noviceType = NoviceCourseType.Fifth;
                OperationCourse();
                break;
            case 4:
                // Progress 4 means the hitting mode was already chosen. The settings texture is
                // hidden and ReadHit_Button is shown directly for Sixth.
                planList[5].transform.Find("Texture").gameObject.SetActive(false);
                planList[0].transform.Find("ReadHit_Button").gameObject.SetActive(true);
                hitSprite.SetActive(false);
                foreach (KeyValuePair<int,GameObject> dic in GameFactory.GetInstance().ballDic)
                {
                    if (dic.Key!=0 && dic.Key != 8)
                    {
                        dic.Value.SetActive(false);
                        dic.Value.GetComponent<Ball>().ballShadow.SetActive(false);
                    }
                }
                // Moves ball 8 back into ballDic when anything was removed. Dictionary.Add throws
                // if key 8 is already present, so this relies on ball 8 being the removed entry.
                if (GameFactory.GetInstance().ballDicRemove.Count!=0)
                {
                    GameFactory.GetInstance().ballDic.Add(8,GameFactory.GetInstance().ballDicRemove[8]);
                }
                GameFactory.GetInstance().ballDicRemove.Clear();
                // Places both balls and the cue as in Fifth before the Sixth panel opens.
                NotInShow();
                noviceType = NoviceCourseType.Sixth;
                OperationCourse();
                break;
        }
        // onClick is first assigned here, so StrikeBall relies on InitCourse having run before the
        // Third step is reached.
        onClick = GameObject.Find("OnClick").GetComponent<OnClick>();
        
    }

    /// <summary>
    /// Moves from the start panel to Second. It does the same as progress 1 in InitCourse, also
    /// resets the player type and a GameFactory flag, and sends statistic "1" on a first run.
    /// </summary>
    void StartBtnEvent()
    {
        noviceType = NoviceCourseType.Second;
        planList[1].SetActive(false);
        planList[2].SetActive(true);
        
        planList[2].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().ResetToBeginning();
        planList[2].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().PlayForward();
        GameFactory.GetInstance().playerType = PlayerType.Free;
        GameFactory.GetInstance().gamePlayModel.jiasaiBool = false;
        // Saving progress 1 here means quitting after this point resumes at Second.
        GameStatus.setNoviceCourseNum(1);
        if (isFirst)
        {
            if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
            {
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>()
                    .hideWaitSmartCallBack();
                SmartFox.smartGuidanceStatistic("1");
            }
            else
            {
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
            }
        }
        
        // OperationCourse lays out the balls, line and cue for Second, after which MoveCue allows
        // aiming.
        OperationCourse();
    }

    /// <summary>
    /// Panel 4's Next_Button advances to Fifth, sends statistic "4" on a first run, then lays out
    /// the table for Fifth.
    /// </summary>
    void NextBtnEvent()
    {
        if (isFirst)
        {
            if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
            {
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>()
                    .hideWaitSmartCallBack();
                SmartFox.smartGuidanceStatistic("4");
            }
            else
            {
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
            }
        }
        noviceType = NoviceCourseType.Fifth;
        OperationCourse();
    }
    /// <summary>
    /// 球局
    /// </summary>
    public void OperationCourse()
    {
        // Each case swaps the previous step's panel for the current one and replays its entrance
        // tween with ResetToBeginning then PlayForward. Second and Fifth also reposition balls and
        // cue, and NotIn rewinds noviceType to Sixth.
        switch (noviceType)
        {
            case NoviceCourseType.Second:
                

                GameFactory.GetInstance().gamePlayModel.gameMode = "0";

                // An empty ballDicRemove means ball 8 is still in ballDic, so the loop places ball
                // 0 and ball 8 at fixed table points and hides every other ball.
                if (GameFactory.GetInstance().ballDicRemove.Count < 1)
                {
                    foreach (KeyValuePair<int,GameObject> dic in GameFactory.GetInstance().ballDic)
                    {
                        if (dic.Key == 0)
                        {
                            dic.Value.transform.position = new Vector3(-0.312f,Config.ballHigh,-0.256f);
                            // The guide line runs from the cue ball to 0.02 past ball 8's x. This
                            // is the same offset that Fifth and NotInShow use as the aim point.
                            line = GameFactory.GetInstance().ballDic[0].transform.Find("Line_Novice").GetComponent<LineRenderer>();
                            line.enabled = true;
                            line.SetPosition(0,dic.Value.transform.position);
                            line.SetPosition(1,new Vector3(0.02f,Config.ballHigh,0.523f));
                        }

                        if (dic.Key == 8)
                        {
                            dic.Value.transform.position = new Vector3(0,Config.ballHigh,0.523f);
                        }
                        
                        if (dic.Key!=0 && dic.Key != 8)
                        {
                            dic.Value.SetActive(false);
                            dic.Value.GetComponent<Ball>().ballShadow.SetActive(false);
                        }
                    }
                }
                else
                {
                    // Otherwise ball 8 is restored from ballDicRemove. The indexer throws if key 8
                    // is absent, and Add throws if ballDic already holds it.
                    GameFactory.GetInstance().ballDic.Add(8,GameFactory.GetInstance().ballDicRemove[8]);
                    GameFactory.GetInstance().ballDicRemove.Clear();
                    GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-0.312f,Config.ballHigh,-0.256f);
                    GameFactory.GetInstance().ballDic[8].transform.position = new Vector3(0,Config.ballHigh,0.523f);
                    // Making ball 8 kinematic and a trigger stops physics from moving it while it
                    // is placed; sinAngle is reset to 0.
                    GameFactory.GetInstance().ballDic[8].GetComponent<Rigidbody>().isKinematic = true;
                    GameFactory.GetInstance().ballDic[8].GetComponent<SphereCollider>().isTrigger = true;
                    GameFactory.GetInstance().ballDic[8].GetComponent<Ball>().sinAngle = 0;

                    line = GameFactory.GetInstance().ballDic[0].transform.Find("Line_Novice").GetComponent<LineRenderer>();
                    line.enabled = true;
                    line.SetPosition(0,GameFactory.GetInstance().ballDic[0].transform.position);
                    line.SetPosition(1,new Vector3(0.02f,Config.ballHigh,0.523f));
                }
               
                GameFactory.GetInstance().cueObj.SetActive(true);
                GameFactory.GetInstance().cueObj.transform.position = GameFactory.GetInstance().ballDic[0].transform.position;
                // LookAt turns the cue's forward axis toward ball 13, and the yaw is then rebuilt
                // 90 degrees lower. Fifth and NotInShow apply the same offset.
                GameFactory.GetInstance().cueObj.transform.LookAt(GameFactory.GetInstance().ballDic[13].transform);
                GameFactory.GetInstance().cueObj.transform.rotation =
                    Quaternion.Euler(GameFactory.GetInstance().cueObj.transform.localEulerAngles.x,
                        GameFactory.GetInstance().cueObj.transform.localEulerAngles.y - 90, GameFactory
                            .GetInstance().cueObj.transform.localEulerAngles.z);

                // Returns the cue model to its rest position and tilts QiuGan by -3 degrees about
                // z, the same reset used in Fifth and NotInShow.
                GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model").localPosition =
                    new Vector3(0, 0, 0);
                GameFactory.GetInstance().cueObj.transform.Find("QiuGan").localRotation =
                    Quaternion.Euler(0, 0, -3);

                // Recomputes ball 0's Line direction from the placed cue, matching what MoveCue
                // maintains while dragging.
                GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction = GameFactory.GetInstance()
                    .cueObj.transform.Find("Cue").position - GameFactory.GetInstance().ballDic[0].transform.position;
                break;
            // Third shows panel 3 and the hint texture; the active hint is what lets StrikeBall
            // and HitAnim run.
            case NoviceCourseType.Third:
                planList[2].SetActive(false);
                planList[3].SetActive(true);
                
                planList[3].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().ResetToBeginning();
                planList[3].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().PlayForward();

                hitSprite.SetActive(true);
                break;
            case NoviceCourseType.Fourth:
                planList[3].SetActive(false);
                planList[4].SetActive(true);
                
                // On a first run the label shows the gold reward from gameTypeModelDic entry "1"
                // plus a fixed suffix; otherwise it shows a fixed alternate string.
                if (isFirst)
                {
                    planList[4].transform.Find("Label_gold").GetComponent<UILabel>().text =
                        GameFactory.GetInstance().gameTypeModelDic["1"].game_guidance_award_gold + "金币";
                }
                else
                {
                    planList[4].transform.Find("Label_gold").GetComponent<UILabel>().text =
                        "已领取";
                }
                
                planList[4].transform.Find("bj_di").GetComponent<TweenScale>().ResetToBeginning();
                planList[4].transform.Find("bj_di").GetComponent<TweenScale>().PlayForward();
                planList[4].transform.Find("jiangli").GetComponent<TweenPosition>().ResetToBeginning();
                planList[4].transform.Find("jiangli").GetComponent<TweenPosition>().PlayForward();
                break;
            // Fifth shows panel 5 with its dialog text and pointer, then resets both balls and the
            // cue for the settings step.
            case NoviceCourseType.Fifth:
                planList[4].SetActive(false);
                planList[5].SetActive(true);
                
                planList[5].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().ResetToBeginning();
                planList[5].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().PlayForward();
                
                planList[5].transform.Find("DuiHuaKuang").Find("Label").GetComponent<UILabel>().text =
                    "点击下方设置按钮";
                planList[5].transform.Find("zhishi").gameObject.SetActive(true);
                
                // Only ball 8 is restored, and only when something was removed, so this assumes
                // key 8 is the removed entry.
                if (GameFactory.GetInstance().ballDicRemove.Count!=0)
                {
                    GameFactory.GetInstance().ballDic.Add(8,GameFactory.GetInstance().ballDicRemove[8]);
                }
                GameFactory.GetInstance().cueObj.SetActive(true);
                GameFactory.GetInstance().ballDicRemove.Clear();
                GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-0.312f,Config.ballHigh,-0.256f);
                // Both balls become kinematic triggers with sinAngle 0, so they stay where they
                // are placed.
                GameFactory.GetInstance().ballDic[0].GetComponent<Rigidbody>().isKinematic = true;
                GameFactory.GetInstance().ballDic[0].GetComponent<SphereCollider>().isTrigger = true;
                GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().sinAngle = 0;
                GameFactory.GetInstance().ballDic[8].transform.position = new Vector3(0,Config.ballHigh,0.523f);
                GameFactory.GetInstance().ballDic[8].GetComponent<Rigidbody>().isKinematic = true;
                GameFactory.GetInstance().ballDic[8].GetComponent<SphereCollider>().isTrigger = true;
                GameFactory.GetInstance().ballDic[8].GetComponent<Ball>().sinAngle = 0;

                GameFactory.GetInstance().cueObj.transform.position = GameFactory.GetInstance().ballDic[0].transform.position;
                // Aims at a point 0.02 past ball 8 in x, which matches the guide line endpoint set
                // in Second.
                GameFactory.GetInstance().cueObj.transform.LookAt(
                    new Vector3(GameFactory.GetInstance().ballDic[8].transform.position.x+0.02f,GameFactory.GetInstance().ballDic[8].transform.position.y,GameFactory.GetInstance().ballDic[8].transform.position.z));
                GameFactory.GetInstance().cueObj.transform.rotation =
                    Quaternion.Euler(GameFactory.GetInstance().cueObj.transform.localEulerAngles.x,
                        GameFactory.GetInstance().cueObj.transform.localEulerAngles.y - 90, GameFactory
                            .GetInstance().cueObj.transform.localEulerAngles.z);

                GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model").localPosition =
                    new Vector3(0, 0, 0);
                GameFactory.GetInstance().cueObj.transform.Find("QiuGan").localRotation =
                    Quaternion.Euler(0, 0, -3);

                GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction = GameFactory.GetInstance()
                    .cueObj.transform.Find("Cue").position - GameFactory.GetInstance().ballDic[0].transform.position;
                break;
            // Sixth shows panel 6 and its dialog and pointer; OnChickEvent only accepts
            // ReadHit_Button while noviceType is Sixth.
            case NoviceCourseType.Sixth:
                planList[5].SetActive(false);
                planList[6].SetActive(true);
                
                planList[6].transform.Find("DuiHuaKuang").gameObject.SetActive(true);
                planList[6].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().ResetToBeginning();
                planList[6].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().PlayForward();
                
                planList[6].transform.Find("DuiHuaKuang").Find("Label").GetComponent<UILabel>().text =
                    "点击下方【确认】按钮，进入击球状态";
                planList[6].transform.Find("zhishi").gameObject.SetActive(true);
                break;
            // Seventh only hides the panel 6 dialog; the step stays Seventh until other code
            // changes it.
            case NoviceCourseType.Seventh:
                planList[6].transform.Find("DuiHuaKuang").gameObject.SetActive(false);
                
                break;
            case NoviceCourseType.Eighth:
                planList[6].SetActive(false);
                planList[7].SetActive(true);
                // The bonus text comes from gameTypeModelDic entry "1", and the note label depends
                // on isFirst like the Fourth panel.
                planList[7].transform.Find("LiBao").Find("Lable").GetComponent<UILabel>().text =
                    GameFactory.GetInstance().gameTypeModelDic["1"].game_guidance_award_bonus;
                if (isFirst)
                {
                    planList[7].transform.Find("Label_gold").GetComponent<UILabel>().text =
                        "提示：所有奖励只可获得一次";
                }
                else
                {
                    planList[7].transform.Find("Label_gold").GetComponent<UILabel>().text =
                        "已领取";
                }

                planList[7].transform.Find("bj_di").GetComponent<TweenScale>().ResetToBeginning();
                planList[7].transform.Find("bj_di").GetComponent<TweenScale>().PlayForward();
                planList[7].transform.Find("jiangli").GetComponent<TweenPosition>().ResetToBeginning();
                planList[7].transform.Find("jiangli").GetComponent<TweenPosition>().PlayForward();
                break;
            // NotIn restores the in-game buttons and hides the prompt, then reopens the panel 6
            // dialog with retry text.
            case NoviceCourseType.NotIn:
                planList[0].transform.Find("ReadHit_Button").gameObject.SetActive(true);
                planList[0].transform.Find("Prompt_Sprite").gameObject.SetActive(false);
                planList[0].transform.Find("Menu_Button").gameObject.SetActive(true);
                planList[0].transform.Find("Free_Button").gameObject.SetActive(true);
                planList[0].transform.Find("Rotate_Button").gameObject.SetActive(true);
                planList[0].transform.Find("Expression_Button").gameObject.SetActive(true);
                    
                planList[6].transform.Find("DuiHuaKuang").gameObject.SetActive(true);
                planList[6].transform.Find("DuiHuaKuang").Find("Label").GetComponent<UILabel>().text =
                                "再来一次，进入击球状态后，一定不要随意晃动手机/电子球杆";
                planList[6].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().ResetToBeginning();
                planList[6].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().PlayForward();

                // Rewinds to Sixth without calling OperationCourse again, so the next
                // ReadHit_Button click is accepted.
                noviceType = NoviceCourseType.Sixth;
                break;
        }
    }

    /// <summary>
    /// Panel 7's Rest_Button replays the course. Statistic "10" is sent whenever connected and
    /// logged in, regardless of isFirst.
    /// </summary>
    void RestBtnEvent()
    {
        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>()
                .hideWaitSmartCallBack();
            SmartFox.smartGuidanceStatistic("10");
        }
        else
        {
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
        }
        // Progress 1 makes the InitCourse call below take the Second branch.
        GameStatus.setNoviceCourseNum(1);
        // Resets the panel 0 buttons, with ReadHit_Button hidden, because Second does not use it.
        planList[0].transform.Find("ReadHit_Button").gameObject.SetActive(false);
        planList[0].transform.Find("Prompt_Sprite").gameObject.SetActive(false);
        planList[0].transform.Find("Menu_Button").gameObject.SetActive(true);
        planList[0].transform.Find("Free_Button").gameObject.SetActive(true);
        planList[0].transform.Find("Rotate_Button").gameObject.SetActive(true);
        planList[0].transform.Find("Expression_Button").gameObject.SetActive(true);
        // InitCourse is called directly, and isStart stays set so Update does not run it again.
        isStart = true;
        // Clearing isFirst before InitCourse means every later step of the replay skips statistics
        // and shows the alternate reward labels.
        isFirst = false;
        InitCourse();
    }

    /// <summary>
    /// Panel 7's Go_Button finishes the course. It sends the guidance update request, records
    /// completion, resets progress to 0 and the GameFactory flags, then switches to the home page.
    /// </summary>
    void EndBtnEvent()
    {
        SmartFox.smartExtension("getting_started_guidance","type","update");
        GameStatus.setNoviceCourse("1"); 
        GameStatus.setNoviceCourseNum(0);
        GameFactory.GetInstance().isEndNovice = false;
        // Statistic "9" is sent only on a first run, and before isNovice is cleared.
        if (isFirst)
        {
            if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
            {
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>()
                    .hideWaitSmartCallBack();
                SmartFox.smartGuidanceStatistic("9");
            }
            else
            {
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
            }
        }

        GameFactory.GetInstance().isNovice = false;
        GameFactory.GetInstance().homePageUI.SetActive(true);
        // Deactivating the course object also stops its Update loop.
        GameFactory.GetInstance().noviceCourse.SetActive(false);
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="_obj">点击的对象</param>
    public void OnChickEvent(GameObject _obj)
    {
        // Dispatches on the clicked object's name; unknown names fall through with no effect.
        switch (_obj.name)
        {
            case "ReadHit_Button":
                // ReadHit_Button works only in Sixth, so clicks in other steps are ignored.
                if (noviceType!=NoviceCourseType.Sixth)
                {
                    return;
                }

                // Hides the menu and mode buttons and shows the prompt, so only the strike gesture
                // remains available.
                planList[0].transform.Find("ReadHit_Button").gameObject.SetActive(false);
                planList[0].transform.Find("Prompt_Sprite").gameObject.SetActive(true);
                planList[0].transform.Find("Menu_Button").gameObject.SetActive(false);
                planList[0].transform.Find("Free_Button").gameObject.SetActive(false);
                planList[0].transform.Find("Rotate_Button").gameObject.SetActive(false);
                planList[0].transform.Find("Expression_Button").gameObject.SetActive(false);
                // StrikeBall mode with isReadHit set stops MoveCue from aiming.
                GameFactory.GetInstance().playMode = PlayMode.StrikeBall;
                GameFactory.GetInstance().isReadHit = true;
                
                planList[6].transform.Find("zhishi").gameObject.SetActive(false);

                GestureController.instance.ChooseGesture();
                // Moves to Seventh, which hides the panel 6 dialog, and then sends statistic "7"
                // on a first run.
                noviceType = NoviceCourseType.Seventh;
                OperationCourse();
                if (isFirst)
                {
                    if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                    {
                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>()
                            .hideWaitSmartCallBack();
                        SmartFox.smartGuidanceStatistic("7");
                    }
                    else
                    {
                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                    }
                }
                
                break;
            case "Menu_Button":
                // Menu_Button works only in Fifth. It opens the settings texture and moves the
                // pointer onto it.
                if (noviceType!=NoviceCourseType.Fifth)
                {
                    return;
                }
                planList[5].transform.Find("Texture").gameObject.SetActive(true);
                planList[5].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().ResetToBeginning();
                planList[5].transform.Find("DuiHuaKuang").GetComponent<TweenScale>().PlayForward();
                
                planList[5].transform.Find("DuiHuaKuang").Find("Label").GetComponent<UILabel>().text =
                    "点击【挥动】按钮，切换击球模式,然后点击确定按钮";
                planList[5].transform.Find("zhishi").gameObject.SetActive(false);
                planList[5].transform.Find("Texture").Find("zhishi").gameObject.SetActive(true);
                
                // Presets the toggles with Amateur off and Slide on, so the player must switch
                // modes for Sure_Button to advance.
                planList[5].transform.Find("Texture").Find("SetUp_Sprite").Find("Toggle_3").Find("Toggle_Amateur")
                    .GetComponent<UIToggle>().value = false;
                planList[5].transform.Find("Texture").Find("SetUp_Sprite").Find("Toggle_3").Find("Toggle_Slide")
                    .GetComponent<UIToggle>().value = true;
                if (isFirst)
                {
                    if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                    {
                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>()
                            .hideWaitSmartCallBack();
                        SmartFox.smartGuidanceStatistic("5");
                    }
                    else
                    {
                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                    }
                }
                break;
            case "Sure_Button":
                
                // Sure_Button has no step check; it advances only while the Amateur toggle is on,
                // and does nothing otherwise.
                bool amateurChosen = planList[5].transform.Find("Texture").Find("SetUp_Sprite").Find("Toggle_3").Find(
                    "Toggle_Amateur").GetComponent<UIToggle>().value;

                if (amateurChosen)
                {
                    planList[5].transform.Find("Texture").gameObject.SetActive(false);
                    planList[0].transform.Find("ReadHit_Button").gameObject.SetActive(true);
                    planList[5].transform.Find("Texture").Find("zhishi").gameObject.SetActive(false);
                    
                    hitSprite.SetActive(false);

                    // Stores progress 4, so a restart resumes at Sixth through InitCourse, then
                    // shows Sixth and sends statistic "6" on a first run.
                    GameStatus.setNoviceCourseNum(4);
                    noviceType = NoviceCourseType.Sixth;
                    OperationCourse();
                    if (isFirst)
                    {
                        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                        {
                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>()
                                .hideWaitSmartCallBack();
                            SmartFox.smartGuidanceStatistic("6");
                        }
                        else
                        {
                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Scrolls the hint texture during Third for Batter or Free players.
    /// </summary>
    void HitAnim()
    {
        if (noviceType != NoviceCourseType.Third)
        {
            return;
        }
        if (GameFactory.GetInstance().playerType == PlayerType.Batter ||
            GameFactory.GetInstance().playerType == PlayerType.Free)
        {
            // hitY grows by deltaTime/5 and Repeat wraps it into the range 0 to 1, so the scroll
            // loops every 5 seconds. For example, 0.98 plus 0.004 after one 0.02 second frame is
            // 0.984.
            hitY += Time.deltaTime / 5;
            hitY = Mathf.Repeat(hitY, 1);
            hitSprite.GetComponent<UITexture>().uvRect = new Rect(0, hitY, 1, 1);
        }
    }


    void StrikeBall()
    {
        // Each guard returns early: no hint visible, xuanDingObj active, cue hidden, a step other
        // than Third, or a strike already in progress on onClick.
        if (!hitSprite.activeSelf)
        {
            return;
        }

        if (GameFactory.GetInstance().xuanDingObj.activeSelf || !GameFactory.GetInstance().cueObj.activeSelf)
        {
            return;
        }

        if (noviceType != NoviceCourseType.Third)
        {
            return;
        }

        if (onClick.isStriking)
        {
            return;
        }


        if (Input.GetMouseButtonDown(0))
        {
            // The strike zone is the bottom third of the screen and the middle band of its width,
            // computed with integer division. On a 1080 by 1920 screen, x must be between 400 and
            // 680 and y below 640.
            if (Input.mousePosition.y < Screen.height / 3)
            {
                if (Input.mousePosition.x > Screen.width * 10 / 27 &&
                    Input.mousePosition.x < Screen.width * 17 / 27)
                {
                    // Starting a strike hides the guide line, enters StrikeBall mode with
                    // isReadHit set, records the press y and shows an empty power meter.
                    line.enabled = false;
                    isStrike = true;
                    GameFactory.GetInstance().playMode = PlayMode.StrikeBall;
                    GameFactory.GetInstance().isReadHit = true;
                    downMouse = Input.mousePosition.y;
                    liDu_Sprite.SetActive(true);
                    liDu_Sprite.transform.Find("LiDu_Sprite").GetComponent<UISprite>()
                        .fillAmount = 0;
                }
            }
        }

        if (Input.GetMouseButton(0))
        {
            // This early return leaves the whole method, so without an active strike the release
            // block below is skipped too.
            if (!isStrike)
            {
                return;
            }

            // Pull is measured downward from the press. Dragging 200 pixels down fills the meter
            // to 0.5; dragging upward gives a negative value.
            float move = downMouse - Input.mousePosition.y;
            liDu_Sprite.transform.Find("LiDu_Sprite").GetComponent<UISprite>()
                .fillAmount = move / 400;
            hit_vale = move / 400;
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (!isStrike)
            {
                return;
            }

            // Releasing at or above the press height cancels the shot. Aiming returns in
            // ChooseBall mode, the line is shown again and the gesture hand is closed.
            if (Input.mousePosition.y >= downMouse)
            {
                isStrike = false;
                line.enabled = true;
                GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                
                GestureController.instance.closeHand();
            }
            else
            {
                // Force uses hit_vale from the last held frame and is capped at 120. A 200 pixel
                // pull gives 0.5 times 120, which is 60; a 600 pixel pull gives 180, which is
                // capped to 120.
                float force = hit_vale * 120;

                if (force > 120)
                {
                    force = 120;
                }

                // onClick performs the shot with that force, and isStrike is cleared so MoveCue
                // can run again.
                onClick.strike(force);
                isStrike = false;
            }
            // Both outcomes clear isReadHit and hide the meter.
            GameFactory.GetInstance().isReadHit = false;
            liDu_Sprite.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the table to the Fifth layout, with the cue ball kinematic at its spot and the cue
    /// aimed 0.02 past ball 8, without changing panels or ball 8's physics. InitCourse calls it on
    /// the progress 4 path.
    /// </summary>
    public void NotInShow()
    {
        GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-0.312f,Config.ballHigh,-0.256f);
        GameFactory.GetInstance().ballDic[8].transform.position = new Vector3(0,Config.ballHigh,0.523f);
        GameFactory.GetInstance().ballDic[0].GetComponent<Rigidbody>().isKinematic = true;
        GameFactory.GetInstance().ballDic[0].GetComponent<SphereCollider>().isTrigger = true;
        GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().sinAngle = 0;
        GameFactory.GetInstance().cueObj.SetActive(true);
        GameFactory.GetInstance().cueObj.transform.position = GameFactory.GetInstance().ballDic[0].transform.position;
        GameFactory.GetInstance().cueObj.transform.LookAt(
            new Vector3(GameFactory.GetInstance().ballDic[8].transform.position.x+0.02f,GameFactory.GetInstance().ballDic[8].transform.position.y,GameFactory.GetInstance().ballDic[8].transform.position.z));
        GameFactory.GetInstance().cueObj.transform.rotation =
            Quaternion.Euler(GameFactory.GetInstance().cueObj.transform.localEulerAngles.x,
                GameFactory.GetInstance().cueObj.transform.localEulerAngles.y - 90, GameFactory
                    .GetInstance().cueObj.transform.localEulerAngles.z);

        GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model").localPosition =
            new Vector3(0, 0, 0);
        GameFactory.GetInstance().cueObj.transform.Find("QiuGan").localRotation =
            Quaternion.Euler(0, 0, -3);

        // Recomputes ball 0's Line direction from the repositioned cue so the aim matches the new
        // layout.
        GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction = GameFactory.GetInstance()
            .cueObj.transform.Find("Cue").position - GameFactory.GetInstance().ballDic[0].transform.position;
    }
}
