/*
 * Drives the in-game HUD of a billiards table. It keeps two parallel UI trees, GameUI and
 * ARGameUI, in step and shows only the one that matches GameFactory's isARMode. initGame resets
 * the HUD, balls and shadows, then picks the free, room or match title layout from
 * gamePlayModel.gameMode; Start calls it once after caching child transforms, and OnEnable repeats
 * it on later enables. Update polls flags on the shared GameFactory singleton every frame
 * (connection loss, room status, first-turn user code, free-ball rights), reads pointer drags for
 * the stroke-power strike and animates the twenty-three score panel. Other scripts drive player
 * info, expressions and chat bubbles through the public methods.
 */
using UnityEngine;
using System.Collections;

public class GameUI : MonoBehaviour
{
		/// <summary>
		/// Name of the UI tree that matches the current mode. Update sets it each frame to
		/// "ARGameUI" or "GameUI" and then uses it to find the Rotate_Button whose Stop child it
		/// toggles. Until the first Update it holds "GameUI".
		/// </summary>
		string gameUI = "GameUI";
		/// <summary>
		/// Title panels for the two trees. They are assigned only inside initGame, and only when
		/// gamePlayModel has a non-empty gameMode. initMyFreeData, initMyDataWait, initMyData and
		/// initOtherData all dereference them, so those methods must run after that assignment.
		/// </summary>
		[HideInInspector]
		public GameObject free;//自由版
		[HideInInspector]
		public GameObject match;//比赛版
		[HideInInspector]
		public GameObject free_AR;//自由版
		[HideInInspector]
		public GameObject match_AR;//比赛版
		/// <summary>
		/// These guards make initMyData and initOtherData fill their match panels once per game.
		/// initGame clears them so the next game fills the panels again.
		/// </summary>
		public bool initMyDataBool;
		public bool initOtherDataBool;
		/// <summary>
		/// Set once a first-turn toast has been shown. initGame sets it in the matchmaking modes so
		/// that Update does not show its room toast on top.
		/// </summary>
		public bool initToast;
		//Expression
		[HideInInspector]
		public string expressionName;
		/// <summary>
		/// Stays false until Start has run initGame once. On the first enable Unity calls OnEnable
		/// before Start, so this flag keeps initGame from running before the cached transforms
		/// exist.
		/// </summary>
		bool init;
		[HideInInspector]
		public GameObject expression;
		[HideInInspector]
		public GameObject expression_AR;
		/// <summary>
		/// The "me" and "it" expression sprites for each tree, cached once in Start. ShowExpression
		/// animates expression_Me and expression_It.
		/// </summary>
		Transform expression_Me;
		Transform expression_Me_AR;
		Transform expression_It;
		Transform expression_It_AR;
		/// <summary>
		/// Chat bubble roots for each tree. ReceiveChatMessage picks one of them by isARMode.
		/// </summary>
		Transform imObj;
		Transform imObj_AR;
		//HitSprite
		float hitY; 
		/// <summary>
		/// Last stroke-power ratio from StrikeBall: the number of pixels dragged downward divided
		/// by 400. It is not clamped, so it can be negative or above 1 until the force is capped on
		/// release.
		/// </summary>
		float hit_vale;
		/// <summary>
		/// Screen position where the current stroke began. StrikeBall measures the drag and the
		/// release height against it.
		/// </summary>
		Vector2 downMouse = Vector2.zero;
		[HideInInspector]
		public bool isStrike;
		[HideInInspector]
		public GameObject hitSprite;
		/// <summary>
		/// Power gauge. It is shown only while a stroke is being dragged, and its fill follows the
		/// drag length.
		/// </summary>
		GameObject liDu_Sprite;
		//hongbao
		float random_hb_time;
		
		/// <summary>
		/// Finds children by fixed path names, so renaming any of them makes Find return null and
		/// the next call throw. Strike_Button is visible only when gameTest is set. Only the GameUI
		/// expression panel is hidden here. The init flag makes sure initGame runs once from Start;
		/// OnEnable handles later enables.
		/// </summary>
		void Start ()
		{
				if (GameFactory.GetInstance ().gameTest) {
						transform.Find ("GameUI").Find ("Strike_Button").gameObject.SetActive (true);
				} else {
						transform.Find ("GameUI").Find ("Strike_Button").gameObject.SetActive (false);
				}
				expression = transform.Find ("GameUI").Find ("Expression").gameObject;
				expression_AR = transform.Find ("ARGameUI").Find ("Expression").gameObject;
				expression_Me = transform.Find ("GameUI").Find ("Expression_Sprite").Find ("me");
				expression_Me_AR = transform.Find ("ARGameUI").Find ("Expression_Sprite").Find ("me");
				expression_It = transform.Find ("GameUI").Find ("Expression_Sprite").Find ("it");
				expression_It_AR = transform.Find ("ARGameUI").Find ("Expression_Sprite").Find ("it");
				imObj = transform.Find ("GameUI").Find ("IM");
				imObj_AR = transform.Find ("ARGameUI").Find ("IM");
				expression.SetActive (false);
				hitSprite = transform.Find ("GameUI").Find ("Hit_Sprite").gameObject;
				liDu_Sprite = transform.Find ("GameUI").Find ("Rotate_Button").Find ("LiDu").gameObject;
				// The gauge stays hidden until StrikeBall starts a stroke.
				liDu_Sprite.SetActive (false);
				if (!init) {
						init = true;
						initGame ();
				}
		}

		void OnEnable ()
		{
				// init is still false on the first enable, so only re-enables after the object was
				// disabled reset the HUD here.
				if (init) {
						initGame ();// 多次执行相同代码
				}
		}

