/*
 * Represents one ball on a pool table: it owns the ball's state, creates and positions the ball's
 * shadow, and lets the player drag the cue ball into place. Update runs on the cue ball. It shows
 * or hides a marker that follows the ball and the free-ball buttons, depending on player type and
 * play mode. It reads pointer input as a drag: press picks the ball up, hold moves it, release
 * sets the cue up to shoot. FixedUpdate on the cue ball's instance steps every ball in the shared
 * GameFactory dictionary, in key order. Each step applies friction, side spin, movement, snapping
 * to a grid and the out-of-bounds check. Balls that leave the table are moved to a second
 * dictionary and dropped from the main one after the loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;                                                                                                                                                        
using System.Linq;

public class Ball : MonoBehaviour
{
    /// <summary>
    /// Per-ball state read and written by the stepping loop: velocity (lineDirection), the spin
    /// values, the roll axis and the ball's number.
    /// </summary>
    public BallModel ballModel = new BallModel();

    private float rollTime = 0.1f; //进球后滚至球桌内的时间，0.1秒

    /// <summary>
    /// When false, the stepping loop skips one step of movement for this ball and sets it back to
    /// true, so clearing it pauses the ball for exactly one fixed step.
    /// </summary>
    public bool move = true; //控制球移动间隔

    /// <summary>
    /// When false, the friction and roll step is skipped for one fixed step and the flag is reset
    /// to true; the side-spin curve and the movement step still run.
    /// </summary>
    public bool noFriction = true;

	/// <summary>
	/// Last accepted cue ball position; a drag released while ballPlace is false snaps the ball
	/// back here.
	/// </summary>
	public Vector3 beforeCueBall = new Vector3(-0.65f,Config.ballHigh,0.0f);
	/// <summary>
	/// Roll angle in degrees per fixed step, set by power and rebound from rollAngle.
	/// </summary>
	public float sinAngle;
	public GameObject ballShadow;
	/// <summary>
	/// Multiplier for the per-frame rotation in Update; the field's default of 0 leaves the ball
	/// unrotated.
	/// </summary>
	public int flag;
    /// <summary>
    /// Read on release of a drag: true accepts the new spot, false sends the ball back to
    /// beforeCueBall.
    /// </summary>
    public bool ballPlace = true;
	/// <summary>
	/// Each ball gets its own shadow copy from the Resources prefab. The copy is registered in the
	/// shared shadow list, and FixedUpdate moves it under the ball every step.
	/// </summary>
	void Start ()
	{
		ballShadow = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Ball/Shadow"));
		GameFactory.GetInstance().ballShadowList.Add(ballShadow);
    }

	/// <summary>
	/// Hit results and rays are kept as fields and rebuilt each frame from the current pointer
	/// position.
	/// </summary>
	RaycastHit objhit;
	private Ray _ray;
	RaycastHit objhit3D;
	private Ray _ray3D;
	
    // Update is called every frame
    void Update ()
    {
        // Only the cue ball manages the placement marker (xuanDingObj) and the free-ball buttons;
        // other balls skip straight to the watch check below.
        if (ballModel.ballType == PoolEightBallSort.CueBall)
        {
            if (GameFactory.GetInstance().playerType == PlayerType.Batter)
            {
                // Batter: the marker is shown only while the cue is hidden, a free-ball mode is
                // active, the mode is ChooseBall and the rigidbody is kinematic; any other state
                // hides it.
                if (!GameFactory.GetInstance().cueObj.activeSelf
                    && (GameFactory.GetInstance().change == Change.FreeBall || GameFactory.GetInstance().change == Change.LineFreeBall)
                    && GameFactory.GetInstance().playMode == PlayMode.ChooseBall && GetComponent<Rigidbody>().isKinematic)
                {
                    if (!GameFactory.GetInstance().xuanDingObj.activeSelf)
                    {
                        GameFactory.GetInstance().xuanDingObj.SetActive(true);
                        // The rotation is reset only when the marker is first shown, while its
                        // position follows the ball every frame after that.
                        GameFactory.GetInstance().xuanDingObj.transform.eulerAngles = Vector3.zero;
                    }
                    GameFactory.GetInstance().xuanDingObj.transform.position = gameObject.transform.position;
                }
                else
                {
                    if (GameFactory.GetInstance().xuanDingObj.activeSelf)
                    {
                        GameFactory.GetInstance().xuanDingObj.SetActive(false);
                    }
                }
            }
            // In Match play the marker and both free-ball buttons are hidden whenever the marker
            // is found active.
            if (GameFactory.GetInstance().playerType == PlayerType.Match)
            {
                if (GameFactory.GetInstance().xuanDingObj.activeSelf)
                {
                    GameFactory.GetInstance().xuanDingObj.SetActive(false);
                    OnClick.instance.free_Button.SetActive(false);
                    GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Free_Button").gameObject.SetActive(false);
                }
            }
            // Free play shows the marker in Watch mode as well, not only in ChooseBall, and needs
            // no free-ball rule.
            if (GameFactory.GetInstance().playerType == PlayerType.Free)
            {
                if (!GameFactory.GetInstance().cueObj.activeSelf
                    && (GameFactory.GetInstance().playMode == PlayMode.ChooseBall || GameFactory.GetInstance().playMode == PlayMode.Watch)
                    && GetComponent<Rigidbody>().isKinematic)
                {
                    if (!GameFactory.GetInstance().xuanDingObj.activeSelf)
                    {
                        // The marker is turned 180 degrees about Y unless the table faces
                        // ZhengMian.
                        if (InitGame.instance.tableDir == BallTableDirection.ZhengMian)
                        {
                            GameFactory.GetInstance().xuanDingObj.transform.eulerAngles = Vector3.zero;
                        }
                        else
                        {
                            GameFactory.GetInstance().xuanDingObj.transform.eulerAngles = new Vector3(0.0f,180.0f,0.0f);
                        }
                        GameFactory.GetInstance().xuanDingObj.SetActive(true);
                        // While the marker is up, both free buttons are shown with their
                        // animations stopped; hiding the marker below shows them again with the
                        // animations playing.
                        OnClick.instance.free_Button.SetActive(true);
                        GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Free_Button").gameObject.SetActive(true);
                        OnClick.instance.free_Button.transform.Find("Free_Button_Sprite").GetComponent<AnimationSprite>().isPlay = false;
                        GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Free_Button").Find("Background").GetComponent<AnimationSprite>().isPlay = false;
                    }
                    GameFactory.GetInstance().xuanDingObj.transform.position = gameObject.transform.position;
                }
                else
                {
                    if (GameFactory.GetInstance().xuanDingObj.activeSelf)
                    {
                        GameFactory.GetInstance().xuanDingObj.SetActive(false);
                        OnClick.instance.free_Button.SetActive(true);
                        OnClick.instance.free_Button.transform.Find("Free_Button_Sprite").GetComponent<AnimationSprite>().isPlay = true;
                        GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Free_Button").gameObject.SetActive(true);
                        GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Free_Button").Find("Background").GetComponent<AnimationSprite>().isPlay = true;
                    }
                }
            }
        }
        // In watch state no input is read: the free button and hit sprite are hidden every frame.
        if (GameFactory.GetInstance().gamePlayModel.watchBool)
        {
            OnClick.instance.free_Button.SetActive(false);
            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(false);
            GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Free_Button").gameObject.SetActive(false);
        }
        else
        {
            // Two rays from the same pointer: one through the UI camera to detect UI hits, one
            // through the main camera to find balls in the scene.
            _ray = GameFactory.GetInstance().UICameraobj.GetComponent<Camera>().ScreenPointToRay( Input.mousePosition );     
            _ray3D = Camera.main.ScreenPointToRay( Input.mousePosition );     
            if (GameFactory.GetInstance().playerType == PlayerType.Batter && ballModel.ballType == PoolEightBallSort.CueBall)
            {
                if (GameFactory.GetInstance().playMode == PlayMode.ChooseBall || GameFactory.GetInstance().playMode == PlayMode.Watch)
                {
                    // Rotates by 10 * flag degrees per frame about the (0.5, 0.5, 0.5) axis; with
                    // flag at 0 this does nothing.
                    gameObject.transform.Rotate( new Vector3(0.5f, 0.5f, 0.5f), 10 * flag );
                    if (Physics.Raycast(_ray, out objhit))
                    {
                        // Layer 5 is Unity's built-in UI layer. A pointer over UI cancels any
                        // pickup and ends Update for this frame, so pressing a button never drags
                        // the ball.
                        if (objhit.collider.gameObject.layer == 5)
                        {
                            GameFactory.GetInstance().pickUp = false;
                            return; 
                        }     
                    }
                    // RaycastAll returns every collider on the ray, so the cue ball is found even
                    // behind the marker or other objects.
                    RaycastHit[] hits = Physics.RaycastAll(_ray3D);
                    if (Input.GetMouseButtonDown(0))
                    {
                        for (int i = 0; i < hits.Length; i++)
                        {
                            // && binds tighter than ||, so this reads as (tagged Ball and is the
                            // cue ball) or tagged XuanDingObj: any object tagged XuanDingObj
                            // starts a pickup.
                            if(hits[i].collider.gameObject.tag.Equals("Ball")&& hits[i].collider.gameObject.GetComponent<Ball>().ballModel.ballType == PoolEightBallSort.CueBall || 
                                hits[i].collider.gameObject.tag.Equals("XuanDingObj"))
                            {
                                if (!GameFactory.GetInstance().cueObj.activeSelf)
                                {
                                    GameFactory.GetInstance().pickUp = true;
                                }
                            }
                        } 
				    }
				    // While held, the ball follows the pointer: LineFreeBall limits it to the
				    // startLay area, FreeBall to the wider anyLay area, and any other change value
				    // leaves it still.
				    if (Input.GetMouseButton(0) && GameFactory.GetInstance().pickUp)
				    {
                        if(GameFactory.GetInstance().change == Change.LineFreeBall)
                        {
                            startLay();
                        }
                        else if(GameFactory.GetInstance().change == Change.FreeBall)
                        {
                            anyLay();
                        }
                    }
				    // Release either rejects the drag (ballPlace false, return to the saved spot)
				    // or accepts it. pickUp is cleared in both cases so the next press must hit
				    // the ball again.
				    if (Input.GetMouseButtonUp(0) && GameFactory.GetInstance().pickUp)
				    {
                        if (!ballPlace)
                        {
                            gameObject.transform.position = beforeCueBall;
                            ballPlace = true;
                        }
                        else
                        {
                            // Accepting the drag saves the spot as the new fallback and brings the
                            // cue up on the ball stored under key 0.
                            beforeCueBall = gameObject.transform.position;
                            GameFactory.GetInstance().cueObj.SetActive(true);
                            GameFactory.GetInstance().cueObj.transform.position = GameFactory.GetInstance().ballDic[0].transform.position;
                            // LookAt aims the cue's forward axis at the aim target of that ball's
                            // Line. The following line subtracts 90 degrees of yaw from the
                            // resulting local angles.
                            GameFactory.GetInstance().cueObj.transform.LookAt(GameFactory.GetInstance().ballDic[0].GetComponent<Line>().lookObj.transform);
                            GameFactory.GetInstance().cueObj.transform.rotation = Quaternion.Euler(GameFactory.GetInstance().cueObj.transform.localEulerAngles.x, GameFactory.GetInstance().cueObj.transform.localEulerAngles.y - 90, GameFactory.GetInstance().cueObj.transform.localEulerAngles.z);
                            // Resets the model's offset inside the cue hierarchy and tilts the
                            // QiuGan child -3 degrees about Z.
                            GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model").localPosition = new Vector3(0, 0, 0);
                            GameFactory.GetInstance().cueObj.transform.Find("QiuGan").localRotation = Quaternion.Euler(0, 0, -3);
                            // The aim direction runs from that ball's position to the cue's "Cue"
                            // child, the same vector power uses for a Power.Cue hit.
                            GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction = GameFactory.GetInstance().cueObj.transform.Find("Cue").position - GameFactory.GetInstance().ballDic[0].transform.position;
						    // Only Batter play calls moveCueBall after placing; the Free branch
						    // below restores the free button instead.
						    GameFactory.GetInstance().moveCueBall();
                        }
                        GameFactory.GetInstance().pickUp = false;
                    }
                }
            }
            if (GameFactory.GetInstance().playerType == PlayerType.Free)
            {
                if (GameFactory.GetInstance().playMode == PlayMode.ChooseBall || GameFactory.GetInstance().playMode == PlayMode.Watch)
                {
                    if (ballModel.ballType == PoolEightBallSort.CueBall)
                    {
                        // Same UI guard as in Batter play: a pointer over layer 5 cancels pickup
                        // and ends this frame's Update.
                        if (Physics.Raycast(_ray, out objhit))
                        {
                            if (objhit.collider.gameObject.layer == 5)
                            {
                                GameFactory.GetInstance().pickUp = false;
                                return;
                            }
                        }
                        RaycastHit[] hits = Physics.RaycastAll(_ray3D);
                        // In Free play the press, hold and release are all ignored while the cue
                        // is visible; Batter play checks the cue only when the press starts.
                        if (!GameFactory.GetInstance().cueObj.activeSelf)
                        {
                            if (Input.GetMouseButtonDown(0))
                            {
                                for (int i = 0; i < hits.Length; i++)
                                {
                                    if (hits[i].collider.gameObject.tag.Equals("Ball") && hits[i].collider.gameObject.GetComponent<Ball>().ballModel.ballType == PoolEightBallSort.CueBall ||
                                        hits[i].collider.gameObject.tag.Equals("XuanDingObj"))
                                    {
                                        GameFactory.GetInstance().pickUp = true;
                                    }
                                }
                            }
                            if (Input.GetMouseButton(0) && GameFactory.GetInstance().pickUp)
                            {
                                // Free play always uses the wider anyLay area, with no check of
                                // the change value.
                                anyLay();
                            }
                            // Release here follows the Batter path except that no moveCueBall call
                            // is made and the free buttons are shown with their animations
                            // playing.
                            if (Input.GetMouseButtonUp(0) && GameFactory.GetInstance().pickUp)
                            {
                                if (!ballPlace)
                                {
                                    gameObject.transform.position = beforeCueBall;
                                    ballPlace = true;
                                }
                                else
                                {
                                    beforeCueBall = gameObject.transform.position;
                                    GameFactory.GetInstance().cueObj.SetActive(true);
                                    GameFactory.GetInstance().cueObj.transform.position = GameFactory.GetInstance().ballDic[0].transform.position;
                                    GameFactory.GetInstance().cueObj.transform.LookAt(GameFactory.GetInstance().ballDic[0].GetComponent<Line>().lookObj.transform);
                                    GameFactory.GetInstance().cueObj.transform.rotation = Quaternion.Euler(GameFactory.GetInstance().cueObj.transform.localEulerAngles.x, GameFactory.GetInstance().cueObj.transform.localEulerAngles.y - 90, GameFactory.GetInstance().cueObj.transform.localEulerAngles.z);
                                    GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model").localPosition = new Vector3(0, 0, 0);
                                    GameFactory.GetInstance().cueObj.transform.Find("QiuGan").localRotation = Quaternion.Euler(0, 0, -3);
                                    GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction = GameFactory.GetInstance().cueObj.transform.Find("Cue").position - GameFactory.GetInstance().ballDic[0].transform.position;
                                    OnClick.instance.free_Button.SetActive(true);
                                    OnClick.instance.free_Button.transform.Find("Free_Button_Sprite").GetComponent<AnimationSprite>().isPlay = true;
                                    GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Free_Button").gameObject.SetActive(true);
                                    GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").Find("Free_Button").Find("Background").GetComponent<AnimationSprite>().isPlay = true;
                                }
                                GameFactory.GetInstance().pickUp = false;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// The countdown below runs on every ball. The simulation block runs only on the instance whose
    /// ball type is CueBall and moves every ball in ballDic. The shadow update at the end runs on
    /// every ball.
    /// </summary>
    void FixedUpdate()
    {
        // Counts waitLineTime down by one fixed step and clamps it to 0 on the next step after it
        // reaches or passes zero. Example: 0.05 with a 0.02 step goes 0.03, 0.01, -0.01, then 0.
        if (ballModel.waitLineTime > 0)
        {
            ballModel.waitLineTime -= Time.fixedDeltaTime;
        }
        else
        {
            ballModel.waitLineTime = 0;
        }

        if (ballModel.ballType == PoolEightBallSort.CueBall)
        {
            // While the placement marker is up, the cue ball's velocity is cleared every step, so
            // it cannot roll while being placed.
            if (GameFactory.GetInstance().xuanDingObj.activeSelf)
            {
                ballModel.lineDirection = Vector3.zero;
            }
            // In LineFreeBall, cueBallExceed is set when the cue ball moves faster than one step
            // of rolling friction while its x is past -0.6. The flag is never cleared here.
            if(GameFactory.GetInstance().change == Change.LineFreeBall && Formula.lineSpeed(ballModel.lineDirection) > Config.rollFriction * Config.fixTime)
            {
                if(this.gameObject.transform.position.x > -0.6f)
                {
                    GameFactory.GetInstance().gamePlayModel.cueBallExceed = true;
                }
            }
            // Rebuilds ballDic from its entries sorted by key. A freshly built Dictionary with no
            // removals enumerates in insertion order, so the loop below visits balls in ascending
            // key order.
            GameFactory.GetInstance().ballDic = GameFactory.GetInstance().ballDic.OrderBy(o => o.Key).ToDictionary(p => p.Key,o => o.Value);
            foreach (GameObject iBall in GameFactory.GetInstance().ballDic.Values)
            {
                // A ball above Config.ballHigh is pulled back down to it; lower balls are left
                // alone.
                if (iBall.transform.position.y > Config.ballHigh)
                {
                    {
                        iBall.transform.position = new Vector3(iBall.transform.position.x, Config.ballHigh, iBall.transform.position.z);
                    }
                }
                BallModel tempIBallModel = iBall.GetComponent<Ball>().ballModel;
                // The table area is x in [-1.45, 1.45] and z in [-0.75, 0.75]; a ball outside it
                // is treated as fallen.
                if (iBall.transform.position.x > 1.45f || iBall.transform.position.x < -1.45f || iBall.transform.position.z > 0.75f || iBall.transform.position.z < -0.75f)//代表掉落
                {
                    // Ball number 0 is never removed by this check. Any other fallen ball is
                    // recorded in ballDicRemove instead of ballDic, because removing from ballDic
                    // inside this foreach would throw. Dictionary.Add throws if that number is
                    // already in ballDicRemove.
                    if (tempIBallModel.ballNum != 0)
                    {
                        GameFactory.GetInstance().ballDicRemove.Add(tempIBallModel.ballNum, iBall);
                        // The fallen ball is moved to (-1.20, 0.60, 0.65), a spot inside the
                        // bounds above, with its velocity and spins cleared. Its rigidbody becomes
                        // non-kinematic and its collider solid. potBall runs only in Batter and
                        // Match play.
                        iBall.transform.position = new Vector3(-1.20f, 0.60f, 0.65f);
                        iBall.transform.GetComponent<Rigidbody>().isKinematic = false;
                        iBall.transform.GetComponent<SphereCollider>().isTrigger = false;
                        tempIBallModel.lineDirection = new Vector3(0, 0, 0);
                        tempIBallModel.angularVertical = 0;
                        tempIBallModel.angularHorizontal = 0;
                        if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Match)
                        {
                            iBall.GetComponent<BallTrigger>().potBall(iBall);
                        }
                    }
                }
                // The threshold is the speed lost to rolling friction in one step. A ball at or
                // under it moves on only if angularVertical is nonzero, and then it is stopped
                // outright.
                float lineSpeed = Formula.lineSpeed(tempIBallModel.lineDirection);
                if (lineSpeed > Config.rollFriction * Config.fixTime || tempIBallModel.angularVertical != 0)
                {
                    // Example: if rollFriction * fixTime is 0.02, a ball at speed 0.015 with
                    // angularVertical set has its velocity and vertical spin zeroed instead of
                    // being stepped.
                    if (lineSpeed <= Config.rollFriction * Config.fixTime)
                    {
                        tempIBallModel.lineDirection = Vector3.zero;
                        tempIBallModel.angularVertical = 0f;
                    }
                    else
                    {
                        // At a local height of 0.7 or less the velocity is cleared, but the ball
                        // still passes through the spin and movement steps below with zero
                        // velocity.
                        if (iBall.transform.localPosition.y <= 0.7)
                        {
                            tempIBallModel.lineDirection = Vector3.zero;
                        }
                        if (iBall.GetComponent<Ball>().move)
                        {
                            // Side spin decays toward zero by slideTableFriction * 2 * fixTime per
                            // step, keeping its sign, and is clamped to 0 rather than flipping.
                            // Example: with a 0.4 decrement, 5 becomes 4.6, and -0.3 becomes 0.
                            if (Mathf.Abs(tempIBallModel.angularHorizontal) > 0)
                            {
                                if (Mathf.Abs(tempIBallModel.angularHorizontal) - Config.slideTableFriction * 2 * Config.fixTime <= 0)
                                {
                                    tempIBallModel.angularHorizontal = 0;
                                }
                                else
                                {
                                    tempIBallModel.angularHorizontal = tempIBallModel.angularHorizontal / Mathf.Abs(tempIBallModel.angularHorizontal) * (Mathf.Abs(tempIBallModel.angularHorizontal) - Config.slideTableFriction * 2 * Config.fixTime);
                                }
                            }
                            if (iBall.GetComponent<Ball>().noFriction)
                            {
                                if (tempIBallModel.lineDirection != Vector3.zero)
                                {
                                    // With no vertical spin, plain rolling friction applies. v is
                                    // shortened along its own direction by (rollFriction * fixTime
                                    // + airFriction * s^2), where s is the speed. Example: s = 1,
                                    // a rolling term of 0.02 and an air term of 0.01 give a new
                                    // speed of 0.97 in the same direction.
                                    if (tempIBallModel.angularVertical == 0)
                                    {
                                        float x = tempIBallModel.lineDirection.x - (Config.rollFriction * Config.fixTime + Config.airFriction * lineSpeed * lineSpeed) * tempIBallModel.lineDirection.x / lineSpeed;
                                        float z = tempIBallModel.lineDirection.z - (Config.rollFriction * Config.fixTime + Config.airFriction * lineSpeed * lineSpeed) * tempIBallModel.lineDirection.z / lineSpeed;
                                        tempIBallModel.lineDirection = new Vector3(x, 0, z);
                                        lineSpeed = Formula.lineSpeed(tempIBallModel.lineDirection);
                                        // Degrees the ball turns in one step when rolling without
                                        // slip: speed / radius converted to degrees, times
                                        // fixTime. Example: speed 1, radius 0.025 and fixTime 0.02
                                        // give about 45.8 degrees.
                                        tempIBallModel.angularVerticalTotal = lineSpeed / (Config.ballDiameter / 2) * 180f / 3.1415926f * Config.fixTime;
                                        Formula.angularRotaton(tempIBallModel, tempIBallModel.lineDirection, tempIBallModel.angularHorizontal, tempIBallModel.angularVerticalTotal);
                                        iBall.transform.Rotate(tempIBallModel.angularRotate, tempIBallModel.angularVerticalTotal);
                                    }
                                    else
                                    {
                                        // Exact float match of the stored turn against the no-slip
                                        // value for the current speed picks the rolling path. Any
                                        // mismatch means the spin differs from pure rolling, and
                                        // Formula.dragAngularSpeed handles it with the ball turned
                                        // by angularSpeed instead.
                                        if (tempIBallModel.angularVerticalTotal.Equals(lineSpeed / (Config.ballDiameter / 2) * 180f / 3.1415926f * Config.fixTime))
                                        {
                                            float x = tempIBallModel.lineDirection.x - (Config.rollFriction * Config.fixTime + Config.airFriction * lineSpeed * lineSpeed) * tempIBallModel.lineDirection.x / lineSpeed;
                                            float z = tempIBallModel.lineDirection.z - (Config.rollFriction * Config.fixTime + Config.airFriction * lineSpeed * lineSpeed) * tempIBallModel.lineDirection.z / lineSpeed;
                                            tempIBallModel.lineDirection = new Vector3(x, 0, z);
                                            lineSpeed = Formula.lineSpeed(tempIBallModel.lineDirection);
                                            tempIBallModel.angularVerticalTotal = lineSpeed / (Config.ballDiameter / 2) * 180f / 3.1415926f * Config.fixTime;
                                            Formula.angularRotaton(tempIBallModel, tempIBallModel.lineDirection, tempIBallModel.angularHorizontal, tempIBallModel.angularVerticalTotal);
                                            iBall.transform.Rotate(tempIBallModel.angularRotate, tempIBallModel.angularVerticalTotal);
                                        }
                                        else
                                        {
                                            Formula.dragAngularSpeed(iBall.GetComponent<Ball>().ballModel);
                                            Formula.angularRotaton(tempIBallModel, tempIBallModel.lineDirection, tempIBallModel.angularHorizontal, tempIBallModel.angularVerticalTotal);
                                            iBall.transform.Rotate(tempIBallModel.angularRotate, tempIBallModel.angularSpeed);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                iBall.GetComponent<Ball>().noFriction = true;
                            }
                            // Side spin curves the path. Only the sign of angularHorizontal is
                            // used. The unit direction is shifted by +k in x and -k in z, with k =
                            // 0.002 * pi/180 / fixTime * radius, then scaled back by the old
                            // speed. The result is slightly faster than before.
                            if (Mathf.Abs(tempIBallModel.angularHorizontal) > 0)
                            {
                                // On the rolling path the no-slip turn is recomputed from the new
                                // speed, which keeps the exact-match test above true on the next
                                // step; off that path the turn is left as it was.
                                if (tempIBallModel.angularVerticalTotal.Equals(lineSpeed / (Config.ballDiameter / 2) * 180f / 3.1415926f * Config.fixTime))
                                {
                                    if (lineSpeed > 0)
                                    {
                                        tempIBallModel.lineDirection = new Vector3((tempIBallModel.lineDirection.x / lineSpeed + 0.002f * tempIBallModel.angularHorizontal / Mathf.Abs(tempIBallModel.angularHorizontal) * 3.1415926f / 180 / Config.fixTime * Config.ballDiameter / 2) * lineSpeed, 0, (tempIBallModel.lineDirection.z / lineSpeed - 0.002f * tempIBallModel.angularHorizontal / Mathf.Abs(tempIBallModel.angularHorizontal) * 3.1415926f / 180 / Config.fixTime * Config.ballDiameter / 2) * lineSpeed);
                                        lineSpeed = Formula.lineSpeed(tempIBallModel.lineDirection);
                                        tempIBallModel.angularVerticalTotal = lineSpeed / (Config.ballDiameter / 2) * 180f / 3.1415926f * Config.fixTime;
                                    }
                                }
                                else
                                {
                                    if (lineSpeed > 0)
                                    {
                                        tempIBallModel.lineDirection = new Vector3((tempIBallModel.lineDirection.x / lineSpeed + 0.002f * tempIBallModel.angularHorizontal / Mathf.Abs(tempIBallModel.angularHorizontal) * 3.1415926f / 180 / Config.fixTime * Config.ballDiameter / 2) * lineSpeed, 0, (tempIBallModel.lineDirection.z / lineSpeed - 0.002f * tempIBallModel.angularHorizontal / Mathf.Abs(tempIBallModel.angularHorizontal) * 3.1415926f / 180 / Config.fixTime * Config.ballDiameter / 2) * lineSpeed);
                                        lineSpeed = Formula.lineSpeed(tempIBallModel.lineDirection);
                                    }
                                }
                            }
                            // Moves the ball by velocity * fixTime in local X and Z, leaving Y,
                            // and logs the raw result to GameBug.txt under the persistent data
                            // path.
                            iBall.transform.localPosition = new Vector3(iBall.transform.localPosition.x + tempIBallModel.lineDirection.x * Config.fixTime, iBall.transform.localPosition.y, iBall.transform.localPosition.z + tempIBallModel.lineDirection.z * Config.fixTime);
                            InitGame.instance.SaveFileTongBu(Application.persistentDataPath, "GameBug.txt", "ball=" + iBall.name + "localPositionX=" + iBall.transform.localPosition.x + "Z=" + iBall.transform.localPosition.z + "iBallModel.lineDirectionX=" + tempIBallModel.lineDirection.x + "Z=" + tempIBallModel.lineDirection.z);
                            // Snaps position to a grid: add addCorrectFloat, scale by vecScale,
                            // truncate to int, divide by vecScaleFloat. Example: if both scales
                            // are 10000 and the correction 0, x = 0.123456 becomes 0.1234. The int
                            // cast truncates toward zero, so -0.123456 becomes -0.1234.
                            iBall.transform.localPosition = new Vector3((int)((iBall.transform.localPosition.x + Config.addCorrectFloat) * Config.vecScale) / Config.vecScaleFloat, iBall.transform.localPosition.y, (int)((iBall.transform.localPosition.z + Config.addCorrectFloat) * Config.vecScale) / Config.vecScaleFloat);
                            // Velocity components pass through Formula.retainDecimal after the
                            // position snap, and the rounded values are what the next step starts
                            // from.
                            tempIBallModel.lineDirection = new Vector3(Formula.retainDecimal(tempIBallModel.lineDirection.x), 0, Formula.retainDecimal(tempIBallModel.lineDirection.z));
                            // A second log line, marked with "===", records the snapped values,
                            // and only for balls not in the gamePlayModel potBall list.
                            if (!GameFactory.GetInstance().gamePlayModel.potBall.Contains(iBall))
                            {
                                InitGame.instance.SaveFileTongBu(Application.persistentDataPath, "GameBug.txt", "ball===" + iBall.name + "localPositionX=" + iBall.transform.localPosition.x + "Z=" + iBall.transform.localPosition.z + "iBallModel.lineDirectionX=" + tempIBallModel.lineDirection.x + "Z=" + tempIBallModel.lineDirection.z);
                            }
                        }
                        else
                        {
                            // A ball whose move flag was cleared skips this step entirely, and the
                            // flag is reset so it moves again next step.
                            iBall.GetComponent<Ball>().move = true;
                        }
                    }
                }
                else
                {
                    // Below the friction threshold with no vertical spin the velocity is simply
                    // cleared; spin values are left as they are.
                    tempIBallModel.lineDirection = Vector3.zero;
                }
            }
            // Deferred removal: balls recorded during the loop are dropped from ballDic here. The
            // removal entries stay in ballDicRemove, and any still carrying speed are moved in
            // world space by velocity * fixTime.
            foreach (GameObject iBall in GameFactory.GetInstance().ballDicRemove.Values)
            {
                if (iBall.GetComponent<Ball>().ballModel.ballNum != 0)
                {
                    BallModel tempIBallModel = iBall.GetComponent<Ball>().ballModel;
                    GameFactory.GetInstance().ballDic.Remove(tempIBallModel.ballNum);
                    if (Formula.lineSpeed(tempIBallModel.lineDirection) > 0)
                    {
                        iBall.transform.Translate(tempIBallModel.lineDirection * Config.fixTime, Space.World);
                    }
                }
            }
        }
        // The shadow is kept under the ball at its lowest point (centre minus radius) plus 0.0001.
        ballShadow.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - Config.ballDiameter / 2 + 0.0001f, gameObject.transform.position.z);
    }

    /// <summary>
    /// Sets the roll axis from a hit direction. Power.Cue uses the vector from the ball to the
    /// "Cue" child of obj, and Power.Ball uses the ball's current velocity. Any other power leaves
    /// the direction zero.
    /// </summary>
    public void power(Power power, GameObject obj)
    {
        Vector3 lineDirection = Vector3.zero;
        if (power == Power.Cue)
        {
            lineDirection = obj.transform.Find("Cue").position - this.gameObject.transform.position;
        }
        else if (power == Power.Ball)
        {
            lineDirection = ballModel.lineDirection;
        }
        // The axis is the direction turned 90 degrees in the XZ plane, (z, 0, -x), then
        // normalised. Example: (1, 0, 0) gives (0, 0, -1). A zero direction makes both parts 0/0,
        // which is NaN.
        float x = lineDirection.z;
        float z = -lineDirection.x;
        ballModel.angularRotate = new Vector3(x / Mathf.Sqrt(z * z + x * x), 0, z / Mathf.Sqrt(z * z + x * x));
        // sinAngle is taken from the current velocity, not from the hit direction used for the
        // axis.
        sinAngle = rollAngle();
    }
    /// <summary>
    /// Recomputes the roll axis and sinAngle from the current velocity, the same way power does for
    /// Power.Ball, but only for Power.TableEdge; other values change nothing.
    /// </summary>
    public void rebound( Power power )
    {
        if (power == Power.TableEdge)
        {
            float x = ballModel.lineDirection.z;
            float z = -ballModel.lineDirection.x;
            ballModel.angularRotate = new Vector3(x / Mathf.Sqrt(z * z + x * x), 0, z / Mathf.Sqrt(z * z + x * x));
            sinAngle = rollAngle();
        }
    }
    /// <summary>
    /// Distance covered in one fixed step (speed * fixTime) divided by the radius gives the roll in
    /// radians, returned in degrees. Example: speed 1, fixTime 0.02 and radius 0.025 give 0.8
    /// radians, about 45.8 degrees.
    /// </summary>
    public float rollAngle()
    {
        float dis = Mathf.Sqrt(ballModel.lineDirection.x * Config.fixTime * ballModel.lineDirection.x * Config.fixTime + ballModel.lineDirection.z * Config.fixTime * ballModel.lineDirection.z * Config.fixTime);
        dis = dis / Config.ballDiameter * 2 * 180 / 3.1415926f;
        return dis;
    }

    /// <summary>
    /// Moves the cue ball to the pointer, limited to the startLay rectangle. Up/Down bound x and
    /// Left/Right bound z. Height always stays at the ball's current y.
    /// </summary>
    public void startLay()
    {
        if (GameFactory.GetInstance().isARMode)//AR模式的时候
        {
            Vector3 ballOnScreen = Camera.main.WorldToScreenPoint(transform.position);
            // In AR mode the screen centre is used instead of the pointer. Keeping the ball's own
            // screen depth puts the target at the same distance from the camera as the ball.
            Vector3 targetOnScreen = new Vector3(Screen.width / 2, Screen.height / 2, ballOnScreen.z);
            Vector3 targetInWorld = Camera.main.ScreenToWorldPoint(targetOnScreen);
            Vector3 localvec3 = Vector3.zero;
            localvec3 = new Vector3(targetInWorld.x, targetInWorld.y, targetInWorld.z);

            if (localvec3.z > Config.startLayCueBallLeft)
            {
                localvec3.z = Config.startLayCueBallLeft;
            }
            if (localvec3.z < Config.startLayCueBallRight)
            {
                localvec3.z = Config.startLayCueBallRight;
            }
            if (localvec3.x > Config.startLayCueBallUp)
            {
                localvec3.x = Config.startLayCueBallUp;
            }
            if (localvec3.x < Config.startLayCueBallDown)
            {
                localvec3.x = Config.startLayCueBallDown;
            }
            localvec3 = new Vector3(localvec3.x, transform.position.y, localvec3.z);
            transform.position = localvec3;
        }
        else
        {
            Vector3 ballOnScreen = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 targetOnScreen = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ballOnScreen.z);
            Vector3 targetInWorld = Camera.main.ScreenToWorldPoint(targetOnScreen);
            Vector3 localvec3 = Vector3.zero;
            // The 0.15 x offset moves with the table direction. The y offset has no effect because
            // y is replaced by the ball's height before the move.
            if (InitGame.instance.tableDir == BallTableDirection.ZhengMian)
            {
                localvec3 = new Vector3(targetInWorld.x + 0.15f, targetInWorld.y + 0.1f, targetInWorld.z);
            }
            else
            {
                localvec3 = new Vector3(targetInWorld.x - 0.15f, targetInWorld.y - 0.1f,targetInWorld.z);
            }
            // Each axis is clamped on its own, so a pointer past a corner puts the ball in that
            // corner. Left is the upper z limit and Right the lower.
            if(localvec3.z > Config.startLayCueBallLeft)
            {
                localvec3.z = Config.startLayCueBallLeft;
            }
            if (localvec3.z < Config.startLayCueBallRight)
            {
                localvec3.z = Config.startLayCueBallRight;
            }
            if (localvec3.x > Config.startLayCueBallUp)
            {
                localvec3.x = Config.startLayCueBallUp;
            }
            if (localvec3.x < Config.startLayCueBallDown)
            {
                localvec3.x = Config.startLayCueBallDown;
            }
            localvec3 = new Vector3(localvec3.x, transform.position.y, localvec3.z);
            transform.position = localvec3;
        }
    }

    /// <summary>
    /// Same placement as startLay but limited to the anyLay rectangle; Update calls it for FreeBall
    /// in Batter play and for every drag in Free play.
    /// </summary>
    public void anyLay()
    {
        if (GameFactory.GetInstance().isARMode)//AR模式的时候
        {
            // AR mode again uses the screen centre at the ball's depth rather than the pointer.
            Vector3 ballOnScreen = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 targetOnScreen = new Vector3(Screen.width / 2, Screen.height / 2, ballOnScreen.z);
            Vector3 targetInWorld = Camera.main.ScreenToWorldPoint(targetOnScreen);
            Vector3 localvec3 = Vector3.zero;
            localvec3 = new Vector3(targetInWorld.x, targetInWorld.y, targetInWorld.z);

            if (localvec3.z > Config.anyLayCueBallLeft)
            {
                localvec3.z = Config.anyLayCueBallLeft;
            }
            if (localvec3.z < Config.anyLayCueBallRight)
            {
                localvec3.z = Config.anyLayCueBallRight;
            }
            if (localvec3.x > Config.anyLayCueBallUp)
            {
                localvec3.x = Config.anyLayCueBallUp;
            }
            if (localvec3.x < Config.anyLayCueBallDown)
            {
                localvec3.x = Config.anyLayCueBallDown;
            }
            localvec3 = new Vector3(localvec3.x, transform.position.y, localvec3.z);
            if (localvec3.x > Config.anyLayCueBallUp)
            {
                localvec3.x = Config.anyLayCueBallUp;
            }
            transform.position = localvec3;
        }
        else
        {
            Vector3 ballOnScreen = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 targetOnScreen = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ballOnScreen.z);
            Vector3 targetInWorld = Camera.main.ScreenToWorldPoint(targetOnScreen);
            Vector3 localvec3 = Vector3.zero;
            // The same table-direction offsets as in startLay; the y offset is dropped when height
            // is restored below.
            if (InitGame.instance.tableDir == BallTableDirection.ZhengMian)
            {
                localvec3 = new Vector3(targetInWorld.x + 0.15f, targetInWorld.y + 0.1f, targetInWorld.z);
            }
            else
            {
                localvec3 = new Vector3(targetInWorld.x - 0.15f, targetInWorld.y - 0.1f, targetInWorld.z);
            }
            // Clamped to the anyLay rectangle: Left and Right bound z, Up and Down bound x.
            if (localvec3.z > Config.anyLayCueBallLeft)
            {
                localvec3.z = Config.anyLayCueBallLeft;
            }
            if (localvec3.z < Config.anyLayCueBallRight)
            {
                localvec3.z = Config.anyLayCueBallRight;
            }
            if (localvec3.x > Config.anyLayCueBallUp)
            {
                localvec3.x = Config.anyLayCueBallUp;
            }
            if (localvec3.x < Config.anyLayCueBallDown)
            {
                localvec3.x = Config.anyLayCueBallDown;
            }
            localvec3 = new Vector3(localvec3.x, transform.position.y, localvec3.z);
            if (localvec3.x > Config.anyLayCueBallUp)
            {
                localvec3.x = Config.anyLayCueBallUp;
            }
            transform.position = localvec3;
        }
    }

    /// <summary>
    /// Uses the same table rectangle as FixedUpdate. Ball 0 is put back on the table, and any other
    /// ball leaves ballDic at once, since no loop over ballDic is running here.
    /// </summary>
    private void IsBallOutScene()
    {
        if (transform.position.x > 1.45f || transform.position.x < -1.45f || transform.position.z > 0.75f || transform.position.z < -0.75f)
        {
            if (ballModel.ballNum == 0)
            {
                // Ball 0 goes back to (-1.2, ballHigh, 0), the cue is moved onto it and its spins
                // are cleared; its velocity is not touched.
                transform.position = new Vector3(-1.2f, Config.ballHigh, 0);
                GameFactory.GetInstance().cueObj.transform.position = transform.position;
                gameObject.GetComponent<Ball>().ballModel.angularVertical = 0;
                gameObject.GetComponent<Ball>().ballModel.angularHorizontal = 0;
            }
            else 
            {
                // Other balls are moved to (-1.2, 0.6, 0.65) with non-kinematic rigidbodies and
                // solid colliders, as in FixedUpdate. Here their velocity is left as it is, so the
                // deferred loop still moves any that had speed.
                GameFactory.GetInstance().ballDicRemove.Add(ballModel.ballNum, gameObject);
                GameFactory.GetInstance().ballDic.Remove(ballModel.ballNum);
                transform.position = new Vector3(-1.2f, 0.6f, 0.65f);
                gameObject.transform.GetComponent<Rigidbody>().isKinematic = false;
                gameObject.transform.GetComponent<SphereCollider>().isTrigger = false;
                gameObject.GetComponent<Ball>().ballModel.angularVertical = 0;
                gameObject.GetComponent<Ball>().ballModel.angularHorizontal = 0;
            }
        }
    }
    /// <summary>
    /// Stops the ball by clearing its velocity and both spin values; angularVerticalTotal and the
    /// roll axis keep their last values.
    /// </summary>
    public void speedZero()
    {
        ballModel.lineDirection = Vector3.zero;
        ballModel.angularVertical = 0;
        ballModel.angularHorizontal = 0;
    }
}
