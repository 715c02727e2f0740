/*
 * Handles string callbacks from the SmartFox networking layer and the native side, then updates
 * the shared state on the GameFactory singleton and its models. Almost every handler first calls
 * InitGame.hideWaitSmartCallBack, then either hands the payload to a JsonParse routine or sends a
 * follow-up request through SmartFox. Login runs as a chain of steps: a successful connection
 * sends the login, a successful login resets initPlayerModel and requests configuration and coin
 * data, and the first user-attribute message parses the player and joins the "lobby" room. Most
 * requests are sent only when GameStatus.NetWorkStatus() and gamePlayModel.loginNetWork are both
 * true, and InitGame.cannotConnect runs otherwise. Two handlers do not run at once: they add a
 * [method name, message] list to smartFoxCallBackQueue, and SmartFoxCallBackExecutable holds the
 * static methods that carry out that deferred work.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class SmartFoxCallBack : MonoBehaviour
{
	//与服务器连接
	public void smartCallbackConnection(string boolString) {
		// Only the exact string "true" counts as a successful connection; "True", an empty string
		// or any other text marks the network as not connected, and a null argument would throw at
		// Equals.
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		if (boolString.Equals ("true")) {
			// The login goes out only after the connection succeeds, with an empty second
			// argument, the zone from Config.zoon and the stored token; connectionNetWork is set
			// after the call is made.
			SmartFox.smartLogin (GameFactory.GetInstance ().playerModel.gameUserName, string.Empty, Config.zoon, GameFactory.GetInstance ().playerModel.token);
			GameFactory.GetInstance ().gamePlayModel.connectionNetWork = true;
		} else {
			GameFactory.GetInstance ().gamePlayModel.connectionNetWork = false;
		}
	}

	//掉线重连状态
	public void smartCallbackReconnection(string message) {
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		// Only these three exact status strings change loginNetWork: RETRY and LOST clear it and
		// RESUME sets it. Any other message leaves the flag as it was.
		switch (message) {
		case "CONNECTION_RETRY":
			GameFactory.GetInstance ().gamePlayModel.loginNetWork = false;
			break;
		case "CONNECTION_RESUME":
			GameFactory.GetInstance ().gamePlayModel.loginNetWork = true;
			break;
		case "CONNECTION_LOST":
			GameFactory.GetInstance ().gamePlayModel.loginNetWork = false;
			break;
		}
	}

	//与服务器登陆
	public void smartCallbackLogin(string boolString) {
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		// On success, gamePlayModel.gamePlayModel() runs before the flags are set. initPlayerModel
		// is cleared so that the next smartCallbackUserAttribute parses the player and joins the
		// lobby once. The four extension requests then go out in a fixed order.
		if (boolString.Equals ("true")) {
			GameFactory.GetInstance ().gamePlayModel.gamePlayModel ();
			GameFactory.GetInstance ().gamePlayModel.callbackLoginBool = true;
			GameFactory.GetInstance ().gamePlayModel.loginNetWork = true;
			GameFactory.GetInstance ().initPlayerModel = false;
			SmartFox.addUserVariable ("token", GameFactory.GetInstance ().playerModel.token);

			SmartFox.smartExtension ("get_configuration_value", string.Empty, string.Empty);
			// LoginMode is set before get_gold_and_yb_Info is sent, and onResume sets ResumeMode
			// before sending the same request. The two paths therefore leave a different mode in
			// place while that request is pending.
			GameFactory.GetInstance ().gamePlayModel.gameNeedCoin = GameNeedCoin.LoginMode;
			GameFactory.GetInstance ().gamePlayModel.useCoinButton = UseCoinButton.Login_Button;
			SmartFox.smartExtension("getting_started_guidance", "type", "select");
			SmartFox.smartExtension ("get_gold_and_yb_Info", string.Empty, string.Empty);
			SmartFox.smartExtension ("lobby_events", "lobby_type", "3");
		} else {
			// callbackLoginBool is set to true on failure as well, so it records that a login
			// answer arrived, not that the login succeeded; loginNetWork alone carries the result.
			GameFactory.GetInstance ().gamePlayModel.callbackLoginBool = true;
			GameFactory.GetInstance ().gamePlayModel.loginNetWork = false;
		}
	}

	//加入房间状态
	public void smartCallbackRoomJoin(string roomName) {
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		// An empty room name does nothing beyond hiding the wait. The checks run in order: a match
		// room type sends "match", the activity room sends a team match, "lobby" asks for the
		// user's room name, and any other name is acted on only while joinReconnectRoomBool is
		// set.
		if (!roomName.Equals (string.Empty)) {
			// The names are compared with the enum members' ToString text, so for example the room
			// must be named exactly "hb_room" to match MatchType.hb_room. roomNumber is stored
			// after the request is sent.
			if (roomName.Equals (MatchType.integral_room.ToString ()) || roomName.Equals (MatchType.hb_room.ToString ())) {
				SmartFox.smartExtension ("match", "gameType", roomName);
				GameFactory.GetInstance ().roomModel.roomNumber = roomName;
			} else if (roomName.Equals (MatchType.activity_room.ToString ())) {
				SmartFox.smartMatchActivity ("team_math", GameFactory.GetInstance ().playerModel.team_code);
				GameFactory.GetInstance ().roomModel.roomNumber = roomName;
			} else if (roomName.Equals ("lobby")) {
				SmartFox.smartUserRoomName (GameFactory.GetInstance ().playerModel.gameUserName);
			} else if (GameFactory.GetInstance ().gamePlayModel.joinReconnectRoomBool) {
				GameFactory.GetInstance ().roomModel.roomNumber = roomName;
				SmartFox.smartServer ("get_db_user_Info", GameFactory.GetInstance ().roomModel.roomNumber, "userName", GameFactory.GetInstance ().playerModel.uid);
			}
		}
	}

	//加入lobby状态
	public bool smartCallbackUserRoom(string boolString) {
		// Returns true only for the exact string "true"; any other text returns false.
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		if (boolString.Equals ("true")) {
			return true;
		}
		return false;
	}

	//公共消息
	public string smartCallbackPublicMessage(string message) {
		// Passes the message through unchanged after hiding the wait.
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		return message;
	}

	//匹配响应
	public bool smartCallbackMatchResponse(string message) {
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		// The result is always false, whatever the parse does with the message.
		JsonParse.matchRequest (message);
		return false;
	}

	//倒计时响应
	public void smartCallbackCountTimeResponse(string message) {
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		JsonParse.countTimeJson (message);
	}

	//自定义服务器返回
	public string smartCallbackExtensionResponse(string json) {
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		return json;
	}

	//添加房间
	public void smartCallbackRoomAdd(string boolString) {
		// The argument is ignored; this callback only hides the wait.
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
	}

	//房间属性
	public void smartCallbackRoomAttribute(string attribute) {
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		JsonParse.roomAttribute (attribute);
	}

	//用户属性
	public void smartCallbackUserAttribute(string attribute) {
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		// The guard makes this run once per login: smartCallbackLogin clears initPlayerModel and
		// this branch sets it after parsing into playerModel. Later attribute messages only hide
		// the wait.
		if(!GameFactory.GetInstance ().initPlayerModel) {
			JsonParse.userAttribute(GameFactory.GetInstance().playerModel, attribute);
			SmartFox.smartJoinReconnectRoom("lobby");
			GameFactory.GetInstance().initPlayerModel = true; 
			GameFactory.GetInstance().gamePlayModel.loginOneMsg = true;
		}
	}

	public void smartCallbackOtherUserAttribute(string attribute) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		// This handler fills playerModelAnother, the opponent's model, instead of playerModel, and
		// it does not check initPlayerModel.
		JsonParse.userAttribute(GameFactory.GetInstance().playerModelAnother, attribute);
		GameFactory.GetInstance().gamePlayModel.matchOtherMessage = true;
	}

	//他人用户属性
	public void smartCallbackPlayerUserAttribute(string attribute) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.playerUserAttribute(attribute);
	}

	//更新房间时间
	public void smartCallbackUpdateRoomTime(string time) {
	}

	//房间服务器消息
	public void smartCallbackServer(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.serverMessage(message);
	}

	public void smartCallbackSpectatorServer(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.spectatorServerMessage(message);
	}

	public void smartCallbackMode(string mode) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.returnMode(mode);
	}

	public void smartCallbackRoundOver(string roundOver) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.returnRoundOver(roundOver);
	}

	public void smartCallbackGameOver(string gameOver) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.returnGameOver(gameOver);
	}

	public void smartCallbackSpectatorGameOver(string gameOver) {
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		JsonParse.returnSpectatorGameOver (gameOver);
	}

	//创建房间回调
	public void smartCallbackCreateRoom(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.createRoom(message);
	}

	public void smartCallbackCreateMemoryRoom(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.createMemoryRoom(message);
	}

	//加入私人房间
	public void smartCallbackJoinPrivateRoom(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.joinPrivateRoom(message);
	}

	//换手消息
	public void smartCallbackChangeStrikeUser(string message) {
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().hideWaitSmartCallBack ();
		JsonParse.changeStrikeUser (message);
	}

	//重连对手信息
	public void smartCallbackReconnectOtherInfo(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.reconnectOtherInfo(message);
		// The attribute request uses roomModel.roomNumber, so that value must already be set, for
		// example by the reconnect branch of smartCallbackRoomJoin.
		SmartFox.smartRoomAttribute(GameFactory.GetInstance().roomModel.roomNumber, SmartFoxType.reconnectInfo.ToString());
	}

	//再来一局
	public void smartCallbackAgainGame(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.againGame(message);
	}

	//历史战绩
	public void smartCallbackHistoryInfo(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.historyInfo(message);
	}

	//成就,实力点，级别
	public void smartCallbackBattleinfo(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.battleinfo(message);
	}

	//关注
	public void smartCallbackFollow(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.follow(message);
	}

	public void smartCallbackConfigValue(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.configValue(message);
	}

	//金币,元宝数量
	public void smartCallbackCoinValue(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.coinValue(message);
	}

	//验证token
	public void smartCallbackValidation_token(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.validation_token(message);
	}

	public void smartCallbackFollowList(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.followList(message);
	}

	//判断断线重连时是否已不在房间
	public void smartCallbackHasRoomName(string roomName) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		// "NoName" or an empty name means there is no room to return to, so reconnect_on_loss is
		// sent instead. For a real name, joinReconnectRoomBool is set before the join so that
		// smartCallbackRoomJoin's last branch accepts a room name it otherwise would not
		// recognise.
		if(GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
			if(roomName.Equals("NoName") || roomName.Equals(string.Empty)) {
				SmartFox.smartExtension("reconnect_on_loss", string.Empty, string.Empty);
			} else {
				GameFactory.GetInstance().gamePlayModel.joinReconnectRoomBool = true;
				SmartFox.smartJoinReconnectRoom(roomName);
			}
		} else {
			// If the device network or loginNetWork is down, no request is sent and cannotConnect
			// runs.
			GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
		}
	}

	//上一局战报
	public void smartCallbackLastHistory(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.lastHistory(message);
	}

	//房间列表
	public void smartCallbackRoomList(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.roomList(message);
	}

	//加入记忆房间
	public void smartCallbackJoinMemoryRoom(string message) {
		// Nothing is parsed here and the wait is not hidden. The first list element must match the
		// method name in SmartFoxCallBackExecutable for the queued work to be matched.
		List<string> list = new List<string>();
		list.Add("smartCallbackJoinMemoryRoom");
		list.Add(message);
		GameFactory.GetInstance().smartFoxCallBackQueue.Add(list);
	}

	//删除记忆房间
	public void smartCallbackDelMemoryRoom(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.delMemoryRoom(message);
	}

	//是否存在记忆房
	public void smartCallbackHasMemoryRoom(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		// An empty message means there is no memory room, so RoomList.delMemory runs instead of
		// the parse.
		if(message.Equals(string.Empty)) {
			GameFactory.GetInstance().homePageUI.transform.Find("Room").GetComponent<RoomList>().delMemory();
		} else {
			JsonParse.hasMemoryRoom(message);
		}
	}

	public void smartCallbackJoinGame(string message) {
		// This is queued the same way as smartCallbackJoinMemoryRoom; its static counterpart hides
		// the wait and calls JsonParse.joinGame.
		List<string> list = new List<string>();
		list.Add("smartCallbackJoinGame");
		list.Add(message);
		GameFactory.GetInstance().smartFoxCallBackQueue.Add(list);
	}

	public void smartCallbackExpression(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		// "0" opens the buy dialog. Any other value shows the player's own expression at once and
		// then sends it to the opponent's uid with type "1". If the network check fails, the
		// expression is still shown locally and the NeedMoreSilver panel opens.
		if(message.Equals("0")) {
			GameFactory.GetInstance().gameUI.GetComponent<GameUI>().showBuyExpression();
		} else {
			StartCoroutine(GameFactory.GetInstance().gameUI.GetComponent<GameUI>().ShowExpression(true, GameFactory.GetInstance().gameUI.GetComponent<GameUI>().expressionName));
			if(GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
				SmartFox.smartSendExpression("emoticon_send_events", GameFactory.GetInstance().gameUI.GetComponent<GameUI>().expressionName, GameFactory.GetInstance().playerModelAnother.uid, "1");
			} else {
				GameFactory.GetInstance().buyToApp.transform.Find("NeedMoreSilver").gameObject.SetActive(true);
			}
		}
	}

	public void smartCallbackShowExpression(string message) {
		// This appends a tagged copy of the raw message to the OnGUI text on GameFactory before
		// anything else runs.
		GameFactory.GetInstance().OnGUI += "smartCallbackShowExpression=" + message;
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		// The expected form is "name@type": for example "abc@1" plays expression abc and "abc@2"
		// shows abc as chat text. Other types are ignored, and a message without '@' throws at
		// parts[1].
		string[] parts = message.Split ('@');
		if (parts [1].Equals ("1")) {
			StartCoroutine(GameFactory.GetInstance().gameUI.GetComponent<GameUI>().ShowExpression(false, parts[0]));
		} else if (parts [1].Equals ("2")) {
			GameFactory.GetInstance().gameUI.GetComponent<GameUI>().ReceiveChatMessage(false, parts[0]);
		}
	}

	public void smartCallbackBuyExpression(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		// Only "1" acts: it closes the BuyExpression panel and then follows the same show-and-send
		// path as smartCallbackExpression. Any other reply only hides the wait.
		if (message.Equals ("1")) {
			GameFactory.GetInstance ().buyToApp.transform.Find ("BuyExpression").gameObject.SetActive (false);
			StartCoroutine(GameFactory.GetInstance().gameUI.GetComponent<GameUI>().ShowExpression(true, GameFactory.GetInstance().gameUI.GetComponent<GameUI>().expressionName));
			if(GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
				SmartFox.smartSendExpression("emoticon_send_events", GameFactory.GetInstance().gameUI.GetComponent<GameUI>().expressionName, GameFactory.GetInstance().playerModelAnother.uid, "1");
			} else {
				GameFactory.GetInstance().buyToApp.transform.Find("NeedMoreSilver").gameObject.SetActive(true);
			}
		}
	}

	public void smartCallbackjoinRoomError(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		// "0" means the room is not available. A toast is shown and lobby events are requested
		// again with the RoomList's current type, so the list refreshes. Other values only hide
		// the wait.
		if(message.Equals("0")) {
			GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.noRoom);
			if(GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
				SmartFox.smartExtension("lobby_events", "lobby_type", GameFactory.GetInstance().homePageUI.transform.Find("Room").GetComponent<RoomList>().type);
			} else {
				GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
			}
		}
	}

	public void log(string log) {
		// Each entry is appended as "log=<text>=", so entries accumulate in the OnGUI text.
		GameFactory.GetInstance().OnGUI += "log=" + log + "=";
	}

	public void onResume(string message) {
		// canUseChange is cleared on every resume while a gamePlayModel exists. An empty message
		// refreshes coin data in ResumeMode.
		if(GameFactory.GetInstance().gamePlayModel != null) {
			GameFactory.GetInstance().gamePlayModel.canUseChange = false;
		}
		if(message.Equals(string.Empty)) {
			if(GameFactory.GetInstance().gamePlayModel != null) {
				if(GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
					GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.ResumeMode;
					SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
				} else {
					GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
				}
			}
		} else {
			if(GameFactory.GetInstance().gamePlayModel != null) {
				string[] parts = message.Split('@');
				// A non-empty message is "user@token" with an optional "@sp". If the name matches
				// the current user, coins are refreshed as above. Otherwise, for example with
				// "u2@t2@s", the name, token and loginSp are replaced and reLoading is set. A
				// message without '@' and a different name throws at parts[1].
				if(GameFactory.GetInstance().playerModel.gameUserName.Equals(parts[0])) {
					if(GameFactory.GetInstance().gamePlayModel != null) {
						if(GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
							GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.ResumeMode;
							SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
						} else {
							GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
						}
					}
				} else {
					GameFactory.GetInstance().playerModel.gameUserName = parts[0];
					GameFactory.GetInstance().playerModel.token = parts[1];
					// loginSp is kept unchanged when the third part is missing or empty.
					if(parts.Length == 3 && !parts[2].Equals(string.Empty)) {
						GameFactory.GetInstance().playerModel.loginSp = parts[2];
					}
					GameFactory.GetInstance().gamePlayModel.reLoading = true;
				}
			}
		}
	}

	public void smartCallbackNoviceCourse(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		// Only "1" marks the player as not a novice. Any other reply shows the novice course and
		// hides the room list and home page.
		if(message.Equals("1")) {
			GameFactory.GetInstance().isNovice = false;
		} else {
			GameFactory.GetInstance().isNovice = true;
		}
		if(GameFactory.GetInstance().isNovice) {
			GameFactory.GetInstance().noviceCourse.SetActive(true);
			GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(false);
			GameFactory.GetInstance().homePageUI.SetActive(false);
		} else {
			// For non-novices, the red-packet activity match starts only when activity_hb is set.
			if(GameFactory.GetInstance().activity_hb) {
				GameFactory.GetInstance().homePageUI.transform.Find("HomePageOnClick").GetComponent<HomePageOnClick>().matchActivityHongBao();
			}
		}
	}

	public void SmartFoxCallBackClub(string _message) {
		// Cue updates apply only to a Match player and are dropped while isMoveClub is true.
		if(GameFactory.GetInstance().playerType == PlayerType.Match) {
			if(GameFactory.GetInstance().isMoveClub) {
				return;
			}
			// "1" hides the cue. Any other message must be "x@y@z" Euler angles in degrees, for
			// example "0@90@0", with dot decimals; parsing throws on bad input.
			if(_message.Equals("1")) {
				GameFactory.GetInstance().cueObj.SetActive(false);
			} else {
				string[] str_message = _message.Split('@');
				float MoveClubValue_x = float.Parse(str_message[0], CultureInfo.InvariantCulture);
				float MoveClubValue_y = float.Parse(str_message[1], CultureInfo.InvariantCulture);
				float MoveClubValue_z = float.Parse(str_message[2], CultureInfo.InvariantCulture);
				GameFactory.GetInstance().cueObj.SetActive(true);
				// The cue is moved to the position of ballDic[0] and its model's local offset is
				// reset to zero. The rotation is stored in InitGame.instance.clubRota and is not
				// set on the transform here.
				GameFactory.GetInstance().cueObj.transform.position = GameFactory.GetInstance().ballDic [0].transform.position;
				GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model").localPosition = new Vector3 (0f, 0f, 0f);
				InitGame.instance.clubRota = Quaternion.Euler(MoveClubValue_x, MoveClubValue_y, MoveClubValue_z);
			}
		}
	}

	//接收ios端传来的goKey
	public void ReceiveIosKey(string _message) {
		// An empty key puts the default placeholder texts back in the room number and room name labels.
		if(_message.Equals(string.Empty)) {
			GameFactory.GetInstance().homePageUI.transform.Find("SearchRoom").Find("InputRoomNum").Find("Label").GetComponent<UILabel>().text = "请输入好友房间号";
			GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").Find("Search").Find("SearchRoom").Find("InputRoomNum").Find("Label").GetComponent<UILabel>().text = "请输入好友房间号";
			GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").Find("Create").Find("RoomName").Find("RoomName_Label").GetComponent<UILabel>().text = "公平竞技，实力对决";
		} else {
			// A non-empty key is written to all three labels, including the room name label.
			GameFactory.GetInstance().homePageUI.transform.Find("SearchRoom").Find("InputRoomNum").Find("Label").GetComponent<UILabel>().text = _message;
			GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").Find("Search").Find("SearchRoom").Find("InputRoomNum").Find("Label").GetComponent<UILabel>().text = _message;
			GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").Find("Create").Find("RoomName").Find("RoomName_Label").GetComponent<UILabel>().text = _message;
		}
	}

	//请求添加/回应添加
	public void SmartFoxCallBackReceiveAndRefuse(string message) {
		// Unlike most handlers, this one does not hide the wait before parsing.
		JsonParse.receiveAndRefuse(message);
	}

	//被关注人是否在线
	public void SmartFoxCallBackWhetherOnlineStatus(string message) {
		// Only "1" notifies the JoinMemoryRoom UI that the other user is online; any other value
		// does nothing.
		if(message.Equals("1")) {
			GameFactory.GetInstance().noticeObj.transform.Find("JoinMemoryRoom").GetComponent<JoinMemoryRoomUI>().otherOnLine();
		}
	}

	//玩家转变为观战者
	public void smartCallbackPlayerToSpectator(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		// On success the player becomes a spectator with PlayMode.Null. The spectator game view is
		// shown, its game-over panel is hidden, and the home page, room list and Spectator panel
		// are hidden.
		if(message.Equals("PLAYER_TO_SPECTATOR")) {
			GameFactory.GetInstance().playerType = PlayerType.Spectator;
			GameFactory.GetInstance().playMode = PlayMode.Null;
			GameFactory.GetInstance().xuanDingObj.SetActive(false);
			GameFactory.GetInstance().spectatorUI.SetActive(true);
			GameFactory.GetInstance().spectatorUI.transform.Find("GameUI").gameObject.SetActive(true);
			GameFactory.GetInstance().spectatorUI.transform.Find("SpectatorGameOver").gameObject.SetActive(false);
			GameFactory.GetInstance().homePageUI.SetActive(false);
			GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(false);
			GameFactory.GetInstance().otherUI.transform.Find("Spectator").gameObject.SetActive(false);
		} else if(message.Equals("PLAYER_TO_SPECTATOR_ERROR")) {
			GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.player_to_spectator_error);
			if(GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
				// The wait is shown again before the spectator list is requested, so it stays up
				// until smartCallbackGetSpectatorsList hides it.
				GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
				SmartFox.smartExtension("get_spectators_list", string.Empty, string.Empty);
			} else {
				GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
			}
		}
	}


	//观众退出房间回调
	public void smartCallbackSpectatorsLeaveRoom(string message) {
		// "1" reverses the spectator switch: it shows the home page and room list, hides the
		// spectator UI and rejoins the "lobby" room. The wait is not hidden here.
		if(message.Equals("1")) {
			GameFactory.GetInstance().homePageUI.SetActive(true);
			GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(true);
			GameFactory.GetInstance().spectatorUI.SetActive(false);
			SmartFox.smartJoinReconnectRoom("lobby");
		}
	}

	//获取顶部公告栏信息
	public void smartCallbackWorldNotice(string message) {
		// Each notice is appended without hiding the wait, so the list grows with every message
		// until something else drains it.
		GameFactory.GetInstance().worldNoticeList.Add(message);
	}

	//获取场景观战列表回调
	public void smartCallbackGetSpectatorsList(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.getSpectatorsList(message);
	}

	//ios返回是否支持AR
	public void isSupportAR(string _message) {
		// Only "1" sets isSupport; any other string clears it.
		if(_message.Equals("1")) {
			GameFactory.GetInstance().isSupport = true;
		} else {
			GameFactory.GetInstance().isSupport = false;
		}
	}

	public void SmartFoxCallBackStartedGuidance (string message) {
		// Passes the message to the parser without hiding the wait.
		JsonParse.getStartedGuidance (message);
	}
}

/// <summary>
/// Static counterparts of the two queued handlers: each one hides the wait and then parses the
/// stored message. Because this is a plain class and not a MonoBehaviour, the methods can be called
/// without a component instance.
/// </summary>
public class SmartFoxCallBackExecutable
{
	public static void smartCallbackJoinMemoryRoom(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.joinMemoryRoom(message);
	}

	public static void smartCallbackJoinGame(string message) {
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().hideWaitSmartCallBack();
		JsonParse.joinGame(message);
	}
}