		/// <summary>
		/// Puts the table HUD back to its start state, then sets up the title panels for the
		/// current mode. Callers can run it more than once per session, through Start and every
		/// re-enable, so each step sets a value rather than toggling it.
		/// </summary>
		public void initGame ()
		{
				Line.instance.lookObj.transform.position = new Vector3 (0.65f, 0.829f, 0);
				// Closes BombBox, the menu and the back button. It also returns Menu_Sprite to the
				// same position leftHand uses, so every new game starts with its menus closed.
				transform.Find ("GameUI").Find ("BombBox").gameObject.SetActive (false);
				transform.Find ("GameUI").Find ("BombBox").Find ("SetUp_Sprite").gameObject.SetActive (false);
				transform.Find ("GameUI").Find ("Menu_Sprite").localPosition = new Vector3 (-486, -554, 0);
				transform.Find ("GameUI").Find ("Menu_Button").gameObject.SetActive (true);
				transform.Find ("Menu").gameObject.SetActive (false);
				transform.Find ("GameUI").Find ("BackHomePage_Button").gameObject.SetActive (false);
				transform.Find ("GameUI").Find ("Rotate_Button").gameObject.SetActive (true);
				// useCue 2 selects the drag-to-strike hit texture and hides ReadHit_Button; other
				// values do the opposite. Update and StrikeBall act on the hit texture only while
				// it is active.
				if (GameFactory.GetInstance().useCue == 2) {
						transform.Find ("GameUI").Find ("ReadHit_Button").gameObject.SetActive (false);
						hitSprite.SetActive (true);
				} else {
						hitSprite.SetActive (false);
						transform.Find ("GameUI").Find ("ReadHit_Button").gameObject.SetActive (true);
				}
				transform.Find ("GameUI").Find ("Expression_Button").gameObject.SetActive (true);
				transform.Find ("GameUI").Find ("Prompt_Sprite").gameObject.SetActive (false);
				// Rotate_Sprite is collapsed to zero scale, not deactivated.
				transform.Find ("GameUI").Find ("Rotate_Sprite").transform.localScale = Vector3.zero;
				// Each player's Ball_Sort icon in both trees goes back to ball_8.
				transform.Find ("GameUI").Find ("Match_Title").Find ("MyData").Find ("XuanQiu").Find ("Ball_Sort").GetComponent<UISprite> ().spriteName = "ball_8";
				transform.Find ("GameUI").Find ("Match_Title").Find ("OtherData").Find ("XuanQiu").Find ("Ball_Sort").GetComponent<UISprite> ().spriteName = "ball_8";
				transform.Find ("ARGameUI").Find ("Match_Title").Find ("MyData").Find ("XuanQiu").Find ("Ball_Sort").GetComponent<UISprite> ().spriteName = "ball_8";
				transform.Find ("ARGameUI").Find ("Match_Title").Find ("OtherData").Find ("XuanQiu").Find ("Ball_Sort").GetComponent<UISprite> ().spriteName = "ball_8";
				// StrikeBall sets isReadHit to true again when a drag begins.
				GameFactory.GetInstance().isReadHit = false;
				InitGame.instance.tableDir = BallTableDirection.ZhengMian;
				GameFactory.GetInstance().xuanDingObj.transform.eulerAngles = new Vector3 (0, 0, 0);
		
				// Exactly one of the two trees is left active, chosen by isARMode.
				if (!GameFactory.GetInstance().isARMode) {
						GameFactory.GetInstance().gameUI.transform.Find ("GameUI").gameObject.SetActive (true);
						GameFactory.GetInstance().gameUI.transform.Find ("ARGameUI").gameObject.SetActive (false);
				} else {
						GameFactory.GetInstance().gameUI.transform.Find ("ARGameUI").gameObject.SetActive (true);
						GameFactory.GetInstance().gameUI.transform.Find ("GameUI").gameObject.SetActive (false);
				}
				//init GameObj
				foreach (GameObject gameObj in GameFactory.GetInstance().ballDic.Values) {
						if (!gameObj.activeSelf) {
								gameObj.SetActive (true);
						}
				}
				foreach (GameObject gameObj in GameFactory.GetInstance().ballDicRemove.Values) {
						if (!gameObj.activeSelf) {
								gameObj.SetActive (true);
						}
				}
				for (int i = 0; i < GameFactory.GetInstance().ballShadowList.Count; i++) {
						if (!GameFactory.GetInstance().ballShadowList [i].activeSelf) {
								GameFactory.GetInstance().ballShadowList [i].SetActive (true);
						}
				}
				// When xuanDingObj is hidden, the cue ball (key 0 of ballDic) gets back its
				// cueBallStartRota orientation.
				if (!GameFactory.GetInstance().xuanDingObj.activeSelf) {
						GameFactory.GetInstance().ballDic [0].transform.eulerAngles = GameFactory.GetInstance().cueBallStartRota;
				}
				// The guards are cleared before the mode branch below, so the fill calls inside
				// that branch can run.
				initMyDataBool = false;
				initOtherDataBool = false;
				initToast = false;
				// Everything below needs a gamePlayModel with a non-empty gameMode. Recognised
				// values are "0", "CreateRoom", "JoinRoom" and "1", "3" or "5". Any other
				// non-empty value sets up no panel but still reaches the reStart check at the end.
				if (GameFactory.GetInstance().gamePlayModel != null && !GameFactory.GetInstance().gamePlayModel.gameMode.Equals (string.Empty)) {
						free = GameFactory.GetInstance().gameUI.transform.Find ("GameUI").Find ("Free_Title").gameObject;
						free_AR = GameFactory.GetInstance().gameUI.transform.Find ("ARGameUI").Find ("Free_Title").gameObject;
						match = GameFactory.GetInstance().gameUI.transform.Find ("GameUI").Find ("Match_Title").gameObject;
						match_AR = GameFactory.GetInstance().gameUI.transform.Find ("ARGameUI").Find ("Match_Title").gameObject;
						// Free mode shows only the free panels and fills the local player's data.
						if (GameFactory.GetInstance().gamePlayModel.gameMode.Equals ("0")) {
								//free
								free.SetActive (true);
								free_AR.SetActive (true);
								match.SetActive (false);
								match_AR.SetActive (false);
								initMyFreeData ();
						} else if (GameFactory.GetInstance().gamePlayModel.gameMode.Equals ("CreateRoom")) {
								// The room creator starts as PlayerType.Free with
								// Change.LineFreeBall. WaitOther_Label shows StringConfig.roomName
								// followed by the creator's userCode, and the opponent panel stays
								// hidden until Update calls initOtherData.
								GameFactory.GetInstance().gamePlayModel.createRoomBool = false;
								GameFactory.GetInstance().playerType = PlayerType.Free;
								GameFactory.GetInstance().change = Change.LineFreeBall;
								free.SetActive (false);
								free_AR.SetActive (false);
								match.SetActive (true);
								match_AR.SetActive (true);
								match.transform.Find ("WaitOther_Label").gameObject.SetActive (true);
								match_AR.transform.Find ("WaitOther_Label").gameObject.SetActive (true);
								match.transform.Find ("WaitOther_Label").GetComponent<UILabel> ().text = StringConfig.roomName + GameFactory.GetInstance().playerModel.userCode;
								match_AR.transform.Find ("WaitOther_Label").GetComponent<UILabel> ().text = StringConfig.roomName + GameFactory.GetInstance().playerModel.userCode;
								match.transform.Find ("OtherData").gameObject.SetActive (false);
								match_AR.transform.Find ("OtherData").gameObject.SetActive (false);
								initMyDataWait ();
						} else if (GameFactory.GetInstance().gamePlayModel.gameMode.Equals ("JoinRoom")) {
								// JoinRoom sets only the match panels and the local data here. The
								// opponent panel is filled later, when Update sees a non-empty
								// changeUserCode.
								free.SetActive (false);
								free_AR.SetActive (false);
								match.SetActive (true);
								match_AR.SetActive (true);
								initMyDataWait ();
						} else if (GameFactory.GetInstance().gamePlayModel.gameMode.Equals ("1") || GameFactory.GetInstance().gamePlayModel.gameMode.Equals ("3") || GameFactory.GetInstance().gamePlayModel.gameMode.Equals ("5")) {
								//匹配4-1  匹配2-3  匹配1-5
								if (!GameFactory.GetInstance().gamePlayModel.joinReconnectRoomBool) {
										// On a fresh match, not a reconnect, the first-turn toast
										// is shown here. If changeUserCode equals the local uid,
										// the toast is the other player's name followed by
										// firstStrike; otherwise it is secondStrike. initToast
										// blocks Update's second toast.
										initToast = true;
										if (GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals (GameFactory.GetInstance().playerModel.uid)) {
												GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast (GameFactory.GetInstance().playerModelAnother.playerName + StringConfig.firstStrike);
										} else {
												GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast (StringConfig.secondStrike);
										}
										// A positive random_hb is written to both RandomNum_Label
										// objects, and both panels scale up over 0.5 s. A
										// random_hb_time of 3 lets Update collapse them about
										// three seconds later. A zero or negative random_hb
										// collapses the panels at once.
										if (GameFactory.GetInstance().gamePlayModel.random_hb > 0) {
												gameObject.transform.Find ("GameUI").Find ("HongBao_Random").Find ("RandomNum_Label").GetComponent<UILabel> ().text = GameFactory.GetInstance().gamePlayModel.random_hb + string.Empty;
												gameObject.transform.Find ("ARGameUI").Find ("HongBao_Random").Find ("RandomNum_Label").GetComponent<UILabel> ().text = GameFactory.GetInstance().gamePlayModel.random_hb + string.Empty;
												TweenScale.Begin (gameObject.transform.Find ("GameUI").Find ("HongBao_Random").gameObject, 0.5f, new Vector3 (1, 1, 1));
												TweenScale.Begin (gameObject.transform.Find ("ARGameUI").Find ("HongBao_Random").gameObject, 0.5f, new Vector3 (1, 1, 1));
												random_hb_time = 3;
										} else {
												gameObject.transform.Find ("GameUI").Find ("HongBao_Random").localScale = new Vector3 (0, 0, 0);
												gameObject.transform.Find ("ARGameUI").Find ("HongBao_Random").localScale = new Vector3 (0, 0, 0);
										}
								}
								// Matchmaking modes show both player panels straight away and hide
								// the waiting label.
								free.SetActive (false);
								free_AR.SetActive (false);
								match.SetActive (true);
								match_AR.SetActive (true);
								match.transform.Find ("WaitOther_Label").gameObject.SetActive (false);
								match_AR.transform.Find ("WaitOther_Label").gameObject.SetActive (false);
								match.transform.Find ("OtherData").gameObject.SetActive (true);
								match_AR.transform.Find ("OtherData").gameObject.SetActive (true);
								// Each fill call returns early if its player is not downloaded
								// yet, which leaves its guard false. Update then retries it every
								// frame once changeUserCode is set.
								initMyData ();
								initOtherData ();
						}
						// reStart runs for every non-empty mode except a reconnect. The reconnect
						// flag is cleared only after this check, so the next initGame call is
						// treated as a fresh game.
						if (!GameFactory.GetInstance().gamePlayModel.joinReconnectRoomBool) {
								GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().reStart ();
						}
						if (GameFactory.GetInstance().gamePlayModel.joinReconnectRoomBool) {
								GameFactory.GetInstance().gamePlayModel.joinReconnectRoomBool = false;
						}
				}
		}

