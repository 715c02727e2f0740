/*
 * Drives the on-screen overlay for a cue game: each frame it turns the turn timer, handles the
 * drag-to-strike gesture, and picks which shot buttons or the cue-ball search prompt are visible.
 * Almost all game state lives in the GameFactory singleton, which this component reads and writes
 * directly (playMode, isReadHit, cueObj, ballDic[0]). Button events reach OnClick, OnPress and
 * OnRelease, which switch on the sender's object name, so renaming a child in the hierarchy
 * quietly stops its case from running. The MenuAnim coroutine slides titles and side buttons and
 * sets isMenu and menuIsOpen, which Update and OnClick then read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ARGameUI : MonoBehaviour
{

    /// <summary>
    /// Prompt shown while the cue ball is outside the camera view; found by child name in Start.
    /// </summary>
    GameObject searchCueBall =null;
    [HideInInspector]
    public GameObject hitSprite = null;
    [HideInInspector]
    public GameObject hitBlueSprite = null;
    [HideInInspector]
    public GameObject paXiaSprite = null;
    /// <summary>
    /// Vertical UV offset for the scrolling hit texture, kept in [0,1) by HitAnim.
    /// </summary>
    float hitY;
    /// <summary>
    /// Becomes true only once the open animation has finished and false once the close one has, so
    /// it lags isMenu by the length of the coroutine.
    /// </summary>
    bool menuIsOpen;
    /// <summary>
    /// Set at the very start of MenuAnim, so Update hides the shot buttons as soon as opening
    /// begins and shows them again as soon as closing begins.
    /// </summary>
    bool isMenu = false;
    GameObject liDu_Sprite;
    /// <summary>
    /// Last drag power ratio (pixels dragged down / 400); not clamped here, so it can go below 0 or
    /// above 1 before the force cap is applied.
    /// </summary>
    float hit_vale;
    /// <summary>
    /// Screen position where the current strike drag began; drag distance is measured from its y.
    /// </summary>
    private Vector2 downMouse = Vector2.zero;
    [HideInInspector]
    public GameObject cueBallPos;
    [HideInInspector]
    public bool isStrike = false;

    /// <summary>
    /// Empty; every lookup is done in Start instead.
    /// </summary>
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Children are located by exact name, so each must exist under this object or Find returns
        // null and .gameObject throws.
        searchCueBall = transform.Find("SearchCueBall").gameObject;
        hitSprite = transform.Find("Hit_Sprite").gameObject;
        hitBlueSprite = transform.Find("HitBlue_Button").gameObject;
        paXiaSprite = transform.Find("PaXia_Button").gameObject;
        // The power gauge stays hidden until a strike drag begins in StrikeBall.
        liDu_Sprite = transform.Find("Rotate_Button").Find("LiDu").gameObject;
        liDu_Sprite.SetActive(false);
        // Key 0 of ballDic is the ball whose visibility Update tests; the dictionary must already
        // be filled when Start runs.
        cueBallPos = GameFactory.GetInstance().ballDic[0];
    }

    /// <summary>
    /// Runs before Start and on every re-enable; mode "0" shows the free title, any other mode the
    /// match title.
    /// </summary>
    void OnEnable()
    {
        if (GameFactory.GetInstance().gamePlayModel.gameMode.Equals("0"))
        {
            transform.Find("Match_Title").gameObject.SetActive(false);
            transform.Find("Free_Title").gameObject.SetActive(true);
        }
        else {
            transform.Find("Match_Title").gameObject.SetActive(true);
            transform.Find("Free_Title").gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // CountDown and StrikeBall run before the visibility logic below, so StrikeBall still sees
        // hitSprite as it was left last frame.
        CountDown();
        StrikeBall();
        if (IsInView(cueBallPos.transform.position))
        {
            searchCueBall.gameObject.SetActive(false);
            if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Free)
            {
                // While the menu is open or the cue is hidden, all three shot buttons are hidden.
                if (isMenu||!GameFactory.GetInstance().cueObj.activeSelf)
                {
                    hitSprite.SetActive(false);
                    hitBlueSprite.SetActive(false);
                    paXiaSprite.SetActive(false);
                    
                }
                else {
                    // useCue 2 shows the drag strip (hitSprite) used by StrikeBall; other values
                    // show one of two toggle buttons chosen by isReadHit.
                    if (GameFactory.GetInstance().useCue == 2)
                    {
                        hitSprite.SetActive(true);
                        hitBlueSprite.SetActive(false);
                        HitAnim();
                    }
                    else {
                        hitSprite.SetActive(false);
                        if (GameFactory.GetInstance().isReadHit)
                        {
                            hitBlueSprite.SetActive(true);
                            paXiaSprite.SetActive(false);
                        }
                        else {
                            hitBlueSprite.SetActive(false);
                            paXiaSprite.SetActive(true);
                        }


                    }
                }

            }
        }
        else
        {
            // Off-screen branch shows the search prompt and hides the hit strip and blue button.
            searchCueBall.gameObject.SetActive(true);
            hitSprite.gameObject.SetActive(false);
            hitBlueSprite.SetActive(false);
        }


    }


    /// <summary>
    /// Receives the clicked object and dispatches on its name; names not listed fall through to
    /// default and do nothing.
    /// </summary>
    void OnClick(GameObject _obj)
    {
        switch (_obj.name)
        {
            case "Menu_Button":
                // Ignores clicks while the menu button's sprite animation is still playing, so a
                // second coroutine cannot start mid-slide.
                if (transform.Find("Menu_Button").Find("Background").GetComponent<AnimationSprite>().isPlaying)
                {
                    return;
                }
                // menuIsOpen false means open it (MenuAnim(false)); true means close it.
                if (!menuIsOpen)
                {
                    StartCoroutine(MenuAnim(false));
                }
                else {
                    
                    StartCoroutine(MenuAnim(true));
                }

                break;
            case "Menu":
               
                GameFactory.GetInstance().gameUI.transform.Find("Menu").gameObject.SetActive(true);
                // Settings panel is reached through gameUI, not this object; each group below sets
                // its toggles from stored settings so the panel opens showing the current choices.
                Transform SetUpObj = GameFactory.GetInstance().gameUI.transform.Find("Menu").Find("Menu").Find("SetUp_Sprite");

                if (GameStatus.getHand() == "left")
                {
                    SetUpObj.Find("Toggle_1").Find("Toggle_Left").GetComponent<UIToggle>().value = true;
                    SetUpObj.Find("Toggle_1").Find("Toggle_Right").GetComponent<UIToggle>().value = false;
                }
                else {
                    SetUpObj.Find("Toggle_1").Find("Toggle_Left").GetComponent<UIToggle>().value = false;
                    SetUpObj.Find("Toggle_1").Find("Toggle_Right").GetComponent<UIToggle>().value = true;
                }
                // Club value 0 selects Nine; any other value selects Snooker.
                if (GameStatus.getUseClub() == 0)
                {
                    SetUpObj.Find("Toggle_2").Find("Toggle_Nine").GetComponent<UIToggle>().value = true;
                    SetUpObj.Find("Toggle_2").Find("Toggle_Snooker").GetComponent<UIToggle>().value = false;
                }
                else {
                    SetUpObj.Find("Toggle_2").Find("Toggle_Nine").GetComponent<UIToggle>().value = false;
                    SetUpObj.Find("Toggle_2").Find("Toggle_Snooker").GetComponent<UIToggle>().value = true;
                }
                // Cue values 0, 1 and 2 map to Amateur, Major and Slide; any other value leaves
                // all three toggles as they were.
                if (GameStatus.getUseCue() == 0)
                {
                    SetUpObj.Find("Toggle_3").Find("Toggle_Amateur").GetComponent<UIToggle>().value = true;
                    SetUpObj.Find("Toggle_3").Find("Toggle_Major").GetComponent<UIToggle>().value = false;
                    SetUpObj.Find("Toggle_3").Find("Toggle_Slide").GetComponent<UIToggle>().value = false;
                }
                else if (GameStatus.getUseCue() ==1)
                {
                    SetUpObj.Find("Toggle_3").Find("Toggle_Amateur").GetComponent<UIToggle>().value = false;
                    SetUpObj.Find("Toggle_3").Find("Toggle_Major").GetComponent<UIToggle>().value = true;
                    SetUpObj.Find("Toggle_3").Find("Toggle_Slide").GetComponent<UIToggle>().value = false;
                }
                else if (GameStatus.getUseCue() == 2)
                {
                    SetUpObj.Find("Toggle_3").Find("Toggle_Amateur").GetComponent<UIToggle>().value = false;
                    SetUpObj.Find("Toggle_3").Find("Toggle_Major").GetComponent<UIToggle>().value = false;
                    SetUpObj.Find("Toggle_3").Find("Toggle_Slide").GetComponent<UIToggle>().value = true;
                }
                // Toggle_4 mirrors GameFactory.isARMode, not a value from GameStatus.
                if (GameFactory.GetInstance().isARMode)
                {
                    SetUpObj.Find("Toggle_4").Find("Toggle_AR").GetComponent<UIToggle>().value = true;
                    SetUpObj.Find("Toggle_4").Find("Toggle_3D").GetComponent<UIToggle>().value = false;
                }
                else {
                    SetUpObj.Find("Toggle_4").Find("Toggle_AR").GetComponent<UIToggle>().value = false;
                    SetUpObj.Find("Toggle_4").Find("Toggle_3D").GetComponent<UIToggle>().value = true;
                }
                 

                break;
            case "Rest":
                if (transform.Find("Menu_Button").Find("Background").GetComponent<AnimationSprite>().isPlaying)
                {
                    return;
                }
                // Reset is acted on only while the menu is fully open; it resets the AR scene and
                // then closes the menu.
                if (menuIsOpen)
                {
                    ARKitController.instance.RestARScene();
                    StartCoroutine(MenuAnim(true));
                }

                break;
            case "Free_Button":

                // Hides the cue while the free button is held; OnRelease shows it again if the
                // ball ends up placed.
                GameFactory.GetInstance().cueObj.SetActive(false);
                break;
            case "PaXia_Button":
                // PaXia and HitBlue toggle each other: this one enters StrikeBall mode with
                // isReadHit true, the other returns to ChooseBall with isReadHit false, and each
                // swaps which button is visible.
                GameFactory.GetInstance().playMode = PlayMode.StrikeBall;
                GameFactory.GetInstance().isReadHit = true;
                paXiaSprite.SetActive(false);
                hitBlueSprite.SetActive(true);
                break;
            case "HitBlue_Button":
                GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                GameFactory.GetInstance().isReadHit = false;
                paXiaSprite.SetActive(true);
                hitBlueSprite.SetActive(false);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Ends a free-ball drag: an unplaced ball returns to its last saved spot, a placed one becomes
    /// the new saved spot and the cue is re-aimed at it.
    /// </summary>
    void OnRelease(GameObject _obj)
    {
        switch (_obj.name)
        {
            case "Free_Button":

                // ballPlace false means the drop was not accepted, so the ball goes back to
                // beforeCueBall and is marked placed.
                if (!GameFactory.GetInstance().ballDic[0].transform.GetComponent<Ball>().ballPlace)
                {
                    GameFactory.GetInstance().ballDic[0].transform.position = GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().beforeCueBall;
                    GameFactory.GetInstance().ballDic[0].transform.GetComponent<Ball>().ballPlace = true;
                }
                else
                {
                    // Saving the position first means a later rejected drop returns here.
                    GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().beforeCueBall = GameFactory.GetInstance().ballDic[0].transform.position;
                    GameFactory.GetInstance().cueObj.SetActive(true);
                    GameFactory.GetInstance().cueObj.transform.position = GameFactory.GetInstance().ballDic[0].transform.position;
                    GameFactory.GetInstance().cueObj.transform.LookAt(GameFactory.GetInstance().ballDic[0].GetComponent<Line>().lookObj.transform);
                    // After LookAt points the cue at Line.lookObj, the yaw is turned by -90
                    // degrees.
                    GameFactory.GetInstance().cueObj.transform.rotation = Quaternion.Euler(
                        GameFactory.GetInstance().cueObj.transform.localEulerAngles.x,
                        GameFactory.GetInstance().cueObj.transform.localEulerAngles.y - 90,
                         GameFactory.GetInstance().cueObj.transform.localEulerAngles.z
                        );
                    //设置杆身和球杆的位置
                    GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model").localPosition = new Vector3(0f, 0f, 0f);
                    GameFactory.GetInstance().cueObj.transform.Find("QiuGan").localRotation = Quaternion.Euler(0f, 0f, -3f);
                    // Aim direction is from the cue ball toward the cue's "Cue" child, so it
                    // follows the rotation set just above.
                    GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction = GameFactory.GetInstance().cueObj.transform.Find("Cue").position - GameFactory.GetInstance().ballDic[0].transform.position;

                    transform.Find("Free_Button").gameObject.SetActive(true);
                   
                    GameFactory.GetInstance().moveCueBall();
                }

                // Cleared on both branches, so the ball is no longer picked up whatever the
                // outcome.
                GameFactory.GetInstance().pickUp = false;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Starts a free-ball drag only while xuanDingObj is active: LineFreeBall uses startLay, while
    /// FreeBall or game mode "0" uses anyLay; any other case does nothing.
    /// </summary>
    void OnPress(GameObject _obj)
    {
        switch (_obj.name)
        {
            case "Free_Button":
                if (GameFactory.GetInstance().xuanDingObj.activeSelf)
                {
                    if (GameFactory.GetInstance().change == Change.LineFreeBall)
                    {
                        GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().startLay();
                    }
                    else if(GameFactory.GetInstance().change == Change.FreeBall)
                    {
                        GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().anyLay();
                    }
                    else if (GameFactory.GetInstance().gamePlayModel.gameMode.Equals("0"))
                    {
                        GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().anyLay();
                    }

                }

            
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Viewport x and y in [0,1] alone would also accept points behind the camera, whose projection
    /// lands inside the frame; the dot product with the camera's forward vector rejects those.
    /// </summary>
    bool IsInView(Vector3 _worldPos)
    {
        Transform camTransform = Camera.main.transform;
        Vector2 viewPos = Camera.main.WorldToViewportPoint(_worldPos);
        Vector3 dir = (_worldPos - camTransform.position).normalized;
        float dot = Vector3.Dot(camTransform.forward, dir);
        if (dot > 0 && viewPos.x >= 0 && viewPos.x <= 1 && viewPos.y >= 0 && viewPos.y <= 1)
            return true;
        else
            return false;
    }

    /// <summary>
    /// hitY grows by deltaTime/5 and wraps at 1, so the texture scrolls one full height every 5
    /// seconds; at 60 fps that is about 0.0033 per frame.
    /// </summary>
    void HitAnim()
    {
        if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Free)
        {

            hitY += Time.deltaTime / 5;

            hitY = Mathf.Repeat(hitY, 1);

            hitSprite.GetComponent<UITexture>().uvRect = new Rect(0, hitY, 1, 1);
        }

    }

    /// <summary>
    /// Opens (_isback false) or closes (_isback true) the side menu: starts the button's sprite
    /// animation, tweens titles and buttons over one second, and spins the Rest child.
    /// </summary>
    public IEnumerator MenuAnim(bool _isback)
    {

        if (!_isback)
        {
            isMenu = true;
            transform.Find("Menu_Button").Find("Background").GetComponent<AnimationSprite>().back = false;
            transform.Find("Menu_Button").Find("Background").GetComponent<AnimationSprite>().time = 0.02f;
            transform.Find("Menu_Button").Find("Background").GetComponent<AnimationSprite>().isPlay = true;
            iTween.MoveTo(transform.Find("Match_Title").gameObject, new Vector3(20, 0.2f, 0f), 1);
            iTween.MoveTo(transform.Find("Free_Title").gameObject, new Vector3(20, 0.2f, 0f), 1);
            // Left-hand layout puts Rotate_Button left of centre x=20 and Free_Button right; the
            // right-hand layout mirrors them.
            if (GameFactory.GetInstance().operationHand == "left")
            {
                iTween.MoveTo(transform.Find("Rotate_Button").gameObject, new Vector3(19.3f, -1.04f, 0f), 1);
                iTween.MoveTo(transform.Find("Free_Button").gameObject, new Vector3(20.7f, -0.8f, 0f), 1);
               
            }
            else
            {
                iTween.MoveTo(transform.Find("Rotate_Button").gameObject, new Vector3(20.7f, -1.04f, 0f), 1);
                iTween.MoveTo(transform.Find("Free_Button").gameObject, new Vector3(19.3f, -0.8f, 0f), 1);
            }
            transform.Find("Menu_Button").Find("Child").gameObject.SetActive(true);
            // Angles 0, 3, …, 69 give 24 steps; each WaitForSeconds(0.001f) resumes no earlier
            // than the next frame, so the spin lasts about 24 frames.
            for (float i = 0; i < 71; i += 3)
            {
                transform.Find("Menu_Button").Find("Child").Find("Rest").localEulerAngles = new Vector3(0, 0, i);
                yield return new WaitForSeconds(0.001f);
            }
            // Set only after the spin, so OnClick treats the menu as closed until opening has
            // finished.
            menuIsOpen = true;
        }
        else
        {
            isMenu = false;
            transform.Find("Menu_Button").Find("Background").GetComponent<AnimationSprite>().back = true;
            transform.Find("Menu_Button").Find("Background").GetComponent<AnimationSprite>().time = 0.02f;
            transform.Find("Menu_Button").Find("Background").GetComponent<AnimationSprite>().isPlay = true;
            iTween.MoveTo(transform.Find("Match_Title").gameObject, new Vector3(20, -0.2f, 0f), 1);
            iTween.MoveTo(transform.Find("Free_Title").gameObject, new Vector3(20, -0.2f, 0f), 1);
            if (GameFactory.GetInstance().operationHand == "left")
            {
                iTween.MoveTo(transform.Find("Rotate_Button").gameObject, new Vector3(19.6f, -1.04f, 0f), 1);
                iTween.MoveTo(transform.Find("Free_Button").gameObject, new Vector3(20.4f, -0.8f, 0f), 1);
            }
            else
            {
                iTween.MoveTo(transform.Find("Rotate_Button").gameObject, new Vector3(20.4f, -1.04f, 0f), 1);
                iTween.MoveTo(transform.Find("Free_Button").gameObject, new Vector3(19.6f, -0.8f, 0f), 1);
            }

            // Runs the same 24 angles in reverse, 69 down to 0, before hiding the child group.
            for (float i = 69; i >= 0; i -= 3)
            {
                transform.Find("Menu_Button").Find("Child").Find("Rest").localEulerAngles = new Vector3(0, 0, i);
                yield return new WaitForSeconds(0.001f);
            }
            transform.Find("Menu_Button").Find("Child").gameObject.SetActive(false);
            menuIsOpen = false;
        }

    }
    void CloseMenu()
    {
        StartCoroutine(MenuAnim(true));
    }
    /// <summary>
    /// Turns the timer needle on the side of whoever is playing: round time 15 of 30 gives
    /// 15*360/30 = 180 degrees. Free mode "0" has no timer.
    /// </summary>
    void CountDown()
    {
        if (GameFactory.GetInstance().gamePlayModel.gameMode.Equals("0"))
        {
            return ;
        }
        if (GameFactory.GetInstance().playerType == PlayerType.Batter)
        {
            float angle = GameFactory.GetInstance().playerModel.roundTime * 360 / GameFactory.GetInstance().gamePlayModel.roundTime;
            transform.Find("Match_Title").Find("MyData").Find("XuanQiu").localEulerAngles = new Vector3(0, 0, angle);

        }
        else if (GameFactory.GetInstance().playerType == PlayerType.Match)
        {
            float angle = GameFactory.GetInstance().playerModelAnother.roundTime * 360 / GameFactory.GetInstance().gamePlayModel.roundTime;
            transform.Find("Match_Title").Find("OtherData").Find("XuanQiu").localEulerAngles = new Vector3(0, 0, angle);

        }
    }

    /// <summary>
    /// Drag-to-strike gesture, only with useCue 2 in AR mode, with the hit strip showing, the cue
    /// active, xuanDingObj hidden and no strike in progress.
    /// </summary>
    void StrikeBall()
    {
        if (!hitSprite.activeSelf)
        {
            return;
        }
        if (!GameFactory.GetInstance().isARMode)
        {
            return;
        }
        if (GameFactory.GetInstance().xuanDingObj.activeSelf)
        {
            return;
        }
        if (!GameFactory.GetInstance().cueObj.activeSelf)
        {
            return;
        }
        if (GameFactory.GetInstance().onClickObj.GetComponent<OnClick>().isStriking)
        {
            return;
        }
        if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Free)
        {
            if (GameFactory.GetInstance().useCue == 2)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // Press must fall in the bottom third and the middle band of the width; on a
                    // 2700×1080 screen that is y < 360 and 1000 < x < 1700, using integer
                    // division.
                    if (Input.mousePosition.y < Screen.height / 3)
                    {
                        if (Input.mousePosition.x > Screen.width*10/27)
                        {
                            if (Input.mousePosition.x < Screen.width*17/27)
                            {
                                isStrike = true;
                                GameFactory.GetInstance().playMode = PlayMode.StrikeBall;
                                downMouse = Input.mousePosition;
                                liDu_Sprite.SetActive(true);
                                liDu_Sprite.transform.Find("LiDu_Sprite").GetComponent<UISprite>().fillAmount = 0;
                            }
                        }
                    }
                }
                if (Input.GetMouseButton(0))
                {
                    if (!isStrike)
                    {
                        return;
                    }
                    // Dragging downward makes delta positive; a 200-pixel drag fills the gauge to
                    // 0.5, and 400 pixels fills it.
                    float delta = downMouse.y - Input.mousePosition.y;
                    liDu_Sprite.transform.Find("LiDu_Sprite").GetComponent<UISprite>().fillAmount = delta / 400;
                    hit_vale = delta / 400;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    if (!isStrike)
                    {
                        return;
                    }
                    // Releasing at or above the press point cancels the shot and returns to
                    // ChooseBall mode.
                    if (Input.mousePosition.y >= downMouse.y)
                    {
                        isStrike = false;
                        GameFactory.GetInstance().isReadHit = false;
                        GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                    }
                    else
                    {
                        GameFactory.GetInstance().isReadHit = true;
                        // Shot force is power times 120, capped at 120. Example: a 200-pixel drag
                        // gives 0.5 and a force of 60; an 800-pixel drag gives 2.0, capped to 120.
                        float force =hit_vale*120;
                        if (force > 120)
                        {
                            force = 120;
                        }
                        GameFactory.GetInstance().onClickObj.GetComponent<OnClick>().strike(force);
                    }
                    // Gauge is hidden after both a cancel and a strike.
                    liDu_Sprite.SetActive(false);
                }
            }
        }
    }
}
