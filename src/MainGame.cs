/*
 * Sets up the client session and judges each finished shot of an eight-ball game against the suit
 * stored in playerModelAnother. It decides whether the turn is kept, passed, given as a free ball
 * or ends the round. MainGame.Start runs getUserCode once to configure the app and fill a fresh
 * PlayerModel from an '@'-separated string. PotAnother.EndStrike reads the shot's results from the
 * shared GameFactory.gamePlayModel (first ball hit, cushion contacts, potted balls) and writes its
 * verdict to GameFactory.change and related flags. It then calls reInit to empty that per-shot
 * data. sortNum, myBall and the halo methods use the shared ballDic and myBallList to find
 * remaining target balls and highlight one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unity calls Start once before the component's first frame, and Start drives all the setup in
/// this class.
/// </summary>
public class MainGame : MonoBehaviour
{

	/// <summary>
	/// 初始化
	/// </summary>
	void Start ()
	{
		//获取用户信息
		this.getUserCode ("@@@");
		//关闭socket连接
		SmartFox.disconnect ();
		// Cleared only after getUserCode has stored the new PlayerModel and the disconnect call
		// has returned.
		GameFactory.GetInstance ().initPlayerModel = false;
	}

    private void Awake()
    {

    }

    //---------------------
    //获取客户上下文数据
    //---------------------
    public void getUserCode(string message)
    {
        //初始化应用程序
        if (GameStatus.getInitGame() == 0)
        {
            // GameStatus.initGame runs only while getInitGame() reports 0, so calling getUserCode
            // again doesn't repeat app initialisation; the input, frame rate and sleep settings
            // below are applied on every call.
            GameStatus.initGame();
        }

        //不允许同时点击屏幕两处
        Input.multiTouchEnabled = false;
        //屏幕最大帧率
        Application.targetFrameRate = 40;
        //休眠超时（无操作）设置 禁止休眠
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //获取实体类
        GameFactory.GetInstance().playerModel = new PlayerModel();

        //将信息按@分割
        string[] tempMessage = message.Split('@');

        // The message is read as name@token or name@token@extra; for example "ann@t1@sp" splits
        // into three parts giving gameUserName "ann", token "t1" and loginSp "sp". A message with
        // no '@' yields one part, so reading index 1 throws.
        GameFactory.GetInstance().playerModel.gameUserName = tempMessage[0];

        GameFactory.GetInstance().playerModel.token = tempMessage[1];

        // loginSp is set only when there are exactly three parts and the third is not empty; with
        // "ann@t1", or with four or more parts, it keeps whatever the new PlayerModel holds.
        if (tempMessage.Length == 3 && !tempMessage[2].Equals(String.Empty))
        {
            GameFactory.GetInstance().playerModel.loginSp = tempMessage[2];
        }

    }
}
/// <summary>
/// Rule engine for the end of a shot; besides one cached reference it keeps no state, and every
/// result is written to the GameFactory singleton, which is why the helpers can be static.
/// </summary>
public class PotAnother
{

	/// <summary>
	/// Set at the top of EndStrike and read there for potBall, collisionBall and edgeBallNum; other
	/// lines reach the same object through GameFactory as long as it isn't replaced during the
	/// call.
	/// </summary>
	private GamePlayModel gamePlayModel;

	/// <summary>
	/// 击球后判断规则
	/// </summary>
	public void EndStrike(){
		
		//测试用log
		if (GameFactory.GetInstance ().gamePlayModel.collisionBall != null) {
			// Writes the name of the first ball hit to GameBug.txt under persistentDataPath before
			// any rule runs; skipped when nothing was hit.
			InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "ball=" + GameFactory.GetInstance ().gamePlayModel.collisionBall.name);
		}

		// EndStrike branches first on serveCueBall, then on the first ball hit, then on what was
		// potted. It starts from Change.Common with isChangeHitRight true, so any path that never
		// clears that flag ends with the turn kept and Change.GoOn.
		this.gamePlayModel = GameFactory.GetInstance ().gamePlayModel;

		//--------默认情况--------//
		//默认设置为交换击球权判断
		GameFactory.GetInstance().change = Change.Common;
		//默认为交换击球权
		bool isChangeHitRight = true;
		//是否打进黑八
		bool intoBlackEight = false;
		//是否打进母球(黑八或正常球)
		bool intoCueBall = false;
		//是否满足基本规则(只与颜色定义规则和开台规则有关)
		bool lineNormalBool=true;

		//击球后是否打进黑八
		bool putBlackEightBool=false;
		//进球中是否有选中花色
		bool isSort = false;
		//是否已经结束本局
		bool OverBlack = false;

		//判断规则使用的进洞红中白球花色
		PoolEightBallSort Sort = PoolEightBallSort.Null;
		//--------默认情况--------//

		//击球后的规则判断
		if (!GameFactory.GetInstance ().gamePlayModel.serveCueBall) {
			//非开球（分规则）
			//母球为非开球球(有进洞和没进洞)，线后白球(自由球规则)，
			if (gamePlayModel.potBall.Count > 0) { 
				//进洞了
				//本轮开始是否进过母球（开球除外）
				bool startCueBallIn = false;
				// The loop goes on past the black eight, so a cue ball listed after it in potBall is
				// seen too.
				for (int i = 0; i < gamePlayModel.potBall.Count; i++) {
					// The scan follows potBall order: startCueBallIn turns true when the cue ball
					// is reached, so a solid or stripe only sets Change.GoOn if it comes before
					// the cue ball; for example [solid, cue, stripe] sets GoOn from the solid, and
					// the cue ball then forces LineFreeBall below.
					if (gamePlayModel.potBall[i].GetComponent<Ball> ().ballModel.ballType == PoolEightBallSort.BlackEight) {
						//打进黑八
						intoBlackEight = true;
					} else if (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballType == PoolEightBallSort.CueBall) {
						//进母球
						startCueBallIn = true;
					} else if (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballType == PoolEightBallSort.SolidBall) {
						//正常球进球（未进母球）
						if (!startCueBallIn) {
							//进球未进母球 + 没有碰库  判断黑八位置
							//交换击球权
							isChangeHitRight = true;
							//接球权规则 继续击球
							GameFactory.GetInstance ().change = Change.GoOn;
						}
					} else if (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballType == PoolEightBallSort.StripeBall) {
						//正常球进球（未进母球）
						if (!startCueBallIn) {
							// isChangeHitRight already starts true; only the Change.GoOn value is
							// new here.
							isChangeHitRight = true;
							//接球权规则 继续击球
							GameFactory.GetInstance ().change = Change.GoOn;
						}
					} 
				}
				//已经处理进黑八
				if (intoBlackEight) {
					//打进黑八需要加规则(2017-4-12补充规则)
					//1击打黑八至少一个库边,否则黑八摆到开球区(需要的话可以新增和选花色选黑八但没开球的黑八摆法)
					//2进黑八不管是否打进母球直接金球区摆球(无需灰点摆法)
					GameFactory.GetInstance ().gamePlayModel.putBlackBall = true;
					// Potting the black here moves ball 8 to (0.7, ballHigh, 0) and sets
					// putBlackBall; ballDic must hold keys 8 and 0 for these lookups.
					GameFactory.GetInstance ().ballDic [8].transform.position = new Vector3 (0.7f, Config.ballHigh, 0.0f);
					// Making the cue ball kinematic and its collider a trigger takes it out of
					// physics simulation and solid collisions.
					GameFactory.GetInstance ().ballDic [0].transform.GetComponent<Rigidbody> ().isKinematic = true;
					GameFactory.GetInstance ().ballDic [0].transform.GetComponent<SphereCollider> ().isTrigger = true;
					// Both outcomes leave isChangeHitRight false, and because intoBlackEight is
					// true the turn-switching block at the end is skipped entirely; only reInit
					// runs after this.
					if (startCueBallIn) {//打进母球
						//打进母球
						isChangeHitRight = false;
						// LineFreeBall when the cue ball went down with the black, Common
						// otherwise; each verdict text also goes to GameFactory.OnGUI and
						// GameBug.txt.
						GameFactory.GetInstance ().change = Change.LineFreeBall;
						GameFactory.GetInstance ().OnGUI += "开球进母球黑八" + GameFactory.GetInstance ().change;
						InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "开球进母球黑八" + GameFactory.GetInstance ().change);
					} else {
						//没进母球
						isChangeHitRight = false;
						GameFactory.GetInstance ().change = Change.Common;
						GameFactory.GetInstance ().OnGUI += "开球进黑八" + GameFactory.GetInstance ().change;
						InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "开球进黑八" + GameFactory.GetInstance ().change);
					}

				} else { 
					//未打进黑八
					if (startCueBallIn) { 
						//进母球
						//打进母球
						isChangeHitRight = false;
						//传统模式
						GameFactory.GetInstance ().change = Change.LineFreeBall;
						GameFactory.GetInstance ().OnGUI += "开球进母球" + GameFactory.GetInstance ().change;
						InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "开球进母球" + GameFactory.GetInstance ().change);
					}
					//加入删除列表(没进洞母球不加)
					for (int i = 0; i < gamePlayModel.potBall.Count; i++) {

						// Each potted ball except the cue ball moves from ballDic to ballDicRemove
						// under its ballNum; the ContainsKey check stops a ball listed twice in
						// potBall from reaching Dictionary.Add twice, which would throw. Leaving
						// ballDic is what makes sortNum and myBall stop seeing the ball.
						if (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballType != PoolEightBallSort.CueBall) {
							if (!GameFactory.GetInstance ().ballDicRemove.ContainsKey (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballNum)) {
								GameFactory.GetInstance ().ballDicRemove.Add (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballNum, 
									GameFactory.GetInstance ().ballDic [gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballNum]);
								GameFactory.GetInstance ().ballDic.Remove (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballNum);
							}
						}
					}
				}
			} else { 
				//没进洞
				//线后白球
				if (gamePlayModel.collisionBall == null) {
					//白球没和球接触（压线+线后白球开球）
					//白球落袋
					isChangeHitRight = false;
					//传统模式
					GameFactory.GetInstance ().change = Change.LineFreeBall;
					// With nothing potted, contact decides: no ball hit gives LineFreeBall, and
					// any hit gives Common; all three cases leave isChangeHitRight false, so the
					// end block passes play on through changeDroitOther.
					GameFactory.GetInstance ().OnGUI += "开球未碰球" + GameFactory.GetInstance ().change;
					InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "开球未碰球" + GameFactory.GetInstance ().change);
				} else if (gamePlayModel.edgeBallNum.Count < 4) {
					//未落袋但是没碰库边不满足开球规则交换击球权
					isChangeHitRight = false;
					//接球球权 普通球交换
					GameFactory.GetInstance ().change = Change.Common;
					// Example: edgeBallNum with 3 entries lands here; with 4 or more it takes the
					// next branch, which has the same Change.Common but a different log text.
					GameFactory.GetInstance ().OnGUI += "开球球碰库边小于四" + GameFactory.GetInstance ().change;
					InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "开球球碰库边小于四" + GameFactory.GetInstance ().change);
				} else {
					//未落袋 碰库边 符合规则 常规球交换球权
					isChangeHitRight = false;
					//接球球权 传统模式
					GameFactory.GetInstance ().change = Change.Common;
					GameFactory.GetInstance ().OnGUI += "开球未进球" + GameFactory.GetInstance ().change;
					InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "开球未进球" + GameFactory.GetInstance ().change);
				}
			} 
		} else {
			//开球（线后白球，母球进黑八（开台有效），摆过黑八继续球，击球未碰球，团块）
			if (GameFactory.GetInstance ().gamePlayModel.lineFreeRuleBool) {
				//开球线后白球
				isChangeHitRight = false;
				//白球落袋已经处理了
				GameFactory.GetInstance ().change = Change.FreeBall;
				// When lineFreeRuleBool was raised during the shot, the verdict is FreeBall
				// whatever was hit or potted, and potted balls are not moved to ballDicRemove on
				// this path.
				GameFactory.GetInstance ().OnGUI += "线后自由球先击打到线后球" + GameFactory.GetInstance ().change;
				InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "线后自由球先击打到线后球" + GameFactory.GetInstance ().change);
			} else {
				// From here the first ball touched decides the rules; a null collisionBall means
				// no contact and gives FreeBall.
				if (gamePlayModel.collisionBall == null) {
					//白球未碰球
					//开球模式到此处已经处理白球落袋，此处为正常球开球规则 交换击球权
					isChangeHitRight = false;
					//传统模式
					GameFactory.GetInstance ().change = Change.FreeBall;
					GameFactory.GetInstance ().OnGUI += "击球未碰球" + GameFactory.GetInstance ().change;
					InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "击球未碰球" + GameFactory.GetInstance ().change);
				} else if (gamePlayModel.collisionBall.GetComponent<Ball> ().ballModel.ballType == PoolEightBallSort.BlackEight) {
					// First contact was the black. The scan records whether the black and the cue
					// ball went down. It sets Sort to the type of the first colored ball potted
					// and clears lineNormalBool once both solids and stripes appear. isSort is set
					// when any potted ball matches playerModelAnother.sort.
					if (gamePlayModel.potBall.Count > 0) {
						//1先碰黑八进黑八
						//2先碰黑八进球符合规则（正常打的话需要判断花色）
						for (int i = 0; i < gamePlayModel.potBall.Count; i++) {
							if (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballType == PoolEightBallSort.BlackEight) {
								//打进黑八(直接结束)
								putBlackEightBool = true;
							}
							if (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballType == PoolEightBallSort.CueBall) {
								//进母球
								intoCueBall = true;
							} 
                            // Example: potting [stripe, solid] sets Sort to StripeBall on the
                            // first ball and clears lineNormalBool on the second; with the chosen
                            // sort SolidBall, isSort also becomes true.
                            if (gamePlayModel.potBall[i].transform.GetComponent<Ball>().ballModel.ballType == PoolEightBallSort.SolidBall)
                            {
                                //如果是正常球
                                if (Sort == PoolEightBallSort.Null)
                                {
                                    //初始赋值
                                    Sort = PoolEightBallSort.SolidBall;
                                }
                                else if (Sort == PoolEightBallSort.StripeBall)
                                {
                                    //非初始赋值不一样赋值
                                    lineNormalBool=false;
                                }

                                //满足颜色规则(已经没有初始花色)
                                if (GameFactory.GetInstance().playerModelAnother.sort == PoolEightBallSort.SolidBall)
                                {
                                    isSort = true;
                                }
                            }
                            else if (gamePlayModel.potBall[i].transform.GetComponent<Ball>().ballModel.ballType == PoolEightBallSort.StripeBall)
                            {
                                //如果是条纹花色
                                if (Sort == PoolEightBallSort.Null)
                                {
                                    //初始赋值
                                    Sort = PoolEightBallSort.StripeBall;
                                }
                                else if (Sort == PoolEightBallSort.SolidBall)
                                {
                                    //非初始赋值不一样赋值
                                    lineNormalBool = false;
                                }

                                //满足颜色规则(已经没有初始花色)
                                if (GameFactory.GetInstance().playerModelAnother.sort == PoolEightBallSort.StripeBall)
                                {
                                    isSort = true;
                                }
                            }
                        }
						//判断
						if (putBlackEightBool) {//进黑八
							{
                                //未定花色先碰黑八
                                if(GameFactory.GetInstance().playerModelAnother.sort==PoolEightBallSort.Null)
                                {
                                    // Potting the black before any suit is chosen loses:
                                    // winnerUsercode gets playerModel.uid, roundOver(false) is
                                    // called, and OverBlack keeps the end block from moving the
                                    // turn.
                                    GameFactory.GetInstance().OnGUI += "未定球进黑八输球";
                                    // change is not reassigned in the losing branches, so the log
                                    // records the Common value set at the top.
                                    InitGame.instance.SaveFile(Application.persistentDataPath, "GameBug.txt", "未定球进黑八输球" + GameFactory.GetInstance().change);
                                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.wuRuFoul);
                                    GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModel.uid;
                                    GameFactory.GetInstance().roundOver(false);

                                    OverBlack = true;
                                    isChangeHitRight = false;
                                }
                                else//定花色了
                                {
                                    // sortNum is true while ballDic still holds a ball of the
                                    // chosen suit; potted balls are not removed from ballDic on
                                    // this path, so a chosen-suit ball sunk on this same shot
                                    // still counts as remaining.
                                    if (sortNum())
                                    {
                                        //提前打进黑八
                                        GameFactory.GetInstance().OnGUI += "有剩余花色进黑八输球";
                                        InitGame.instance.SaveFile(Application.persistentDataPath, "GameBug.txt", "有剩余花色进黑八输球" + GameFactory.GetInstance().change);
                                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.wuRuFoul);
                                        GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModel.uid;
                                        //false 输
                                        GameFactory.GetInstance().roundOver(false);
                                        OverBlack = true;
                                        isChangeHitRight = false;
                                    }
                                    else
                                    {
                                        // With the suit cleared, the black wins unless the cue
                                        // ball also went down; the win records
                                        // playerModelAnother.uid, calls roundOver(true) and sets
                                        // eightBallEnter.
                                        if (intoCueBall)
                                        {
                                            GameFactory.GetInstance().OnGUI += "进白球进黑八输球";
                                            InitGame.instance.SaveFile(Application.persistentDataPath, "GameBug.txt", "进白球进黑八输球" + GameFactory.GetInstance().change);
                                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.wuRuFoul);
                                            GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModel.uid;
                                            //false 输
                                            GameFactory.GetInstance().roundOver(false);
                                        }
                                        else
                                        {
                                                //赢得比赛 
                                            GameFactory.GetInstance().OnGUI += "进黑八赢球";
                                            InitGame.instance.SaveFile(Application.persistentDataPath, "GameBug.txt", "进黑八赢球" + GameFactory.GetInstance().change);
                                            GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModelAnother.uid;
                                            //赢
                                            GameFactory.GetInstance().roundOver(true);
                                            GameFactory.GetInstance().gamePlayModel.eightBallEnter = true;   //播放特效

                                        }
                                        // OverBlack is set after both the loss and the win, so in
                                        // every black-potted outcome here the end block does
                                        // nothing and only reInit follows.
                                        OverBlack = true;
                                        isChangeHitRight = false;
                                    }  
                                }
							}
						} else if (intoCueBall) {//没进黑八 进母球
							// Cue ball potted without the black after a black-first contact gives
							// FreeBall.
							isChangeHitRight = false;
							GameFactory.GetInstance ().change = Change.FreeBall;
							GameFactory.GetInstance ().OnGUI += "打进母球自由球" + GameFactory.GetInstance ().change;
							InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "打进母球自由球" + GameFactory.GetInstance ().change);
						} else {//没进黑八
							//交换击球权
							isChangeHitRight = false;
							// Neither black nor cue ball potted after a black-first contact also
							// gives FreeBall; potted balls are not moved to ballDicRemove on this
							// path.
							GameFactory.GetInstance ().change = Change.FreeBall;
							GameFactory.GetInstance ().OnGUI += "先碰黑八未进球" + GameFactory.GetInstance ().change;
							InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "先碰黑八未进球" + GameFactory.GetInstance ().change);
						}
					} else {
						//先碰黑八没进洞
						if (GameFactory.GetInstance ().gamePlayModel.edgeBallNum.Count > 0) {
							// Black hit first and nothing potted, with cushion contacts recorded:
							// no suit chosen, or a chosen suit still on the table, gives FreeBall,
							// and only a suit already cleared gives Common. With no cushion
							// contact the result is FreeBall.
							if (GameFactory.GetInstance ().playerModelAnother.sort == PoolEightBallSort.Null) {
								//未选球先碰黑八
								isChangeHitRight = false;
								GameFactory.GetInstance ().change = Change.FreeBall;//不交换
								GameFactory.GetInstance ().OnGUI += "未选花色先碰黑八自由球" + GameFactory.GetInstance ().change;
								InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "未选花色先碰黑八自由球" + GameFactory.GetInstance ().change);
							} else {
								if (sortNum ()) {
									//动规则    选择未选花色先碰黑八自由球
									isChangeHitRight = false;
									//白球落袋已经处理了
									GameFactory.GetInstance ().change = Change.FreeBall;
									GameFactory.GetInstance ().OnGUI += "有剩余花色先碰黑八自由球" + GameFactory.GetInstance ().change;
									InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "有剩余花色先碰黑八自由球" + GameFactory.GetInstance ().change);								
								} else {
									//正常交换冗余行（已经选其他花色只剩黑八，区分和选黑八黑八颜色一致打线后常规交换）动规则 选择常规交换
									isChangeHitRight = false;
									GameFactory.GetInstance ().change = Change.Common;//
									GameFactory.GetInstance ().OnGUI += "先碰黑八只剩黑八普通交换" + GameFactory.GetInstance ().change;
									InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "先碰黑八只剩黑八普通交换" + GameFactory.GetInstance ().change);
								}
							}

						} else { 
							//黑八白球压线
							isChangeHitRight = false;
							GameFactory.GetInstance ().change = Change.FreeBall;
							GameFactory.GetInstance ().OnGUI += "先碰黑八未碰库" + GameFactory.GetInstance ().change;
							InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "先碰黑八未碰库" + GameFactory.GetInstance ().change);
						}

					}
				} else {
					//碰到其他球
					if (gamePlayModel.potBall.Count > 0) {
						// Same scan as the black-first case, now for a first contact with any
						// other ball.
						for (int i = 0; i < gamePlayModel.potBall.Count; i++) {
							if (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballType == PoolEightBallSort.BlackEight) {
								putBlackEightBool = true;
							}
							if (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballType == PoolEightBallSort.CueBall) {
								intoCueBall = true;
							}
							if (gamePlayModel.potBall [i].transform.GetComponent<Ball> ().ballModel.ballType == PoolEightBallSort.SolidBall) {
								//如果是正常球 初始赋值
								if (Sort == PoolEightBallSort.Null) {
									Sort = PoolEightBallSort.SolidBall;
								} else if (Sort == PoolEightBallSort.StripeBall) {
									//非初始赋值不一样赋值				
									lineNormalBool=false;				
								}
								if (GameFactory.GetInstance ().playerModelAnother.sort == PoolEightBallSort.SolidBall) {
									//满足颜色规则(已经没有初始花色)
									isSort = true;
								}
							} else if (gamePlayModel.potBall [i].transform.GetComponent<Ball> ().ballModel.ballType == PoolEightBallSort.StripeBall) {
								//如果是条纹花色
								if (Sort == PoolEightBallSort.Null) {
									Sort = PoolEightBallSort.StripeBall;
								} else if (Sort == PoolEightBallSort.SolidBall) {
									//非初始赋值不一样赋值
									lineNormalBool=false;
								}
								if (GameFactory.GetInstance ().playerModelAnother.sort == PoolEightBallSort.StripeBall) {
									//满足颜色规则(已经没有初始花色)
									isSort = true;
								}
							} 
						}//for
						//---------先碰其他进洞---------//
						if (putBlackEightBool) {
							//击球先碰可能碰撞到的其他可能一杆进多球
							GameFactory.GetInstance ().OnGUI += "先击其他球进黑八输球";
							// Here any potted black loses at once, whatever the suit state, with
							// the same winner assignment and roundOver(false) as above.
							InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "先击其他球进黑八输球" + GameFactory.GetInstance ().change);
							GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showToast (StringConfig.wuRuFoul);
							//记录赢家
							GameFactory.GetInstance ().gamePlayModel.winnerUsercode = GameFactory.GetInstance ().playerModel.uid;
							//false 输
							GameFactory.GetInstance ().roundOver (false);
							OverBlack = true;
							isChangeHitRight = false;
						} else {
							//先碰其他未进黑八
							if (intoCueBall) {
								isChangeHitRight = false;
								//输点判断
								GameFactory.GetInstance ().change = Change.FreeBall;
								GameFactory.GetInstance ().OnGUI += "进母球自由球" + GameFactory.GetInstance ().change;
								InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "进母球自由球" + GameFactory.GetInstance ().change);
							} else {
								
								// No suit chosen yet: if every potted colored ball has one type
								// and it matches the first ball hit, that type becomes
								// playerModelAnother.sort, chooseColorOther is called and the turn
								// is kept; a mismatch gives Common. If both types were potted, the
								// first ball hit decides the suit.
								if (GameFactory.GetInstance ().playerModelAnother.sort == PoolEightBallSort.Null) {
									//未选花色先碰到其他打进洞
									if(lineNormalBool){
										// Example: first hit a stripe and potted [stripe, stripe]
										// gives suit StripeBall and the turn is kept; first hit a
										// stripe and potted [solid] gives Common with no suit set.
										if (Sort == gamePlayModel.collisionBall.GetComponent<Ball>().ballModel.ballType) {
											GameFactory.GetInstance ().playerModelAnother.sort = Sort;
											GameFactory.GetInstance().chooseColorOther();
										} else {
											//没有选中球赋值
											isChangeHitRight = false;
											GameFactory.GetInstance ().change = Change.Common;//两种区分
										}
									}else{
										// In the mixed case isChangeHitRight also stays true, so
										// the end block keeps the turn.
										GameFactory.GetInstance ().playerModelAnother.sort = gamePlayModel.collisionBall.GetComponent<Ball>().ballModel.ballType;
										GameFactory.GetInstance().chooseColorOther();
									}
									//已经处理完进洞顺序，打入第一个定为第一颜色
								} else {
									//碰的球非指定花色
									if (gamePlayModel.collisionBall.GetComponent<Ball>().ballModel.ballType != GameFactory.GetInstance().playerModelAnother.sort) {
										// With a suit chosen, a first contact of another type
										// gives FreeBall even if own balls were potted.
										isChangeHitRight = false;//动规则 自由球（第一个碰不是指定花色）
										GameFactory.GetInstance ().change = Change.FreeBall;//不交换
										GameFactory.GetInstance ().OnGUI += "第一个碰撞球非选中花色=" + GameFactory.GetInstance ().change;
										InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "第一个碰撞球非选中花色" + GameFactory.GetInstance ().change);
									} else {
										//进球无选中花色(继续判断颜色是否选定)
										//是否是选中花色
										//(未黑八判断进洞情况）
										//进的球无选中花色  
										if (!isSort) {
											// Right first contact but no chosen-suit ball potted
											// gives Common; when isSort is true nothing is set
											// here, so the end block keeps the turn with GoOn.
											isChangeHitRight = false;//动规则 交换打球权
											GameFactory.GetInstance ().change = Change.Common;
											GameFactory.GetInstance ().OnGUI += "进的球无选中花色=" + GameFactory.GetInstance ().change;
											InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "进的球无选中花色"+GameFactory.GetInstance().change );
										} 
									}
								}
							}
							//加入进洞列表
							for (int i = 0; i < gamePlayModel.potBall.Count; i++) {
								// Unlike the black-first branch, this path moves every potted
								// non-cue ball from ballDic to ballDicRemove, once per ballNum.
								if (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballType != PoolEightBallSort.CueBall) {
									if (!GameFactory.GetInstance ().ballDicRemove.ContainsKey (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballNum)) {
										GameFactory.GetInstance ().ballDicRemove.Add (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballNum, 
											GameFactory.GetInstance ().ballDic [gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballNum]);
										GameFactory.GetInstance ().ballDic.Remove (gamePlayModel.potBall [i].GetComponent<Ball> ().ballModel.ballNum);
									}
								}
							}
						}//if黑八进洞
					} else {
						//自由球无球落袋
						if (GameFactory.GetInstance ().playerModelAnother.sort == PoolEightBallSort.Null) {
							//未选花色
							if (GameFactory.GetInstance ().gamePlayModel.edgeBallNum.Count > 0) {
								// Nothing potted and no suit chosen: a cushion contact in
								// edgeBallNum gives Common, none gives FreeBall.
								isChangeHitRight = false;
								GameFactory.GetInstance ().change = Change.Common;
								GameFactory.GetInstance ().OnGUI += "没进球普通交换" + GameFactory.GetInstance ().change;
								InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "没进球普通交换" + GameFactory.GetInstance ().change);
							} else {
								isChangeHitRight = false;
								GameFactory.GetInstance ().change = Change.FreeBall;
								GameFactory.GetInstance ().OnGUI += "没进球没碰库自由球" + GameFactory.GetInstance ().change;
								InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "没进球没碰库自由球" + GameFactory.GetInstance ().change);
							}
						} else if (GameFactory.GetInstance ().playerModelAnother.sort == gamePlayModel.collisionBall.GetComponent<Ball> ().ballModel.ballType) {
							//第一碰撞球为选定花色
							if (GameFactory.GetInstance ().gamePlayModel.edgeBallNum.Count > 0) {
								// Same split when the first ball hit matches the chosen suit; a
								// first contact of another type always gives FreeBall.
								isChangeHitRight = false;
								GameFactory.GetInstance ().change = Change.Common;
								GameFactory.GetInstance ().OnGUI += "第一碰撞球为选定未进球普通交换" + GameFactory.GetInstance ().change;
								InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "第一碰撞球为选定未进球普通交换" + GameFactory.GetInstance ().change);
							} else {
								isChangeHitRight = false;
								GameFactory.GetInstance ().change = Change.FreeBall;
								GameFactory.GetInstance ().OnGUI += "第一碰撞球为选定未碰库自由球" + GameFactory.GetInstance ().change;
								InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "第一碰撞球为选定未碰库自由球" + GameFactory.GetInstance ().change);
							}
						} else {
							//第一碰撞球非选定花色
							isChangeHitRight = false;
							GameFactory.GetInstance ().change = Change.FreeBall;
							GameFactory.GetInstance ().OnGUI += "第一碰撞球非选定花色自由球" + GameFactory.GetInstance ().change;
							InitGame.instance.SaveFile (Application.persistentDataPath, "GameBug.txt", "第一碰撞球非选定花色自由球" + GameFactory.GetInstance ().change);
						}
					}
				}
			}
		}			
		//已经处理完的规则
		if (!intoBlackEight) {
			// End block, skipped when the black was potted in the serveCueBall-false branch. A
			// kept turn switches playMode and playModeBefore to ChooseBall, overwrites change with
			// GoOn and calls changeDroitOther.
			if (isChangeHitRight) {
				//切换回合
                GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                GameFactory.GetInstance().playModeBefore = PlayMode.ChooseBall;
				GameFactory.GetInstance ().change = Change.GoOn;
				GameFactory.GetInstance ().gamePlayModel.serveCueBall = true;
				GameFactory.GetInstance ().changeDroitOther ();
			} else if(!OverBlack){
				// Otherwise, unless the round ended, a FreeBall or LineFreeBall verdict moves the
				// cue ball (key 0) to (-1.2, ballHigh, 0). Both paths set serveCueBall true before
				// changeDroitOther, so the next EndStrike takes the serveCueBall branch.
				if (GameFactory.GetInstance ().change == Change.FreeBall || GameFactory.GetInstance ().change == Change.LineFreeBall) {
					//进洞后放置到指定位置
					GameFactory.GetInstance ().ballDic [0].transform.position = new Vector3 (-1.2f, Config.ballHigh, 0.0f);
				}
				GameFactory.GetInstance ().gamePlayModel.serveCueBall = true;
				GameFactory.GetInstance ().changeDroitOther ();
			}
		}
		// reInit runs on every path, including round-ending ones, so the next shot starts with
		// empty per-shot data.
		reInit ();//数据重置
	}
    /// <summary>
    /// 发球后重置部分数据
    /// </summary>
    public void reInit() {
        // Clears the first contact and the cushion and potted lists that EndStrike reads; the
        // lists are cleared in place, so every holder of the same list sees them empty.
        GameFactory.GetInstance().gamePlayModel.collisionBall = null;
        GameFactory.GetInstance().gamePlayModel.edgeBallNum.Clear();
        GameFactory.GetInstance().gamePlayModel.potBall.Clear();
        GameFactory.GetInstance().rotateBallPos = Vector3.zero;
        // Also zeroes the spin offset on GameFactory and on gameUI's RotateBall component, and
        // resets cueBallExceed and lineFreeRuleBool; lineFreeRuleBool has to be raised again
        // during the next shot to reach its FreeBall branch.
        GameFactory.GetInstance().gameUI.GetComponent<RotateBall>().rotateBall = Vector3.zero;
        GameFactory.GetInstance().gamePlayModel.cueBallExceed = false;
        GameFactory.GetInstance().gamePlayModel.lineFreeRuleBool = false;//数据重置
    }

    /// <summary>
    /// 圆桌球颜色判断
    /// </summary>
    /// <returns><c>true</c>, if num was sorted, <c>false</c> otherwise.</returns>
    public static bool  sortNum(){
		// Scans every ball left in ballDic, cue ball and black included, without stopping early,
		// and returns true when at least one has the type in playerModelAnother.sort; an empty
		// ballDic gives false.
		bool isTrue=false;
		foreach (GameObject ball in GameFactory.GetInstance().ballDic.Values) {//遍历
			if (ball.GetComponent<Ball> ().ballModel.ballType == GameFactory.GetInstance().playerModelAnother.sort ) {
				isTrue = true;
			}
		}
		return isTrue;
	}


	/// <summary>
	/// 当前方向的最近球
	/// </summary>
	public static void myBall(){
		// Rebuilds myBallList from scratch and resets myBallIndex to 0, so after sorting the index
		// points at the ball with the largest z.
		GameFactory.GetInstance ().myBallList.Clear();
		GameFactory.GetInstance ().myBallIndex = 0;
		foreach (GameObject ball in GameFactory.GetInstance().ballDic.Values) {
			if (ball.GetComponent<Ball> ().ballModel.ballType == PoolEightBallSort.CueBall) {
				continue;
			}
            // With no suit chosen, every ball but the cue ball and the black qualifies; with a
            // suit chosen, its balls qualify while any remain, otherwise only the black. Any other
            // sort value adds nothing.
            if (GameFactory.GetInstance().playerModelAnother.sort == PoolEightBallSort.Null)//另一玩家未选球（左、右黑球）
            {
                if (ball.GetComponent<Ball>().ballModel.ballType != PoolEightBallSort.BlackEight)
                {                
                    GameFactory.GetInstance().myBallList.Add(ball);                   
                }
            }
            else if (GameFactory.GetInstance().playerModelAnother.sort == PoolEightBallSort.SolidBall)//另一玩家选项为纯色球
            {

                // sortNum is recomputed for each ball, but ballDic doesn't change during the loop,
                // so every call gives the same answer.
                if (sortNum())//剩余纯色球
                {
                    if (ball.GetComponent<Ball>().ballModel.ballType == PoolEightBallSort.SolidBall)
                    {
                        GameFactory.GetInstance().myBallList.Add(ball);
                    }
                }
                else//黑色8
                {
                    if (ball.GetComponent<Ball>().ballModel.ballType == PoolEightBallSort.BlackEight)
                    {
                        GameFactory.GetInstance().myBallList.Add(ball);
                    }
                }
            }
            else if (GameFactory.GetInstance().playerModelAnother.sort == PoolEightBallSort.StripeBall)//另一玩家选项为条纹球
            {
                if (sortNum())//剩余条纹球
                {
                    if (ball.GetComponent<Ball>().ballModel.ballType == PoolEightBallSort.StripeBall)
                    {
                        GameFactory.GetInstance().myBallList.Add(ball);
                    }
                }
                else//黑色8
                {
                    if (ball.GetComponent<Ball>().ballModel.ballType == PoolEightBallSort.BlackEight)
                    {
                        GameFactory.GetInstance().myBallList.Add(ball);
                    }
                }
            }
        }
		GameObject newBall;
		// Bubble sort by z, largest first: z values 0.2, -0.5, 0.9 become 0.9, 0.2, -0.5 after two
		// passes. Equal z values keep their order because a swap needs a strict less-than.
		for(int m=0;m<GameFactory.GetInstance().myBallList.Count-1;m++){
			for(int m2=0;m2<GameFactory.GetInstance().myBallList.Count-1-m;m2++){
				if(GameFactory.GetInstance().myBallList[m2].transform.position.z
					< GameFactory.GetInstance().myBallList[m2 + 1].transform.position.z){//按z从大到小
					newBall=GameFactory.GetInstance().myBallList[m2+1];
					GameFactory.GetInstance().myBallList[m2+1]=GameFactory.GetInstance().myBallList[m2];
					GameFactory.GetInstance().myBallList[m2]=newBall;
				}
			}
		}
	}
	/// <summary>
	/// 高亮提示
	/// </summary>
	public static void ballHaloShow(){
		// Shows the child named Halo on the entry at myBallIndex; the Count check covers an empty
		// list, but myBallIndex must still be below Count and the ball must have that child.
		if (GameFactory.GetInstance ().myBallList.Count > 0) {
			GameFactory.GetInstance().myBallList [GameFactory.GetInstance ().myBallIndex].transform.Find ("Halo").gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// 隐藏高亮提示
	/// </summary>
	public static void ballHaloHide(){
		// Same lookup as ballHaloShow but hiding the halo, so call it with the old myBallIndex
		// before the index moves to another ball.
		if (GameFactory.GetInstance ().myBallList.Count > 0) {
			GameFactory.GetInstance ().myBallList [GameFactory.GetInstance ().myBallIndex].transform.Find ("Halo").gameObject.SetActive (false);
		}
	}
}