		/// <summary>
		/// Fills the free-mode panel for the local player in both trees, but only once
		/// playerModel.download is set. It has no guard and nothing in Update calls it, so if the
		/// data is not ready it does nothing until the next initGame. In AR mode the AR XuanQiu is
		/// hidden, and the TwentyThree panel is always hidden.
		/// </summary>
		public void initMyFreeData ()
		{
				if (GameFactory.GetInstance().playerModel.download) {
						Transform myDataObj = free.transform.Find ("MyData");
						Transform myDataObj_AR = free_AR.transform.Find ("MyData");
						GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead (GameFactory.GetInstance().playerModel, myDataObj.Find ("Head"));
						GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead (GameFactory.GetInstance().playerModel, myDataObj_AR.Find ("Head"));
						myDataObj.Find ("UserName").GetComponent<UILabel> ().text = GameFactory.GetInstance().playerModel.playerName;
						myDataObj_AR.Find ("UserName").GetComponent<UILabel> ().text = GameFactory.GetInstance().playerModel.playerName;
						if (GameFactory.GetInstance().isARMode) {
								myDataObj_AR.Find ("XuanQiu").gameObject.SetActive (false);
						}
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").gameObject.SetActive (false);
				}
		}

		/// <summary>
		/// Room variant of the local-data fill: it shows MyData and sets the head and name. Unlike
		/// initMyData it sets no player type and no guard, so repeated calls just rewrite the same
		/// values.
		/// </summary>
		public void initMyDataWait ()
		{
				if (GameFactory.GetInstance().playerModel.download) {
						match.transform.Find ("MyData").gameObject.SetActive (true);
						match_AR.transform.Find ("MyData").gameObject.SetActive (true);
						Transform myDataObj = match.transform.Find ("MyData");
						Transform myDataObj_AR = match_AR.transform.Find ("MyData");
						GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead (GameFactory.GetInstance().playerModel, myDataObj.Find ("Head"));
						GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead (GameFactory.GetInstance().playerModel, myDataObj_AR.Find ("Head"));
						myDataObj.Find ("UserName").GetComponent<UILabel> ().text = GameFactory.GetInstance().playerModel.playerName;
						myDataObj_AR.Find ("UserName").GetComponent<UILabel> ().text = GameFactory.GetInstance().playerModel.playerName;
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").gameObject.SetActive (false);
				}
		}

		/// <summary>
		/// Fills the local match panel once per game and decides the turn. A changeUserCode equal
		/// to the local uid makes this player the Batter; any other code, including an empty one,
		/// makes it a Match player. Change.LineFreeBall is set for the Batter only on a fresh game,
		/// so a reconnect keeps its earlier Change state.
		/// </summary>
		public void initMyData ()
		{
				if (GameFactory.GetInstance().playerModel.download && !initMyDataBool) {
						initMyDataBool = true;
						match.transform.Find ("MyData").gameObject.SetActive (true);
						match_AR.transform.Find ("MyData").gameObject.SetActive (true);
						Transform myDataObj = match.transform.Find ("MyData");
						Transform myDataObj_AR = match_AR.transform.Find ("MyData");
						GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead (GameFactory.GetInstance().playerModel, myDataObj.Find ("Head"));
						GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead (GameFactory.GetInstance().playerModel, myDataObj_AR.Find ("Head"));
						myDataObj.Find ("UserName").GetComponent<UILabel> ().text = GameFactory.GetInstance().playerModel.playerName;
						myDataObj_AR.Find ("UserName").GetComponent<UILabel> ().text = GameFactory.GetInstance().playerModel.playerName;
						//判断玩家类型
						if (GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals (GameFactory.GetInstance().playerModel.uid)) {
								GameFactory.GetInstance().playerType = PlayerType.Batter;
								if (!GameFactory.GetInstance().gamePlayModel.joinReconnectRoomBool) {
										GameFactory.GetInstance().change = Change.LineFreeBall;
								}
						} else {
								GameFactory.GetInstance().playerType = PlayerType.Match;
						}
						
						// Clears any rotation left on XuanQiu from an earlier game.
						myDataObj.Find ("XuanQiu").transform.localEulerAngles = Vector3.zero;
						myDataObj_AR.Find ("XuanQiu").transform.localEulerAngles = Vector3.zero;
				}
		}

		/// <summary>
		/// Fills the opponent panel once playerModelAnother.download is set. It also hides the
		/// waiting label that CreateRoom showed. The TwentyThree panel, which exists only in the
		/// GameUI tree, is shown only in a twentyThree room.
		/// </summary>
		public void initOtherData ()
		{
				if (GameFactory.GetInstance().playerModelAnother.download && !initOtherDataBool) {
						initOtherDataBool = true;
						match.transform.Find ("WaitOther_Label").gameObject.SetActive (false);
						match_AR.transform.Find ("WaitOther_Label").gameObject.SetActive (false);
						match.transform.Find ("OtherData").gameObject.SetActive (true);
						match_AR.transform.Find ("OtherData").gameObject.SetActive (true);
						Transform otherDataObj = match.transform.Find ("OtherData");
						Transform otherDataObj_AR = match_AR.transform.Find ("OtherData");
						GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead (GameFactory.GetInstance().playerModelAnother, otherDataObj.Find ("Head"));
						GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead (GameFactory.GetInstance().playerModelAnother, otherDataObj_AR.Find ("Head"));
						otherDataObj.Find ("UserName").GetComponent<UILabel> ().text = GameFactory.GetInstance().playerModelAnother.playerName;
						otherDataObj_AR.Find ("UserName").GetComponent<UILabel> ().text = GameFactory.GetInstance().playerModelAnother.playerName;
						
						otherDataObj.Find ("XuanQiu").transform.localEulerAngles = Vector3.zero;
						otherDataObj_AR.Find ("XuanQiu").transform.localEulerAngles = Vector3.zero;
						//20+3是否显示
						if (GameFactory.GetInstance().roomModel.roomType == MatchType.twentyThree) {
								gameObject.transform.Find ("GameUI").Find ("TwentyThree").gameObject.SetActive (true);
						} else {
								gameObject.transform.Find ("GameUI").Find ("TwentyThree").gameObject.SetActive (false);
						}
				}
		}

		/// <summary>
		/// StrikeBall runs first so that a press is read before any panel changes this frame.
		/// HitAnim scrolls the texture only outside AR mode and only while the hit texture is
		/// active.
		/// </summary>
		void Update ()
		{
				//打击
				StrikeBall ();
				if (GameFactory.GetInstance().isARMode) {
						gameUI = "ARGameUI";
				} else {
						if (hitSprite.activeSelf) {
								HitAnim ();
						}
						gameUI = "GameUI";
				}
				//网络状态
				if (!GameFactory.GetInstance().gamePlayModel.loginNetWork && !GameFactory.GetInstance().gamePlayModel.gameMode.Equals ("0")) {
						// Outside free mode ("0"), a lost login calls cannotConnect on every frame
						// for as long as the login stays lost.
						GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect ();
				}
				//红包
				if (GameFactory.GetInstance().gamePlayModel.roomStatusBool) {
						// roomStatusBool is a one-shot flag. Clearing it first means the two
						// SmartFox attribute requests and reStart run once each time it is raised.
						GameFactory.GetInstance().gamePlayModel.roomStatusBool = false;
						SmartFox.smartRoomAttribute (GameFactory.GetInstance().roomModel.roomNumber, "priority");
						SmartFox.smartUserAttribute (GameFactory.GetInstance().roomModel.roomNumber, GameFactory.GetInstance().playerModel.gameUserName);
						GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().reStart ();
				}
				//匹配优先开球
				if (!GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals (string.Empty)) {
						// Once changeUserCode is non-empty, the room toast is shown once, unless
						// initGame already showed its own. Both data fills are then retried every
						// frame; after their first success their guards make them return at once.
						if (!initToast) {
								initToast = true;
								if (GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals (GameFactory.GetInstance().playerModel.uid)) {
										GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast (StringConfig.JoinCreateRoomMyStart);
								} else {
										GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast (StringConfig.JoinCreateRoomOtherStart);
								}
						}   
						initMyData ();
						initOtherData ();
				}
				//加塞
				if (GameFactory.GetInstance().cueObj.activeSelf && GameFactory.GetInstance().selectBallNum != -1) {
						// jiasaiBool turns false when the cue is out and the selected ball lies
						// within three ball diameters of the cue ball. For example, with a
						// diameter of 0.05 the limit is 0.15, so a distance of 0.12 clears it. It
						// is true when there is no cue or selectBallNum is -1. While it is false,
						// the Stop child of Rotate_Button is shown.
						Vector3 _selectPos = GameFactory.GetInstance().ballDic [GameFactory.GetInstance().selectBallNum].transform.position;
						Vector3 _cueBallPos = GameFactory.GetInstance().ballDic [0].transform.position;
						float range = (_selectPos - _cueBallPos).magnitude;
						if (range < Config.ballDiameter * 3) {
								GameFactory.GetInstance().gamePlayModel.jiasaiBool = false;
						} else {
								GameFactory.GetInstance().gamePlayModel.jiasaiBool = true;
						}
				} else {
						GameFactory.GetInstance().gamePlayModel.jiasaiBool = true;
				}
				if (GameFactory.GetInstance().gamePlayModel.jiasaiBool) {
						gameObject.transform.Find (gameUI).Find ("Rotate_Button").Find ("Stop").gameObject.SetActive (false);
				} else {
						gameObject.transform.Find (gameUI).Find ("Rotate_Button").Find ("Stop").gameObject.SetActive (true);
				}
				//自由球权限
				if (GameFactory.GetInstance().playerType == PlayerType.Batter) {
						//持杆者
						if (GameFactory.GetInstance().playMode == PlayMode.ChooseBall) {
								// For the Batter in ChooseBall, the free-ball buttons appear only
								// when change is FreeBall or LineFreeBall. Their animation stops
								// while xuanDingObj is shown and plays while it is hidden. With
								// useCue 2 the hit texture is hidden while xuanDingObj is shown.
								// In any other Change state the buttons are left as they were.
								if (GameFactory.GetInstance().change == Change.FreeBall || GameFactory.GetInstance().change == Change.LineFreeBall) {
										if (GameFactory.GetInstance().xuanDingObj.activeSelf) {
												OnClick.instance.free_Button.SetActive (true);
												OnClick.instance.free_Button.transform.Find ("Free_Button_Sprite").GetComponent<AnimationSprite> ().isPlay = false;
												transform.Find ("ARGameUI").Find ("Free_Button").gameObject.SetActive (true);
												transform.Find ("ARGameUI").Find ("Free_Button").Find ("Background").GetComponent<AnimationSprite> ().isPlay = false;
												if (GameFactory.GetInstance().useCue == 2) {
														hitSprite.SetActive (false);
												}
										} else {
												OnClick.instance.free_Button.SetActive (true);
												OnClick.instance.free_Button.transform.Find ("Free_Button_Sprite").GetComponent<AnimationSprite> ().isPlay = true;
												transform.Find ("ARGameUI").Find ("Free_Button").gameObject.SetActive (true);
												transform.Find ("ARGameUI").Find ("Free_Button").Find ("Background").GetComponent<AnimationSprite> ().isPlay = true;
												if (GameFactory.GetInstance().useCue == 2) {
														hitSprite.SetActive (true);
												}
										}
								}
						} else {
								// Leaving ChooseBall always hides the Batter's free-ball buttons
								// in both trees.
								OnClick.instance.free_Button.SetActive (false);
								transform.Find ("ARGameUI").Find ("Free_Button").gameObject.SetActive (false);
						}
				} else if (GameFactory.GetInstance().playerType == PlayerType.Free) {
						//自由人
						if (GameFactory.GetInstance().playMode == PlayMode.ChooseBall) {
								// A Free player gets the buttons in ChooseBall whatever the Change
								// state. With useCue 2, the hit texture is the opposite of
								// xuanDingObj's visibility.
								OnClick.instance.free_Button.SetActive (true);
								transform.Find ("ARGameUI").Find ("Free_Button").gameObject.SetActive (true);
						} else {
								OnClick.instance.free_Button.SetActive (false);
								transform.Find ("ARGameUI").Find ("Free_Button").gameObject.SetActive (false);
						}
						if (GameFactory.GetInstance().useCue == 2) {
								if (GameFactory.GetInstance().xuanDingObj.activeSelf) {
										hitSprite.SetActive (false);
								} else {
										hitSprite.SetActive (true);
								}
						}
				} else {
						//观众
						OnClick.instance.free_Button.SetActive (false);
						// Any other player type never sees the free-ball buttons.
						transform.Find ("ARGameUI").Find ("Free_Button").gameObject.SetActive (false);
				}
				//hongbao
				if (random_hb_time > 0) {
						// Once random_hb_time reaches zero or less, any active HongBao_Random
						// panel is collapsed to zero scale on every frame. With the starting value
						// of 3 this happens about three seconds after initGame.
						random_hb_time -= Time.deltaTime;
				} else {
						if (gameObject.transform.Find ("GameUI").Find ("HongBao_Random").gameObject.activeSelf) {
								gameObject.transform.Find ("GameUI").Find ("HongBao_Random").localScale = new Vector3 (0, 0, 0);
						}
						if (gameObject.transform.Find ("ARGameUI").Find ("HongBao_Random").gameObject.activeSelf) {
								gameObject.transform.Find ("ARGameUI").Find ("HongBao_Random").localScale = new Vector3 (0, 0, 0);
						}
				}
				// The twenty-three panel updates every frame in that room type, including in AR
				// mode, although its objects live under GameUI.
				if (GameFactory.GetInstance().roomModel.roomType == MatchType.twentyThree) {
						twentyThreeUpDate ();
				}
		}
		
		//UI事件响应
		public void UIActive (GameObject obj)
		{
				// Dispatches on the clicked object's name; names not listed do nothing. The three
				// head buttons open PlayerInfo for the local or the opposing player only when
				// GameStatus reports a connection and login is set. They record the page to return
				// to and hide the active tree. Otherwise cannotConnect runs.
				switch (obj.name) {
				case "MyHead_Button":
						if (GameStatus.NetWorkStatus () && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
								GameFactory.GetInstance().playerModelInfo = GameFactory.GetInstance().playerModel;
								GameFactory.GetInstance().otherUI.SetActive (true);
								GameFactory.GetInstance().otherUI.transform.Find ("PlayerInfo").gameObject.SetActive (true);
								GameFactory.GetInstance().gamePlayModel.playerInfo_before = PageMode.GamePlay_Match;
								if (GameFactory.GetInstance().isARMode) {
										GameFactory.GetInstance().gameUI.transform.Find ("ARGameUI").gameObject.SetActive (false);
								} else {
										GameFactory.GetInstance().gameUI.transform.Find ("GameUI").gameObject.SetActive (false);
								}
						} else {
								GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect ();
						}
						break;
				case "OtherHead_Button":
						if (GameStatus.NetWorkStatus () && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
								GameFactory.GetInstance().playerModelInfo = GameFactory.GetInstance().playerModelAnother;
								GameFactory.GetInstance().otherUI.SetActive (true);
								GameFactory.GetInstance().otherUI.transform.Find ("PlayerInfo").gameObject.SetActive (true);
								GameFactory.GetInstance().gamePlayModel.playerInfo_before = PageMode.GamePlay_Match;
								if (GameFactory.GetInstance().isARMode) {
										GameFactory.GetInstance().gameUI.transform.Find ("ARGameUI").gameObject.SetActive (false);
								} else {
										GameFactory.GetInstance().gameUI.transform.Find ("GameUI").gameObject.SetActive (false);
								}
						} else {
								GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect ();
						}
						break;
				case "MyHeadFree_Button":
						if (GameStatus.NetWorkStatus () && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
								GameFactory.GetInstance().playerModelInfo = GameFactory.GetInstance().playerModel;
								GameFactory.GetInstance().otherUI.SetActive (true);
								GameFactory.GetInstance().otherUI.transform.Find ("PlayerInfo").gameObject.SetActive (true);
								GameFactory.GetInstance().gamePlayModel.playerInfo_before = PageMode.GamePlay_Free;
								if (GameFactory.GetInstance().isARMode) {
										GameFactory.GetInstance().gameUI.transform.Find ("ARGameUI").gameObject.SetActive (false);
								} else {
										GameFactory.GetInstance().gameUI.transform.Find ("GameUI").gameObject.SetActive (false);
								}
						} else {
								GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect ();
						}
						break;
				// Opens the expression picker in both trees at once; ExpressiOnClick closes both.
				case "Expression_Button":
						expression.SetActive (true);
						expression_AR.SetActive (true);
						break;
				// Closes DisconnectionHints, which exists only in the GameUI tree.
				case "Get_Button":
						transform.Find ("GameUI").Find ("DisconnectionHints").gameObject.SetActive (false);
						break;
				}
		}
		//表情
		public void ExpressiOnClick (GameObject _obj)
		{
				// The name is kept in the field because the send call reads it back through
				// GameFactory.gameUI's GameUI component.
				expressionName = _obj.name;
				// With expressionBool set, the expression plays locally straight away, even when
				// offline, and is sent to the opponent's uid when connected. Without it, only an
				// availability request is sent. A connected send also shows the wait indicator.
				// Both pickers close in every case.
				if (GameFactory.GetInstance().expressionBool) {
						StartCoroutine (ShowExpression (true, expressionName));
						if (GameStatus.NetWorkStatus () && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
								GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack ();
								SmartFox.smartSendExpression ("emoticon_send_events", GameFactory.GetInstance().gameUI.GetComponent<GameUI>().expressionName, GameFactory.GetInstance().playerModelAnother.uid, "1");
						} else {
								GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect ();
						}
				} else {
						if (GameStatus.NetWorkStatus () && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
								GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack ();
								SmartFox.smartExtension ("emoticon_if_available_events", string.Empty, string.Empty);
						} else {
								GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect ();
						}
				}
				expression.SetActive (false);
				expression_AR.SetActive (false);
		}

		public void showBuyExpression ()
		{
				GameFactory.GetInstance().buyToApp.transform.Find ("BuyExpression").gameObject.SetActive (true);
		}

		/// <summary>
		/// Grows the chosen sprite from zero scale while raising its alpha, in steps of 0.1 every
		/// 0.05 s; float rounding at the 1.1 bound gives eleven or twelve steps. It then holds for
		/// 2 s and hides the sprite by zero scale and zero alpha. Callers pass _isMe false to show
		/// the opponent's expression on expression_It.
		/// </summary>
		public IEnumerator ShowExpression (bool _isMe, string _expresssionName)
		{
				if (_isMe) {
						expression_Me.GetComponent<UISprite> ().spriteName = _expresssionName;
						for (float i = 0f; i <= 1.1f; i += 0.1f) {
								expression_Me.localScale = new Vector3 (i, i, i);
								expression_Me.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, i);
								yield return new WaitForSeconds (0.05f);
						}
						yield return new WaitForSeconds (2f);
						expression_Me.localScale = Vector3.zero;
						expression_Me.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0f);
				} else {
						expression_It.GetComponent<UISprite> ().spriteName = _expresssionName;
						for (float i = 0f; i <= 1.1f; i += 0.1f) {
								expression_It.localScale = new Vector3 (i, i, i);
								expression_It.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, i);
								yield return new WaitForSeconds (0.05f);
						}
						yield return new WaitForSeconds (2f);
						expression_It.localScale = Vector3.zero;
						expression_It.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0f);
				}  
		}
		//IM聊天
		public void ReceiveChatMessage (bool _isMe, string _message)
		{
				// Picks the chat root of the visible tree, starts the bubble coroutine, then sets
				// the text. The bubble sprite is the label width plus 5; a 120-wide label gives a
				// 125-wide bubble. The coroutine runs up to its first wait before the text is
				// assigned.
				Transform obj;
				if (!GameFactory.GetInstance().isARMode) {
						obj = imObj;
				} else {
						obj = imObj_AR;
				}
				if (_isMe) {
						StartCoroutine (ShowOrCloseIm (_isMe, obj));
						obj.Find ("Me").Find ("Label").GetComponent<UILabel> ().text = _message;
						obj.Find ("Me").Find ("Label").GetComponent<UILabel> ().keepCrispWhenShrunk = UILabel.Crispness.OnDesktop;
						obj.Find ("Me").GetComponent<UISprite> ().width = obj.Find ("Me").Find ("Label").GetComponent<UILabel> ().width + 5;
				} else {
						StartCoroutine (ShowOrCloseIm (_isMe, obj));
						obj.Find ("It").Find ("Label").GetComponent<UILabel> ().text = _message;
						obj.Find ("It").Find ("Label").GetComponent<UILabel> ().keepCrispWhenShrunk = UILabel.Crispness.OnDesktop;
						obj.Find ("It").GetComponent<UISprite> ().width = obj.Find ("It").Find ("Label").GetComponent<UILabel> ().width + 5;
				}
		}
		
		/// <summary>
		/// Scales the bubble up in steps of 0.1, 0.01 s apart, then forces the scale to exactly 1
		/// to absorb float drift. After 2 s it fades the alpha down from 1 in 0.1 steps, collapses
		/// the scale and restores full alpha, so the next message starts opaque.
		/// </summary>
		IEnumerator ShowOrCloseIm (bool _isMe, Transform _obj)
		{
				if (_isMe) {
						for (float i = 0f; i <= 1f; i += 0.1f) {
								_obj.Find ("Me").localScale = new Vector3 (i, i, i);
								yield return new WaitForSeconds (0.01f);
						}
						_obj.Find ("Me").localScale = new Vector3 (1, 1, 1);
						yield return new WaitForSeconds (2f);
						for (float i = 1f; i > 0f; i -= 0.1f) {
								_obj.Find ("Me").GetComponent<UISprite> ().color = new Color (1, 1, 1, i);
								yield return new WaitForSeconds (0.01f);
						}
						_obj.Find ("Me").localScale = Vector3.zero;
						_obj.Find ("Me").GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);
				} else {
						for (float i = 0f; i <= 1f; i += 0.1f) {
								_obj.Find ("It").localScale = new Vector3 (i, i, i);
								yield return new WaitForSeconds (0.01f);
						}
						_obj.Find ("It").localScale = new Vector3 (1, 1, 1);
						yield return new WaitForSeconds (2f);
						for (float i = 1f; i > 0f; i -= 0.1f) {
								_obj.Find ("It").GetComponent<UISprite> ().color = new Color (1, 1, 1, i);
								yield return new WaitForSeconds (0.01f);
						}
						_obj.Find ("It").localScale = Vector3.zero;
						_obj.Find ("It").GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);
				} 
		}
		//左右手方向
		public void leftHand ()
		{
				// Left-hand layout for both trees. Shows the shou hand model on xuanDingObj and
				// hides shou_L. The Menu_Sprite position here is the same one initGame restores,
				// so a new game starts in this layout's menu spot.
				gameObject.transform.Find ("GameUI").Find ("BackHomePage_Button").localPosition = new Vector3 (-290, -594, 0);
				gameObject.transform.Find ("GameUI").Find ("BackHomePage_Button").Find ("Background").eulerAngles = new Vector3 (0, 180, 0);
				gameObject.transform.Find ("GameUI").Find ("Expression_Button").localPosition = new Vector3 (290, -594, 0);
				gameObject.transform.Find ("GameUI").Find ("Rotate_Button").localPosition = new Vector3 (160, -594, 0);
				gameObject.transform.Find ("GameUI").Find ("Menu_Button").localPosition = new Vector3 (-290, -594, 0);
				gameObject.transform.Find ("GameUI").Find ("Menu_Button").localEulerAngles = Vector3.zero;
				gameObject.transform.Find ("GameUI").Find ("Menu_Sprite").localPosition = new Vector3 (-486, -554, 0);
				gameObject.transform.Find ("GameUI").Find ("Free_Button").localPosition = new Vector3 (290, -480, 0);
				gameObject.transform.Find ("GameUI").Find ("Prompt_Sprite").Find ("Label").localPosition = new Vector3 (90, -7, 0);
				GameFactory.GetInstance().xuanDingObj.transform.Find ("shou").gameObject.SetActive (true);
				GameFactory.GetInstance().xuanDingObj.transform.Find ("shou_L").gameObject.SetActive (false);

				transform.Find ("ARGameUI").Find ("Free_Button").localPosition = new Vector3 (270, -400, 0);
				transform.Find ("ARGameUI").Find ("Free_Button").localEulerAngles = Vector3.zero;
				transform.Find ("ARGameUI").Find ("Rotate_Button").localPosition = new Vector3 (-270, -580, 0);
				transform.Find ("ARGameUI").Find ("Menu_Button").localPosition = new Vector3 (270, -580, 0);
				transform.Find ("ARGameUI").Find ("Menu_Button").localEulerAngles = Vector3.zero;
		}

		public void rightHand ()
		{
				// Mirror of leftHand: most x offsets change sign, and Menu_Button, Free_Button and
				// the back button art are turned 180 degrees about Y. The Prompt label moves to
				// -61 rather than -90, and shou_L replaces shou.
				gameObject.transform.Find ("GameUI").Find ("BackHomePage_Button").localPosition = new Vector3 (290, -594, 0);
				gameObject.transform.Find ("GameUI").Find ("BackHomePage_Button").Find ("Background").eulerAngles = new Vector3 (0, 0, 0);
				gameObject.transform.Find ("GameUI").Find ("Expression_Button").localPosition = new Vector3 (-290, -594, 0);
				gameObject.transform.Find ("GameUI").Find ("Rotate_Button").localPosition = new Vector3 (-160, -594, 0);
				gameObject.transform.Find ("GameUI").Find ("Menu_Button").localPosition = new Vector3 (290, -594, 0);
				gameObject.transform.Find ("GameUI").Find ("Menu_Button").localEulerAngles = new Vector3 (0, 180, 0);
				gameObject.transform.Find ("GameUI").Find ("Menu_Sprite").localPosition = new Vector3 (486, -554, 0);
				gameObject.transform.Find ("GameUI").Find ("Free_Button").localPosition = new Vector3 (-290, -480, 0);
				gameObject.transform.Find ("GameUI").Find ("Prompt_Sprite").Find ("Label").localPosition = new Vector3 (-61, -7, 0);
				GameFactory.GetInstance().xuanDingObj.transform.Find ("shou").gameObject.SetActive (false);
				GameFactory.GetInstance().xuanDingObj.transform.Find ("shou_L").gameObject.SetActive (true);

				transform.Find ("ARGameUI").Find ("Free_Button").localPosition = new Vector3 (-270, -400, 0);
				transform.Find ("ARGameUI").Find ("Free_Button").localEulerAngles = new Vector3 (0, 180, 0);
				transform.Find ("ARGameUI").Find ("Rotate_Button").localPosition = new Vector3 (270, -580, 0);
				transform.Find ("ARGameUI").Find ("Menu_Button").localPosition = new Vector3 (-270, -580, 0);
				transform.Find ("ARGameUI").Find ("Menu_Button").localEulerAngles = new Vector3 (0, 180, 0);
		}
		
		public void twentyThreeUpDate ()
		{
				//我是轮次图标
				switch (GameFactory.GetInstance().gamePlayModel.twentyThreeCurrentRound) {
				// twentyThreeCurrentRound values 0 to 4 select round icons 1 to 5. Any other value
				// leaves the last icon in place.
				case 0://1轮
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("Round_Num").GetComponent<UISprite> ().spriteName = "twentythree_round_1";
						break;
				case 1://2轮
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("Round_Num").GetComponent<UISprite> ().spriteName = "twentythree_round_2";
						break;
				case 2://3轮
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("Round_Num").GetComponent<UISprite> ().spriteName = "twentythree_round_3";
						break;
				case 3://4轮
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("Round_Num").GetComponent<UISprite> ().spriteName = "twentythree_round_4";
						break;
				case 4://5轮
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("Round_Num").GetComponent<UISprite> ().spriteName = "twentythree_round_5";
						break;
				}
				//我
				if (GameFactory.GetInstance().playerModel.twentyThreeFractionBefore == 0) {
						// A Before value of 0 resets the local bar to empty.
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("MyFraction_Pro").GetComponent<UIProgressBar> ().value = GameFactory.GetInstance().playerModel.twentyThreeFractionBefore / 23;
				}
				if (GameFactory.GetInstance().playerModel.twentyThreeFractionBefore < GameFactory.GetInstance().playerModel.twentyThreeFraction) {
						GameFactory.GetInstance().gamePlayModel.twentyThreeAnim = false;
						// Before climbs toward twentyThreeFraction by 0.2 per frame, so a score of
						// 7 takes about 35 frames; the bar shows Before divided by 23. Before can
						// end up to 0.2 above the score. twentyThreeAnim stays cleared while
						// either climb is running.
						GameFactory.GetInstance().playerModel.twentyThreeFractionBefore += 0.2f;
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("MyFraction_Pro").GetComponent<UIProgressBar> ().value = GameFactory.GetInstance().playerModel.twentyThreeFractionBefore / 23;
				}
				if (GameFactory.GetInstance().playerModel.twentyThreeFraction < 23) {//小于23
						// Below 23 the label shows Before truncated to an int, so the number
						// counts up with the bar on a blue background. At exactly 23, or above it,
						// fixed text appears on red instead.
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("MyFraction_Num").GetComponent<UILabel> ().text = (int)GameFactory.GetInstance().playerModel.twentyThreeFractionBefore + string.Empty;
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("MyFraction_Num").Find ("Bg").GetComponent<UISprite> ().spriteName = "blue";
				} else if (GameFactory.GetInstance().playerModel.twentyThreeFraction == 23) {
						//等于23
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("MyFraction_Num").GetComponent<UILabel> ().text = "满";
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("MyFraction_Num").Find ("Bg").GetComponent<UISprite> ().spriteName = "red";
				} else if (GameFactory.GetInstance().playerModel.twentyThreeFraction > 23) {
						//大于23
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("MyFraction_Num").GetComponent<UILabel> ().text = "爆";
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("MyFraction_Num").Find ("Bg").GetComponent<UISprite> ().spriteName = "red";
				}
				//对手
		
				if (GameFactory.GetInstance().playerModelAnother.twentyThreeFractionBefore == 0) {
						// The opponent bar is set from twentyThreeFraction itself, so it jumps
						// straight to the final value; only the opponent's label counts up through
						// Before.
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("OtherFraction_Pro").GetComponent<UIProgressBar> ().value = GameFactory.GetInstance().playerModelAnother.twentyThreeFraction / 23f;
				}
				if (GameFactory.GetInstance().playerModelAnother.twentyThreeFractionBefore < GameFactory.GetInstance().playerModelAnother.twentyThreeFraction) {
						GameFactory.GetInstance().gamePlayModel.twentyThreeAnim = false;
						GameFactory.GetInstance().playerModelAnother.twentyThreeFractionBefore += 0.2f;
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("OtherFraction_Pro").GetComponent<UIProgressBar> ().value = GameFactory.GetInstance().playerModelAnother.twentyThreeFraction / 23f;
				}
				if (GameFactory.GetInstance().playerModelAnother.twentyThreeFraction < 23) {//小于23
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("OtherFraction_Num").GetComponent<UILabel> ().text = (int)GameFactory.GetInstance().playerModelAnother.twentyThreeFractionBefore + string.Empty;
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("OtherFraction_Num").Find ("Bg").GetComponent<UISprite> ().spriteName = "blue";
				} else if (GameFactory.GetInstance().playerModelAnother.twentyThreeFraction == 23) {
						//等于23
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("OtherFraction_Num").GetComponent<UILabel> ().text = "满";
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("OtherFraction_Num").Find ("Bg").GetComponent<UISprite> ().spriteName = "red";
				} else if (GameFactory.GetInstance().playerModelAnother.twentyThreeFraction > 23) {
						//大于23
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("OtherFraction_Num").GetComponent<UILabel> ().text = "爆";
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("OtherFraction_Num").Find ("Bg").GetComponent<UISprite> ().spriteName = "red";
				}
				// When both climbs have finished and twentyThreeAnim is false, waitGameOver is
				// started, and it raises the flag one second later.
				if (GameFactory.GetInstance().playerModel.twentyThreeFractionBefore >= GameFactory.GetInstance().playerModel.twentyThreeFraction && GameFactory.GetInstance().playerModelAnother.twentyThreeFractionBefore >= GameFactory.GetInstance().playerModelAnother.twentyThreeFraction && !GameFactory.GetInstance().gamePlayModel.twentyThreeAnim) {
						StartCoroutine (waitGameOver ());
				}
				if (GameFactory.GetInstance().playerModelAnother.twentyThreeFraction < 23) {
						// Under 23, this writes the opponent label again with the same truncated
						// Before value as the branch above.
						gameObject.transform.Find ("GameUI").Find ("TwentyThree").Find ("OtherFraction_Num").GetComponent<UILabel> ().text = (int)GameFactory.GetInstance().playerModelAnother.twentyThreeFractionBefore + string.Empty;
				}
		}
			
		/// <summary>
		/// Raises twentyThreeAnim one second after it starts. That ends the start condition in
		/// twentyThreeUpDate until a climb clears the flag again.
		/// </summary>
		IEnumerator waitGameOver ()
		{
				yield return new WaitForSeconds (1f);
				GameFactory.GetInstance().gamePlayModel.twentyThreeAnim = true;
		}


		//游标数值刷新
		void HitAnim ()
		{
				// Moves the UV rect by one fifth of the texture height per second and wraps it at
				// 1, so one full scroll takes 5 seconds. This happens only for Batter or Free
				// players.
				if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Free) {
						hitY += Time.deltaTime / 5.0f;
						hitY = Mathf.Repeat (hitY, 1f);
						hitSprite.GetComponent<UITexture> ().uvRect = new Rect (0, hitY, 1, 1);
				}
		}

		//打击
		void StrikeBall ()
		{
				// No stroke input in AR mode, while the hit texture is hidden, while xuanDingObj
				// is shown or the cue is hidden, or while OnClick reports a strike in progress.
				if (GameFactory.GetInstance().isARMode) {
						return;
				}
				if (!hitSprite.activeSelf) {
						return;
				}
				if (GameFactory.GetInstance().xuanDingObj.activeSelf || !GameFactory.GetInstance().cueObj.activeSelf) {
						return;
				}
				if (OnClick.instance.isStriking) {
						return;
				}
				if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Free) {
						if (GameFactory.GetInstance().useCue == 2) {
								// A press starts a stroke only in the bottom third of the screen
								// and between 10/27 and 17/27 of its width. These use integer
								// math: on a 1080 by 1920 screen the zone is x from 400 to 680 and
								// y below 640.
								if (Input.GetMouseButtonDown (0)) {
										if (Input.mousePosition.y < Screen.height / 3) {
												if (Input.mousePosition.x > Screen.width * 10 / 27 && Input.mousePosition.x < Screen.width * 17 / 27) {
														// Starting a stroke switches playMode to StrikeBall,
														// sets isReadHit, zeroes the gauge and asks
														// GestureController for the gesture.
														isStrike = true;
														GameFactory.GetInstance().playMode = PlayMode.StrikeBall;
														GameFactory.GetInstance().isReadHit = true;			
														downMouse = Input.mousePosition;
														liDu_Sprite.SetActive (true);
														liDu_Sprite.transform.Find ("LiDu_Sprite").GetComponent<UISprite> ().fillAmount = 0;				
														GestureController.instance.ChooseGesture ();
												}
										}
								}
								if (Input.GetMouseButton (0)) {
										if (!isStrike) {
												return;
										}
										// Power grows as the pointer moves down from the press
										// point, so 200 pixels down gives 0.5. Moving above the
										// press point gives negative values, and neither the fill
										// nor hit_vale is clamped here.
										float y = downMouse.y - Input.mousePosition.y;
										liDu_Sprite.transform.Find ("LiDu_Sprite").GetComponent<UISprite> ().fillAmount = y / 400;						
										hit_vale = y / 400;
								}
								if (Input.GetMouseButtonUp (0)) {
										if (!isStrike) {
												return;
										}
										// Releasing at or above the press height cancels the
										// stroke and returns to ChooseBall.
										if (Input.mousePosition.y >= downMouse.y) {
												isStrike = false;
												GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
												GestureController.instance.closeHand ();
												GameFactory.GetInstance().isReadHit = false;
										} else {
												// The force is hit_vale times 70 when serveCueBall
												// is set and times 120 when it is not, capped at
												// that scale. With a scale of 120, a 200-pixel drag
												// gives 60, and a 600-pixel drag gives 180, which is
												// capped to 120.
												int forceScale = 70;
												if (!GameFactory.GetInstance().gamePlayModel.serveCueBall) {
														forceScale = 120;
												}
												float _strikeForce = hit_vale * forceScale;
												if (_strikeForce > forceScale) {
														_strikeForce = forceScale;
												}
												GameFactory.GetInstance().onClickObj.GetComponent<OnClick>().strike (_strikeForce);
										}
										// The gauge is hidden on every release that gets past the
										// isStrike check, whether the stroke was cancelled or
										// struck.
										liDu_Sprite.SetActive (false);
								}
						} 
				}
		}
}
