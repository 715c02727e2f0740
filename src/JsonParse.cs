/*
 * Turns server replies into client state. Each static handler takes the reply text, usually passes
 * it through jsonFormat, and parses it with LitJson. It then copies whichever keys are present
 * into the models on the GameFactory singleton: the player and spectator models, gamePlayModel,
 * roomModel, and the room, history and follow lists. Many handlers finish by setting a boolean on
 * gamePlayModel, such as gameOverBool or historyInfoBool, rather than changing the scene. Others
 * drive InitGame, RoomList and other UI components directly, or send follow-up requests through
 * SmartFox. Nested data often comes as a JSON string inside a field and is parsed a second time,
 * and every handler that reads an array skips jsonFormat. Some handlers depend on state another
 * filled first: coinValue reads the configuration that configValue stores in gameTypeModelDic.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Holds no instance state: every member is static and reads or writes the objects reached through
/// GameFactory.GetInstance().
/// </summary>
public class JsonParse
{
	/// <summary>
	/// The choose-mode count-down has begun (the answer to smartMatchCountDown): the mode choice
	/// opens over the home page.
	/// </summary>
	public static void matchRequest(string message)
	{
		GameFactory.GetInstance ().homePageUI.SetActive (true);
		// Transform.Find with a plain name searches only direct children, so ChooseMode must sit
		// right under the home page object; if it is missing, Find returns null and the gameObject
		// access throws NullReferenceException.
		GameFactory.GetInstance ().homePageUI.transform.Find ("ChooseMode").gameObject.SetActive (true);
	}

	/// <summary>
	/// Branches on the type field. priority sets the turn and mode and brings up the game UI;
	/// reconnectInfo rebuilds a player's match state and enters the game UI;
	/// spectator_reconnectInfo rebuilds the same state for a spectator. Any other type is parsed
	/// and then ignored. A missing type key makes the LitJson indexer throw before any branch runs.
	/// </summary>
	public static void roomAttribute(string message)
	{
		// jsonFormat removes every square bracket, so a reply wrapped as a one-element array, such
		// as [{"type":"priority"}], parses as the bare object.
		message = jsonFormat (message);
		JsonData myJson = JsonMapper.ToObject (message);
        string type = (string)myJson ["type"];
		if (type.Equals (SmartFoxType.priority.ToString ())) {
			// The value stored under the key named priority is used twice: as changeUserCode, the
			// user whose turn the reconnect branch checks, and as the room creator's name.
			GameFactory.GetInstance ().gamePlayModel.changeUserCode = (string)myJson[SmartFoxType.priority.ToString()];
			GameFactory.GetInstance ().gamePlayModel.create_room_uname = (string)myJson[SmartFoxType.priority.ToString()];
			// game_mode is required here and must be a JSON integer, or the LitJson cast throws
			// InvalidCastException. The expend types and random_hb below are optional and keep
			// their earlier values when absent.
			GameFactory.GetInstance ().gamePlayModel.game_mode = (int)myJson["game_mode"];
			if (myJson.Keys.Contains ("create_expend_type")) {
				GameFactory.GetInstance ().gamePlayModel.create_expend_type = (string)myJson["create_expend_type"];
			}
			if (myJson.Keys.Contains ("join_expend_type")) {
				GameFactory.GetInstance ().gamePlayModel.join_expend_type = (string)myJson["join_expend_type"];
			}
			if (myJson.Keys.Contains ("random_hb")) {
				GameFactory.GetInstance ().gamePlayModel.random_hb = (int)myJson["random_hb"];
			}


			// Closes every screen that could cover the table before the game UI is shown: the join
			// dialog, the home page, the give-up prompt, player info, ranking and the game-over
			// panel.
			GameFactory.GetInstance ().joinMemoryRoomUI.SetActive (false);
			// delMemory runs in both branches. Only when the home page is visible are the page
			// itself and the Room part of the scroll view also hidden.
			if (GameFactory.GetInstance ().homePageUI.activeSelf) {
				GameFactory.GetInstance ().homePageUI.transform.Find("Room").GetComponent<RoomList> ().delMemory ();
				GameFactory.GetInstance ().homePageUI.SetActive (false);
				GameFactory.GetInstance ().scrollView.transform.Find ("Room").gameObject.SetActive (false);
			} else {
				GameFactory.GetInstance ().homePageUI.transform.Find("Room").GetComponent<RoomList> ().delMemory ();
			}
			if (GameFactory.GetInstance ().otherUI.transform.Find ("GameGiveUp").gameObject.activeSelf) {
				GameFactory.GetInstance ().otherUI.transform.Find ("GameGiveUp").gameObject.SetActive (false);
			}
			// Resets the player info panel before hiding it, so it reopens in a known state: all
			// three content panels and their scroll views are hidden, and the tab toggles are
			// reset.
			if (GameFactory.GetInstance ().otherUI.transform.Find ("PlayerInfo").gameObject.activeSelf) {
				GameFactory.GetInstance ().otherUI.transform.Find ("PlayerInfo").Find ("Battleinfo").gameObject.SetActive (false);
				// All three tab labels get the same color, RGB 255,254,167 with alpha 140 of 255,
				// which is about 55 percent opaque.
				GameFactory.GetInstance ().otherUI.transform.Find ("PlayerInfo").Find ("Battleinfo_Toggle").Find ("Label").GetComponent<UILabel> ().color = new Color32 (255, 254, 167, 140);
				GameFactory.GetInstance ().otherUI.transform.Find ("PlayerInfo").Find ("History").gameObject.SetActive (false);
				GameFactory.GetInstance ().scrollView.transform.Find ("History").gameObject.SetActive (false);
				GameFactory.GetInstance ().otherUI.transform.Find ("PlayerInfo").Find ("History_Toggle").Find ("Label").GetComponent<UILabel> ().color = new Color32 (255, 254, 167, 140);
				GameFactory.GetInstance ().otherUI.transform.Find ("PlayerInfo").Find ("Follow").gameObject.SetActive (false);
				GameFactory.GetInstance ().scrollView.transform.Find ("Follow").gameObject.SetActive (false);
				GameFactory.GetInstance ().otherUI.transform.Find ("PlayerInfo").Find ("Follow_Toggle").Find ("Label").GetComponent<UILabel> ().color = new Color32 (255, 254, 167, 140);

				// Battleinfo is checked and the other two toggles are cleared, so the panel opens
				// on the battle info tab the next time it is shown.
				GameFactory.GetInstance ().otherUI.transform.Find ("PlayerInfo").Find ("Battleinfo_Toggle").GetComponent<UIToggle>().Set(true);
				GameFactory.GetInstance ().otherUI.transform.Find ("PlayerInfo").Find ("History_Toggle").GetComponent<UIToggle>().Set(false);
				GameFactory.GetInstance ().otherUI.transform.Find ("PlayerInfo").Find ("Follow_Toggle").GetComponent<UIToggle>().Set(false);

				GameFactory.GetInstance ().otherUI.transform.Find ("PlayerInfo").gameObject.SetActive (false);
			}
			if (GameFactory.GetInstance ().otherUI.transform.Find ("Ranking").gameObject.activeSelf) {
				GameFactory.GetInstance ().otherUI.transform.Find ("Ranking").gameObject.SetActive (false);
				GameFactory.GetInstance ().scrollView.transform.Find ("Ranking").gameObject.SetActive (false);
			}

			if (GameFactory.GetInstance ().gameoverUI.activeSelf) {
				GameFactory.GetInstance ().gameoverUI.SetActive (false);
			}
			// If the game UI is hidden, activating it is enough. If it is already showing, a
			// second priority message resets the table through GameUI.initGame and
			// InitGame.reStart instead.
			if (!GameFactory.GetInstance ().gameUI.activeSelf) {
				GameFactory.GetInstance ().gameUI.SetActive (true);
			}else{
				GameFactory.GetInstance().gameUI.GetComponent<GameUI>().initGame();
				GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().reStart();
			}
		} else if(type.Equals(SmartFoxType.reconnectInfo.ToString())){
			GameFactory.GetInstance ().OnGUI += "message" + message;
			string oponent_userName = string.Empty;//对手的userName
			string my_userName = string.Empty;

			//单个房间类型
			if(myJson.Keys.Contains("game_type")){
				// Maps the server's room name to MatchType, with gold_room becoming integral_room.
				// Only score_23_room also sets roomModel.roomType and the TwentyThreeGame rule. An
				// unknown name leaves matchType as it was.
				string game_type=((string)myJson["game_type"]);
				switch (game_type) {
				case "hb_room":
                    GameFactory.GetInstance ().gamePlayModel.matchType = MatchType.hb_room;
					break;
				case "gold_room":
                    GameFactory.GetInstance ().gamePlayModel.matchType = MatchType.integral_room;
					break;
				case "friend_pk":
                    GameFactory.GetInstance ().gamePlayModel.matchType = MatchType.friend_pk;
					break;
				case "score_23_room":
                    GameFactory.GetInstance ().gamePlayModel.matchType = MatchType.twentyThree;
                    GameFactory.GetInstance().roomModel.roomType = MatchType.twentyThree;
					GameFactory.GetInstance().gamePlayModel.gameRule = GameRule.TwentyThreeGame;
					break;
				default:
					break;
				}
			}
			if (myJson.Keys.Contains("by_user_name")) {
				oponent_userName = ((string)myJson ["by_user_name"]);
			}
			if(myJson.Keys.Contains("user_name")){
				my_userName=((string)myJson["user_name"]);
			}

            // Win counts are assigned by comparing each sender name with this client's uid.
            // Example: uid A, by_user_name A with by_user_win 2, and user_name B with user_win 1
            // gives my_win 2 and other_win 1. If both names equal the uid, the later user_win
            // overwrites my_win.
            if (myJson.Keys.Contains("by_user_win"))
            {             
                if (oponent_userName.Equals(GameFactory.GetInstance().playerModel.uid))
                {
                    GameFactory.GetInstance().gamePlayModel.my_win = ((int)myJson["by_user_win"]);
                } else {
                    GameFactory.GetInstance().gamePlayModel.other_win = ((int)myJson["by_user_win"]);
                }

            }
            if (myJson.Keys.Contains("user_win"))
            {
                if (my_userName.Equals(GameFactory.GetInstance().playerModel.uid))
                {
                    GameFactory.GetInstance().gamePlayModel.my_win = ((int)myJson["user_win"]);
                } else {
                    GameFactory.GetInstance().gamePlayModel.other_win = ((int)myJson["user_win"]);
                }
            }
            if (myJson.Keys.Contains("mode_value"))
            {
                GameFactory.GetInstance().gamePlayModel.gameMode = (string)myJson["mode_value"];
            }
            // Each of these fields holds a complete message text that is replayed through
            // ReceiveSocket.receiveMessage with true as its second argument; serverMessage passes
            // false for live traffic. They run in the order move_cueball, change_user_info, then
            // change_user is stored, then choose_color.
            if (myJson.Keys.Contains("move_cueball")) {
                string  move_cueball=((string)myJson["move_cueball"]);
                ReceiveSocket.receiveMessage(move_cueball,true);
            }
			if (myJson.Keys.Contains("change_user_info")) {
				string change_user_info=((string)myJson["change_user_info"]);
				ReceiveSocket.receiveMessage(change_user_info,true);
			}
			if (myJson.Keys.Contains("change_user")) {
				GameFactory.GetInstance ().gamePlayModel.changeUserCode = (string)myJson ["change_user"];
			}
			if (myJson.Keys.Contains("choose_color")) {
				string choose_color=((string)myJson["choose_color"]);
				ReceiveSocket.receiveMessage(choose_color,true);
			}
			// if_kaiqiu must be a JSON integer here. 0 clears serveCueBall and forces
			// LineFreeBall. 1 sets serveCueBall and takes the state from user_status. Any other
			// value leaves both unchanged.
			if(myJson.Keys.Contains("if_kaiqiu")){
				int if_kaiqiu=((int)myJson["if_kaiqiu"]);
				if(if_kaiqiu==0){
					GameFactory.GetInstance ().gamePlayModel.serveCueBall = false;
					GameFactory.GetInstance().change=Change.LineFreeBall;
				}else if(if_kaiqiu==1){
					GameFactory.GetInstance ().gamePlayModel.serveCueBall = true;
					if(myJson.Keys.Contains("user_status")){
						// Enum.Parse is case-sensitive and throws ArgumentException when
						// user_status names no Change member.
						GameFactory.GetInstance().change=(Change)Enum.Parse(typeof(Change),((string)myJson["user_status"]));
						// changeUserCode holds either the change_user value read earlier in this
						// message or the value from before. When it equals this client's uid, the
						// cue or ball is prepared for this player; otherwise the camera switch in
						// the else branch runs.
						if(GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals(GameFactory.GetInstance().playerModel.uid)){
							switch (GameFactory.GetInstance ().change) {	
							case Change.GoOn:
								GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cueShow ();
								break;
							case Change.Common:
								GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cueShow ();
								break;
							case Change.FreeBall:
								// FreeBall and LineFreeBall both put the ball keyed 0 at x -1.2, z
								// 0, at height Config.ballHigh. The dictionary indexer throws if
								// key 0 is missing.
								GameFactory.GetInstance ().ballDic [0].transform.position = new Vector3 (-1.2f, Config.ballHigh, 0);
								break;
							case Change.LineFreeBall:
								GameFactory.GetInstance ().ballDic [0].transform.position = new Vector3 (-1.2f, Config.ballHigh, 0);
								break;
							}

							// Setting ChooseBall lets the player place or aim first. chooseCamera
							// is called only when the cue object is hidden, that is, for the
							// free-ball cases that do not call cueShow.
							GameFactory.GetInstance ().playMode = PlayMode.ChooseBall;
							if (!GameFactory.GetInstance ().cueObj.activeSelf) {
								GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().chooseCamera ();
							}
						}else{
							GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().chooseCamera ();
						}
					}
				}
			}

			// Ownership is set on both player models as opposite flags. The creator name is stored
			// in gamePlayModel only when this client is the creator.
			if(myJson.Keys.Contains("create_room_uname")){
				string create_room_uname=((string)myJson["create_room_uname"]);
				if(create_room_uname.Equals(GameFactory.GetInstance().playerModel.uid)){
					GameFactory.GetInstance().gamePlayModel.create_room_uname = create_room_uname;
					GameFactory.GetInstance().playerModel.ownerBool = true;
					GameFactory.GetInstance().playerModelAnother.ownerBool = false;
				}else{
					GameFactory.GetInstance().playerModel.ownerBool = false;
					GameFactory.GetInstance().OnGUI += "33333";

					GameFactory.GetInstance().playerModelAnother.ownerBool = true;
				}
			}
			if (myJson.Keys.Contains("create_expend_type")) {
				GameFactory.GetInstance ().gamePlayModel.create_expend_type = (string)myJson["create_expend_type"];
			}
			if (myJson.Keys.Contains("join_expend_type")) {
				GameFactory.GetInstance ().gamePlayModel.join_expend_type = (string)myJson["join_expend_type"];
			}

			if (myJson.Keys.Contains("random_hb")) {
				GameFactory.GetInstance ().gamePlayModel.random_hb = (int)myJson["random_hb"];
			}

			// round_number must be a JSON integer; it restores the current round of a twenty-three
			// game.
			if (myJson.Keys.Contains("round_number")) {
				GameFactory.GetInstance ().gamePlayModel.twentyThreeCurrentRound = (int)myJson ["round_number"];
			}
			// Entering the game UI comes last, after every field above has been restored.
			GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().intoGameUI();

		} else if(type.Equals(SmartFoxType.spectator_reconnectInfo.ToString())){
			string oponent_userName = string.Empty;//对手的userName
			string my_userName = string.Empty;
			if (myJson.Keys.Contains("by_user_name")) {
				oponent_userName = ((string)myJson ["by_user_name"]);
			}
			if(myJson.Keys.Contains("user_name")){
				my_userName=((string)myJson["user_name"]);
			}

			if (myJson.Keys.Contains("by_user_win"))
			{				
				// As in reconnectInfo, the wins are placed by comparing names with
				// playerModel.uid, so a spectator whose uid matches neither name gets both counts
				// in other_win, the later one overwriting.
				if (oponent_userName.Equals(GameFactory.GetInstance().playerModel.uid))
				{
					GameFactory.GetInstance().gamePlayModel.my_win = ((int)myJson["by_user_win"]);
				} else {
					GameFactory.GetInstance().gamePlayModel.other_win = ((int)myJson["by_user_win"]);
				}

			}
			if (myJson.Keys.Contains("user_win"))
			{
				if (my_userName.Equals(GameFactory.GetInstance().playerModel.uid))
				{
					GameFactory.GetInstance().gamePlayModel.my_win = ((int)myJson["user_win"]);
				} else {
					GameFactory.GetInstance().gamePlayModel.other_win = ((int)myJson["user_win"]);
				}
			}
			if (myJson.Keys.Contains("mode_value"))
			{
				GameFactory.GetInstance().gamePlayModel.gameMode = (string)myJson["mode_value"];
			}
			if (myJson.Keys.Contains("move_cueball")) {
				string  move_cueball=((string)myJson["move_cueball"]);
				ReceiveSocket.receiveMessage(move_cueball,true);
			}
			if (myJson.Keys.Contains("change_user_info")) {
				string change_user_info=((string)myJson["change_user_info"]);
				ReceiveSocket.receiveMessage(change_user_info,true);
			}
			if (myJson.Keys.Contains("change_user")) {
				GameFactory.GetInstance ().gamePlayModel.changeUserCode = (string)myJson ["change_user"];
			}
			if (myJson.Keys.Contains("choose_color")) {
				string choose_color=((string)myJson["choose_color"]);
				ReceiveSocket.receiveMessage(choose_color,true);
			}
			if(myJson.Keys.Contains("if_kaiqiu")){
				int if_kaiqiu=((int)myJson["if_kaiqiu"]);
				if(if_kaiqiu==0){
					GameFactory.GetInstance ().gamePlayModel.serveCueBall = false;
					GameFactory.GetInstance().change=Change.LineFreeBall;
				}else if(if_kaiqiu==1){
					GameFactory.GetInstance ().gamePlayModel.serveCueBall = true;
					// Only the free-ball states move the ball keyed 0. No cue is shown and no
					// camera is switched, whichever player's turn it is.
					if(myJson.Keys.Contains("user_status")){
						GameFactory.GetInstance().change=(Change)Enum.Parse(typeof(Change),((string)myJson["user_status"]));

						switch (GameFactory.GetInstance ().change) {	
						case Change.FreeBall:
							GameFactory.GetInstance ().ballDic [0].transform.position = new Vector3 (-1.2f, Config.ballHigh, 0);
							break;
						case Change.LineFreeBall:
							GameFactory.GetInstance ().ballDic [0].transform.position = new Vector3 (-1.2f, Config.ballHigh, 0);
							break;
						}
						GameFactory.GetInstance ().playMode = PlayMode.ChooseBall;
					}

				}
			}

			if(myJson.Keys.Contains("create_room_uname")){
				string create_room_uname=((string)myJson["create_room_uname"]);
				// The creator name is stored only when it equals this client's uid; neither
				// ownerBool is touched in this branch.
				if(create_room_uname.Equals(GameFactory.GetInstance().playerModel.uid)){
					GameFactory.GetInstance().gamePlayModel.create_room_uname = create_room_uname;
				}
			}
			if (myJson.Keys.Contains("create_expend_type")) {
				GameFactory.GetInstance ().gamePlayModel.create_expend_type = (string)myJson["create_expend_type"];
			}
			if (myJson.Keys.Contains("join_expend_type")) {
				GameFactory.GetInstance ().gamePlayModel.join_expend_type = (string)myJson["join_expend_type"];
			}

			if (myJson.Keys.Contains("random_hb")) {
				GameFactory.GetInstance ().gamePlayModel.random_hb = (int)myJson["random_hb"];
			}

			// The spectator UI is flagged only after all fields are set, so its downLoad flag
			// marks a complete restore.
			GameFactory.GetInstance().spectatorUI.GetComponent<SpectatorGameUI> ().downLoad = true;
		}
	}

	/// <summary>
	/// Copies a flat player record into the given model. Numbers arrive as JSON strings: gold, yb
	/// and sex go through int.Parse, which throws FormatException on text such as "12.0", and yb is
	/// stored as silver.
	/// </summary>
	public static void userAttribute(PlayerModel playerModel,string message)
	{
		message = jsonFormat (message);
		JsonData myJson = JsonMapper.ToObject (message);
		if (myJson.Keys.Contains ("db_uname")) {
			playerModel.playerName = (string)myJson ["db_uname"];
		}
		if (myJson.Keys.Contains ("iconUrl")) {
			playerModel.playerPhoto = (string)myJson ["iconUrl"];
		}
		if (myJson.Keys.Contains ("balance")) {
			// InvariantCulture makes "12.5" parse as 12.5 on any device locale; integral below is
			// parsed the same way.
			playerModel.balance = float.Parse((string)myJson ["balance"], CultureInfo.InvariantCulture);
		}
        if (myJson.Keys.Contains("gold"))
        {
            playerModel.gold = int.Parse((string)myJson ["gold"]);
        }
        if (myJson.Keys.Contains("integral"))
        {
            playerModel.integral = float.Parse((string)myJson ["integral"], CultureInfo.InvariantCulture);
        }
        if (myJson.Keys.Contains("yb"))
        {
			playerModel.silver = int.Parse((string)myJson ["yb"]);
        }
        if (myJson.Keys.Contains("sex"))
        {
			playerModel.playerSex =int.Parse( ((string)myJson ["sex"]));
        }
        if (myJson.Keys.Contains("uid"))
        {
			playerModel.uid = (string)myJson ["uid"];
        }
        if (myJson.Keys.Contains("userCode"))
        {
			playerModel.userCode = (string)myJson ["userCode"];
        }
		if (myJson.Keys.Contains ("roomName")) {
			playerModel.roomName = (string)myJson ["roomName"];
		}
		// download is set even when none of the keys were present, so it marks that a reply came,
		// not that fields changed.
		playerModel.download=true;
	}

	/// <summary>
	/// Takes a JSON array of two player records. Element 0 fills spectatorPlayerModel and element 1
	/// fills spectatorPlayerModelAnother; any later elements are ignored. An empty array changes
	/// nothing and sets no download flag.
	/// </summary>
	public static void playerUserAttribute(string message)
	{
		// jsonFormat is skipped because removing the brackets would destroy the array that the
		// loop indexes.
		JsonData myJson = JsonMapper.ToObject (message);
		for (int i = 0; i < myJson.Count; i++) {
			if (i == 0) {	
				if (myJson [i].Keys.Contains ("db_uname")) {
					GameFactory.GetInstance ().spectatorPlayerModel.playerName = (string)myJson [i] ["db_uname"];
				}
				if (myJson [i].Keys.Contains ("iconUrl")) {
					GameFactory.GetInstance ().spectatorPlayerModel.playerPhoto = (string)myJson [i] ["iconUrl"];
				}
				if (myJson [i].Keys.Contains ("balance")) {
					GameFactory.GetInstance ().spectatorPlayerModel.balance = float.Parse ((string)myJson [i] ["balance"], CultureInfo.InvariantCulture);
				}
				if (myJson [i].Keys.Contains ("gold")) {
					GameFactory.GetInstance ().spectatorPlayerModel.gold = int.Parse ((string)myJson [i] ["gold"]);
				}
				if (myJson [i].Keys.Contains ("integral")) {
					GameFactory.GetInstance ().spectatorPlayerModel.integral = float.Parse ((string)myJson [i] ["integral"], CultureInfo.InvariantCulture);
				}
				if (myJson [i].Keys.Contains ("yb")) {
					GameFactory.GetInstance ().spectatorPlayerModel.silver = int.Parse ((string)myJson [i] ["yb"]);
				}
				if (myJson [i].Keys.Contains ("sex")) {
					GameFactory.GetInstance ().spectatorPlayerModel.playerSex = int.Parse (((string)myJson [i] ["sex"]));
				}
				if (myJson [i].Keys.Contains ("uid")) {
					GameFactory.GetInstance ().spectatorPlayerModel.uid = (string)myJson [i] ["uid"];
				}
				if (myJson [i].Keys.Contains ("userCode")) {
					GameFactory.GetInstance ().spectatorPlayerModel.userCode = (string)myJson [i] ["userCode"];
				}
				if (myJson [i].Keys.Contains ("roomName")) {
					GameFactory.GetInstance ().spectatorPlayerModel.roomName = (string)myJson [i] ["roomName"];
				}
				GameFactory.GetInstance ().spectatorPlayerModel.download = true;
			} else if (i == 1) {
				if (myJson [i].Keys.Contains ("db_uname")) {
					GameFactory.GetInstance ().spectatorPlayerModelAnother.playerName = (string)myJson [i] ["db_uname"];
				}
				if (myJson [i].Keys.Contains ("iconUrl")) {
					GameFactory.GetInstance ().spectatorPlayerModelAnother.playerPhoto = (string)myJson [i] ["iconUrl"];
				}
				if (myJson [i].Keys.Contains ("balance")) {
					GameFactory.GetInstance ().spectatorPlayerModelAnother.balance = float.Parse ((string)myJson [i] ["balance"], CultureInfo.InvariantCulture);
				}
				if (myJson [i].Keys.Contains ("gold")) {
					GameFactory.GetInstance ().spectatorPlayerModelAnother.gold = int.Parse ((string)myJson [i] ["gold"]);
				}
				if (myJson [i].Keys.Contains ("integral")) {
					GameFactory.GetInstance ().spectatorPlayerModelAnother.integral = float.Parse ((string)myJson [i] ["integral"], CultureInfo.InvariantCulture);
				}
				if (myJson [i].Keys.Contains ("yb")) {
					GameFactory.GetInstance ().spectatorPlayerModelAnother.silver = int.Parse ((string)myJson [i] ["yb"]);
				}
				if (myJson [i].Keys.Contains ("sex")) {
					GameFactory.GetInstance ().spectatorPlayerModelAnother.playerSex = int.Parse (((string)myJson [i] ["sex"]));
				}
				if (myJson [i].Keys.Contains ("uid")) {
					GameFactory.GetInstance ().spectatorPlayerModelAnother.uid = (string)myJson [i] ["uid"];
				}
				if (myJson [i].Keys.Contains ("userCode")) {
					GameFactory.GetInstance ().spectatorPlayerModelAnother.userCode = (string)myJson [i] ["userCode"];
				}
				if (myJson [i].Keys.Contains ("roomName")) {
					GameFactory.GetInstance ().spectatorPlayerModelAnother.roomName = (string)myJson [i] ["roomName"];
				}
				GameFactory.GetInstance ().spectatorPlayerModelAnother.download = true;
			}
		}
	}

	/// <summary>
	/// Fills the given model only when the record's uid equals playerModel.gameUserName. The check
	/// always uses the local player, whichever model is passed. uid is only compared and never
	/// written.
	/// </summary>
	public static bool userAttributeFirst(PlayerModel playerModel,string message)
	{
		message = jsonFormat (message);
		JsonData myJson = JsonMapper.ToObject (message);
		string userCode = string.Empty;
		if (myJson.Keys.Contains ("uid")) {
			userCode = (string)myJson ["uid"];
		}
		// If uid is missing, userCode keeps its initial value, so the record is applied only when
		// gameUserName has that same value.
		if (userCode.Equals (GameFactory.GetInstance ().playerModel.gameUserName)) {
			if (myJson.Keys.Contains ("db_uname")) {
				playerModel.playerName = (string)myJson ["db_uname"];
			}
			if (myJson.Keys.Contains ("iconUrl")) {
				playerModel.playerPhoto = (string)myJson ["iconUrl"];
			}
			if (myJson.Keys.Contains ("balance")) {
				playerModel.balance = float.Parse((string)myJson ["balance"], CultureInfo.InvariantCulture);
			}
			if (myJson.Keys.Contains ("integral")) {
				playerModel.integral = float.Parse((string)myJson ["integral"], CultureInfo.InvariantCulture);
			}
			if (myJson.Keys.Contains ("gold")) {
				playerModel.gold = int.Parse((string)myJson ["gold"]);
			}
			if (myJson.Keys.Contains ("yb")) {
				playerModel.silver = int.Parse((string)myJson ["yb"]);
			}
			if (myJson.Keys.Contains ("sex")) {
				playerModel.playerSex =int.Parse(((string)myJson ["sex"]));
			}
			if (myJson.Keys.Contains ("userCode")) {
				playerModel.userCode = (string)myJson ["userCode"];
			}
			if (myJson.Keys.Contains ("roomName")) {
				playerModel.roomName = (string)myJson ["roomName"];
			}
			playerModel.download = true;
			// true tells the caller the record belonged to the local player and was applied; false
			// means the model was left untouched.
			return true; 
		}
		return false;
	}

	/// <summary>
	/// Uses the same uid gate as userAttributeFirst but copies fewer fields: integral and yb are
	/// skipped and uid is written. It sets no download flag and returns nothing.
	/// </summary>
	public static void userAttributeUpdate(PlayerModel playerModel,string message)
	{
		message = jsonFormat (message);
		JsonData myJson = JsonMapper.ToObject (message);
		string userCode = string.Empty;
		if (myJson.Keys.Contains ("uid")) {
			userCode = (string)myJson ["uid"];
		}
		if (userCode.Equals (GameFactory.GetInstance ().playerModel.gameUserName)) {
			if (myJson.Keys.Contains ("db_uname")) {
				playerModel.playerName = (string)myJson ["db_uname"];
			}
			if (myJson.Keys.Contains ("iconUrl")) {
				playerModel.playerPhoto = (string)myJson ["iconUrl"];
			}
			if (myJson.Keys.Contains ("balance")) {
				playerModel.balance = float.Parse((string)myJson ["balance"], CultureInfo.InvariantCulture);
			}
			if (myJson.Keys.Contains ("gold")) {
				playerModel.gold = int.Parse((string)myJson ["gold"]);
			}
			if (myJson.Keys.Contains ("sex")) {
				playerModel.playerSex =int.Parse(((string)myJson ["sex"]));
			}
			if (myJson.Keys.Contains ("uid")) {
				playerModel.uid = (string)myJson ["uid"];
			}
			if (myJson.Keys.Contains ("userCode")) {
				playerModel.userCode = (string)myJson ["userCode"];
			}
			if (myJson.Keys.Contains ("roomName")) {
				playerModel.roomName = (string)myJson ["roomName"];
			}
		}
	}

	/// <summary>
	/// return_time is required and must be a numeric string. It is copied to all four player
	/// models, so players and spectators share one turn time.
	/// </summary>
	public static void countTimeJson(string message)
	{
		//{\"return_time\":\"15\"}
		message = jsonFormat(message);
		JsonData myJson = JsonMapper.ToObject (message);
		// Example: {"return_time":"15"} gives roundTime 15 on each model; a JSON number instead of
		// a string fails the string cast.
		int return_time = int.Parse((string)myJson ["return_time"]);
		GameFactory.GetInstance().playerModel.roundTime = return_time;
		GameFactory.GetInstance().playerModelAnother.roundTime = return_time;
		GameFactory.GetInstance ().spectatorPlayerModel.roundTime = return_time;
		GameFactory.GetInstance ().spectatorPlayerModelAnother.roundTime = return_time;
		// countDown_time is optional and feeds gamePlayModel.roundTime separately from the
		// per-player value.
		if (myJson.Keys.Contains ("countDown_time")) {
			GameFactory.GetInstance().gamePlayModel.roundTime = int.Parse((string)myJson ["countDown_time"]);
		}

	}

	/// <summary>
	/// Stores the chosen mode value and raises returnMode. mode_value is required and must be a
	/// string.
	/// </summary>
	public static void returnMode(string message)
	{
		message = jsonFormat(message);
		JsonData myJson = JsonMapper.ToObject (message);
		GameFactory.GetInstance().gamePlayModel.gameMode = (string)myJson["mode_value"];
		GameFactory.GetInstance().gamePlayModel.returnMode = true;
	}

	/// <summary>
	/// Records the user named in kaiqiu_user_ID and credits the round to this client or to the
	/// other side, then shows the running score.
	/// </summary>
	public static void returnRoundOver(string roundOver)
	{
		roundOver = jsonFormat(roundOver);
		JsonData myJson = JsonMapper.ToObject (roundOver);
		GameFactory.GetInstance().gamePlayModel.roundUserCode = (string)myJson["kaiqiu_user_ID"];

		// Any ID that is not this client's uid counts for other_win, so exactly one counter grows
		// by one per call.
		if (GameFactory.GetInstance().playerModel.uid.Equals(GameFactory.GetInstance().gamePlayModel.roundUserCode)) {
			GameFactory.GetInstance ().gamePlayModel.my_win ++;
		} else {
			GameFactory.GetInstance ().gamePlayModel.other_win ++;
		}
		// Example: my_win 2 and other_win 1 build StringConfig.biFen, "2:1", a line break,
		// StringConfig.di, the sum 3, then StringConfig.biSaiKaiShi.
		string toast = StringConfig.biFen + GameFactory.GetInstance ().gamePlayModel.my_win + ":" + GameFactory.GetInstance ().gamePlayModel.other_win + "\n" + StringConfig.di + (GameFactory.GetInstance ().gamePlayModel.my_win + GameFactory.GetInstance ().gamePlayModel.other_win) + StringConfig.biSaiKaiShi;
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showToast (toast);
		GameFactory.GetInstance().gamePlayModel.roundOverBool = true;
	}

	/// <summary>
	/// Stores the winner and any optional result fields on playerModel, then maps game_type as
	/// roomAttribute does. score_23_room sets only matchType here, not roomType or gameRule. An
	/// absent game_type falls to default and leaves matchType unchanged.
	/// </summary>
	public static void returnGameOver(string gameOver)
	{
		gameOver = jsonFormat(gameOver);
		JsonData myJson = JsonMapper.ToObject (gameOver);
		GameFactory.GetInstance().gamePlayModel.winnerUsercode = (string)myJson["winner_user_ID"];

		if (myJson.Keys.Contains ("zhaqing")) {
			GameFactory.GetInstance().playerModel.zhaqing_GameOver = (string)myJson["zhaqing"];
		}
		if (myJson.Keys.Contains ("jieqing")) {
			GameFactory.GetInstance().playerModel.jieqing_GameOver = (string)myJson["jieqing"];
		}
		if (myJson.Keys.Contains ("three_win_streak")) {
			GameFactory.GetInstance().playerModel.three_win_streak_GameOver = (string)myJson["three_win_streak"];
		}
		if (myJson.Keys.Contains ("user_champion")) {
			GameFactory.GetInstance().playerModel.champion_user = (string)myJson["user_champion"];
		}
		if (myJson.Keys.Contains ("champion_jc_value")) {
			GameFactory.GetInstance().playerModel.champion_jc_value = (string)myJson["champion_jc_value"];
		}
		if (myJson.Keys.Contains ("whether_online_status")) {
			GameFactory.GetInstance().playerModel.whether_online_status = (string)myJson ["whether_online_status"];
		}
		if (myJson.Keys.Contains ("if_user_integral")) {
			GameFactory.GetInstance().playerModel.if_user_integral = (string)myJson ["if_user_integral"];
		}
		//房间类型
		string game_type = string.Empty;
		if (myJson.Keys.Contains ("game_type")) {
			game_type=((string)myJson["game_type"]);
		}
		switch (game_type) {
		case "hb_room":
			GameFactory.GetInstance ().gamePlayModel.matchType = MatchType.hb_room;
			break;
		case "gold_room":
			GameFactory.GetInstance ().gamePlayModel.matchType = MatchType.integral_room;
			break;
		case "friend_pk":
			GameFactory.GetInstance ().gamePlayModel.matchType = MatchType.friend_pk;
			break;
		case "score_23_room":
			GameFactory.GetInstance ().gamePlayModel.matchType = MatchType.twentyThree;
			break;
		default:
			break;
		}
		// gameOverBool is raised last, after the winner and result fields are in place.
		GameFactory.GetInstance().gamePlayModel.gameOverBool = true;
	}

	/// <summary>
	/// A spectator's game over only records the winner and raises spectatorGameOverBool;
	/// winner_user_ID is required.
	/// </summary>
	public static void returnSpectatorGameOver(string gameOver)
	{
		gameOver = jsonFormat(gameOver);
		JsonData myJson = JsonMapper.ToObject (gameOver);
		GameFactory.GetInstance().gamePlayModel.winnerUsercode = (string)myJson["winner_user_ID"];
		GameFactory.GetInstance().gamePlayModel.spectatorGameOverBool = true;
	}

	/// <summary>
	/// Forwards a live game message to ReceiveSocket after reading the optional round number.
	/// </summary>
	public static void serverMessage(string message)
	{
		message = jsonFormat(message);
		JsonData myJson = JsonMapper.ToObject (message);

		//二十三分
		if (myJson.Keys.Contains ("round_number")) {
			// The round number is stored before forwarding, so receiveMessage already sees the
			// updated twentyThreeCurrentRound.
			GameFactory.GetInstance ().gamePlayModel.twentyThreeCurrentRound=((int)myJson ["round_number"]);
		}

		string positionMessage = (string)myJson["message"];
		// false marks live traffic; the reconnect path in roomAttribute replays stored messages
		// with true.
		ReceiveSocket.receiveMessage(positionMessage,false);
	}

	public static void spectatorServerMessage(string message)
	{
		message = jsonFormat(message);
		JsonData myJson = JsonMapper.ToObject (message);

		string positionMessage = (string)myJson["message"];
		ReceiveSpectatorSocket.receiveSpectatorMessage(positionMessage);
	}

	/// <summary>
	/// Stores the room name every time, but the setup below runs only for the first reply while
	/// createRoomBool is false. A repeated reply only updates roomName.
	/// </summary>
	public static void createRoom(string message)
	{

		message = jsonFormat(message);
		JsonData myJson = JsonMapper.ToObject (message);
		GameFactory.GetInstance().roomModel.roomName = (string)myJson ["roomName"];
		if (!GameFactory.GetInstance ().gamePlayModel.createRoomBool) {
			// This client becomes the creator, its player type is set to Free and its gameMode to
			// "CreateRoom" before the toast and the game UI appear.
			GameFactory.GetInstance ().gamePlayModel.create_room_uname = GameFactory.GetInstance ().playerModel.uid;
			GameFactory.GetInstance ().gamePlayModel.createRoomBool = true;
			GameFactory.GetInstance ().playerType = PlayerType.Free;
			GameFactory.GetInstance ().gamePlayModel.gameMode = ("CreateRoom");
			GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showToast (StringConfig.joinCreateRoom);
			GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().intoGameUI ();
		}
	}

	/// <summary>
	/// Fills roomModel from a room-creation reply and then tells the create-room panel it
	/// succeeded. Room type codes are 1 integral_room, 2 hb_room, 3 twentyThree; other codes leave
	/// roomType as it was.
	/// </summary>
	public static void createMemoryRoom(string message)
	{
		JsonData myJson = JsonMapper.ToObject (message);

		if (myJson.Keys.Contains ("room_number")) {
			GameFactory.GetInstance ().roomModel.roomNumber = (string)myJson ["room_number"];
		}
		if (myJson.Keys.Contains ("room_name")) {
			GameFactory.GetInstance ().roomModel.roomName = (string)myJson ["room_name"];
		}
		if (myJson.Keys.Contains ("room_type")) {
			int room_type=(int)myJson["room_type"];
			switch (room_type) {
			case 1:
				GameFactory.GetInstance ().roomModel.roomType = MatchType.integral_room;
				break;
			case 2:
				GameFactory.GetInstance ().roomModel.roomType = MatchType.hb_room;
				break;
			case 3:
				GameFactory.GetInstance ().roomModel.roomType = MatchType.twentyThree;
				break;
			default:
				break;
			}
		}
		if (myJson.Keys.Contains ("total_number")) {
			// total_number must be a JSON integer and is stored as roomPlayerTotalScene.
			GameFactory.GetInstance ().roomModel.roomPlayerTotalScene = (int)myJson ["total_number"];
		}
		GameFactory.GetInstance ().homePageUI.transform.Find("CreateRoom").GetComponent<NewCreateRoomUI> ().createRoomSuccess();
	}

	/// <summary>
	/// Reads this player's own room. join_status 1 means a second player is present: ownership and
	/// the other player's details are filled and the join dialog opens. Any other status shows the
	/// room in the list. Without join_status, only the room fields are updated.
	/// </summary>
	public static void hasMemoryRoom(string message)
	{
		JsonData myJson = JsonMapper.ToObject (message);

		if (myJson.Keys.Contains ("room_number")) {
			GameFactory.GetInstance ().roomModel.roomNumber = (string)myJson ["room_number"];
		}
		if (myJson.Keys.Contains ("room_name")) {
			GameFactory.GetInstance ().roomModel.roomName = (string)myJson ["room_name"];
		}
		if (myJson.Keys.Contains ("room_type")) {
			int room_type=(int)myJson["room_type"];
			switch (room_type) {
			case 1:
				GameFactory.GetInstance ().roomModel.roomType = MatchType.integral_room;
				break;
			case 2:
				GameFactory.GetInstance ().roomModel.roomType = MatchType.hb_room;
				break;
			case 3:
				GameFactory.GetInstance ().roomModel.roomType = MatchType.twentyThree;
				break;
			default:
				break;
			}
		}
		if (myJson.Keys.Contains ("total_number")) {
			GameFactory.GetInstance ().roomModel.roomPlayerTotalScene = (int)myJson ["total_number"];
		}
		if (myJson.Keys.Contains ("join_status")) {
			GameFactory.GetInstance ().roomModel.JoinOnePlayer = (int)myJson ["join_status"];
			if (GameFactory.GetInstance().roomModel.JoinOnePlayer == 1) {
				// Both user codes are required when join_status is 1; a missing key throws from
				// the LitJson indexer.
				string create_user_userCode = (string)myJson ["create_user_userCode"];
				string join_user_userCode = (string)myJson ["join_user_code"];
				// ownerBool is only set true here, never cleared, so an earlier true value
				// survives when another user created the room.
				if (create_user_userCode.Equals (GameFactory.GetInstance ().playerModel.userCode)) {
					GameFactory.GetInstance().playerModel.ownerBool = true;
				}
				// If another user created the room, their details fill playerModelAnother.
				// Otherwise the joiner is copied, unless the joiner is also this client, in which
				// case nothing is copied.
				if (!create_user_userCode.Equals (GameFactory.GetInstance ().playerModel.userCode)) {
					GameFactory.GetInstance().playerModelAnother.userCode = create_user_userCode;
					if (myJson.Keys.Contains ("create_user_userName")) {
						GameFactory.GetInstance().playerModelAnother.playerName = (string)myJson ["create_user_userName"];
					}
					if (myJson.Keys.Contains ("create_user_iconUrl")) {
						GameFactory.GetInstance().playerModelAnother.playerPhoto = (string)myJson ["create_user_iconUrl"];
					}
					if (myJson.Keys.Contains ("create_user_sex")) {
						// The creator's sex arrives as a JSON integer, while join_user_sex below
						// arrives as a string and goes through int.Parse; the two keys need those
						// different forms.
						GameFactory.GetInstance ().playerModelAnother.playerSex = (int)myJson ["create_user_sex"];
					}
					GameFactory.GetInstance ().playerModelAnother.onLine_status = ("1");
				} else if (!join_user_userCode.Equals (GameFactory.GetInstance ().playerModel.userCode)) {
					GameFactory.GetInstance().playerModelAnother.userCode = join_user_userCode;
					if (myJson.Keys.Contains ("join_user_name")) {
						GameFactory.GetInstance ().playerModelAnother.playerName = (string)myJson ["join_user_name"];
					}
					if (myJson.Keys.Contains ("join_user_icon")) {
						GameFactory.GetInstance().playerModelAnother.playerPhoto = (string)myJson ["join_user_icon"];
					}
					if (myJson.Keys.Contains ("join_user_sex")) {
						GameFactory.GetInstance ().playerModelAnother.playerSex = int.Parse((string)myJson ["join_user_sex"]);
					}
					GameFactory.GetInstance ().playerModelAnother.onLine_status = ("1");
				}
				GameFactory.GetInstance ().joinMemoryRoomUI.SetActive (true);
			} else {
				GameFactory.GetInstance ().homePageUI.transform.Find("Room").GetComponent<RoomList> ().showMyMemoryRoom();
			}

		}
	}

	/// <summary>
	/// Handles the result of joining a memory room. Status "0" reports messages and reloads the
	/// lobby. Any other status, including a missing one, sets up the room and asks for its
	/// attributes. queueExecutable is raised at the end either way.
	/// </summary>
	public static void joinGame(string message)
	{
		// The callback flag is set before parsing, so it is raised even if parsing later throws.
		GameFactory.GetInstance ().gamePlayModel.joinMemoryRoomCallBack = true;
		JsonData myJson = JsonMapper.ToObject (message);
		string status = string.Empty;
		if (myJson.Keys.Contains ("status")) {
			status = (string)myJson ["status"];
		}
		if (status.Equals ("0")) {
			GameFactory.GetInstance ().joinMemoryRoomUI.SetActive (false);
			if (myJson.Keys.Contains ("create_result_message")) {
				string create_result_message=((string)myJson["create_result_message"]);
				// Each result message has the form uid@text, for example u1@full. The toast shows
				// only when the uid part is this client's. The text needs at least one @, or
				// result_message[1] throws IndexOutOfRangeException.
				string[] result_message = create_result_message.Split (new char[] { '@' });
				if(result_message[0].Equals(GameFactory.GetInstance().playerModel.uid)&&!result_message[1].Equals(string.Empty)){
					GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(result_message[1]);
				}
			}
			if (myJson.Keys.Contains ("join_result_message")) {
				string join_result_message = ((string)myJson ["join_result_message"]);
				string[] result_message = join_result_message.Split (new char[]{ '@' });
				if (result_message [0].Equals (GameFactory.GetInstance ().playerModel.uid) && !result_message [1].Equals (string.Empty)) {
					GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(result_message[1]);
				} 
				GameFactory.GetInstance().gamePlayModel.joinPlayerCreateMemoryRoom = true;
			}
			// The lobby list is requested again for RoomList.type when the network and login are
			// up; otherwise the cannot-connect screen is shown.
			if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				SmartFox.smartExtension ("lobby_events", "lobby_type", GameFactory.GetInstance ().homePageUI.transform.Find ("Room").GetComponent<RoomList> ().type);
			} else {
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cannotConnect ();
			}
		} else {
			GameFactory.GetInstance().roomModel.roomNumber = (string)myJson ["roomName"];
			// roomModel is a JSON string inside the reply and is parsed a second time. Type 1 and
			// 2 rooms use the eight-ball rule and type 3 the twenty-three rule.
			JsonData roomJson=JsonMapper.ToObject( (string)myJson ["roomModel"]);
			if (roomJson.Keys.Contains ("room_type")) {
				int room_type=(int)roomJson["room_type"];
				switch (room_type) {
				case 1:
					GameFactory.GetInstance().roomModel.roomType = MatchType.integral_room;
					GameFactory.GetInstance().gamePlayModel.gameRule = GameRule.EightBallGame;
					break;
				case 2:
					GameFactory.GetInstance().roomModel.roomType = MatchType.hb_room;
					GameFactory.GetInstance().gamePlayModel.gameRule = GameRule.EightBallGame;
					break;
				case 3:
					GameFactory.GetInstance().roomModel.roomType = MatchType.twentyThree;
					GameFactory.GetInstance().gamePlayModel.gameRule = GameRule.TwentyThreeGame;
					break;
				default:
					break;
				}
			}
			if (myJson.Keys.Contains ("random_order")) {
				string randomBallList = (string)myJson["random_order"];
				// The text is parsed without jsonFormat because the brackets inside random_order
				// are needed. Example: "[3,1,2]" becomes the list 3, 1, 2 for twentyThreeBallList.
				GameFactory.GetInstance().gamePlayModel.twentyThreeBallList=JsonMapper.ToObject<List<int>>(randomBallList);
			} 
			// create_user_phone is compared with this client's uid to set ownership as opposite
			// flags on the two player models.
			if (roomJson.Keys.Contains ("create_user_phone")) {
				string uid = (string)roomJson ["create_user_phone"];
				if (uid.Equals (GameFactory.GetInstance ().playerModel.uid)) {
					GameFactory.GetInstance().playerModel.ownerBool = true;
					GameFactory.GetInstance().playerModelAnother.ownerBool = false;
				} else {
					GameFactory.GetInstance().playerModel.ownerBool = false;
					GameFactory.GetInstance().OnGUI += "44444";
					GameFactory.GetInstance().playerModelAnother.ownerBool = true;
				}
				GameFactory.GetInstance().OnGUI += "ownerBool=" + GameFactory.GetInstance().playerModel.ownerBool;
			}
			// Mode "1" is set as a user variable and locally before the room attribute request
			// goes out with the priority type; the reply to that request is the one roomAttribute
			// handles as priority.
			SmartFox.addUserVariable ("mode_value", "1");
			GameFactory.GetInstance ().gamePlayModel.gameMode = ("1");
			SmartFox.smartRoomAttribute (GameFactory.GetInstance ().roomModel.roomNumber, SmartFoxType.priority.ToString ());
			SmartFox.smartUserAttribute(GameFactory.GetInstance ().roomModel.roomNumber,GameFactory.GetInstance ().playerModel.gameUserName);
		}
		GameFactory.GetInstance ().queueExecutable = true;
	}

	/// <summary>
	/// Handles joining a private room. Status "0" shows noRoom and reloads the lobby. Status "1"
	/// records the room and enters it as a friend_pk match. Any other status does nothing. A
	/// missing status key throws from the indexer.
	/// </summary>
	public static void joinPrivateRoom(string message)
	{
		message = jsonFormat(message);
		JsonData myJson = JsonMapper.ToObject (message);
		//status=0 失败  status=1 成功
		string status=(string)myJson ["status"];
		switch (status) {
		case "0":
			GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.noRoom);
			if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				SmartFox.smartExtension ("lobby_events", "lobby_type", GameFactory.GetInstance ().homePageUI.transform.Find ("Room").GetComponent<RoomList> ().type);
			} else {
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cannotConnect ();
			}
			break;
		case "1":
			string roomName = string.Empty;
			if (myJson.Keys.Contains ("roomName")) {
				roomName = (string)myJson["roomName"];
			}
			if (myJson.Keys.Contains ("by_userCode")) {
				GameFactory.GetInstance().playerModel.otherUserCode=(string)myJson["by_userCode"];
			}
			GameFactory.GetInstance ().roomModel.roomNumber=roomName;
			GameFactory.GetInstance().gamePlayModel.matchType = MatchType.friend_pk;
			GameFactory.GetInstance ().gamePlayModel.roomStatusBool = true;
			GameFactory.GetInstance ().gamePlayModel.gameMode = ("JoinRoom");
			// The game UI is entered and the choose_mode count-down requested only when the game
			// UI is hidden, so a repeated success reply while in game only updates the fields
			// above.
			if (!GameFactory.GetInstance ().gameUI.activeSelf) {
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().intoGameUI ();
				SmartFox.smartMatchCountDown ("choose_mode", GameFactory.GetInstance ().roomModel.roomNumber, GameFactory.GetInstance ().gamePlayModel.matchType.ToString ());
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Switches the turn to change_user and resets the table for the next shot. frame and
	/// round_number are optional integers; change_user and if_kaiqiu are required.
	/// </summary>
	public static void changeStrikeUser(string message)
	{
		message = jsonFormat(message);
		JsonData myJson = JsonMapper.ToObject (message);
		string userName = (string)myJson ["change_user"];
		if (myJson.Keys.Contains ("frame")) {
			GameFactory.GetInstance().gamePlayModel.gameFrame = (int)myJson["frame"];
		}
		if (myJson.Keys.Contains ("round_number")) {
			GameFactory.GetInstance().gamePlayModel.twentyThreeCurrentRound = (int)myJson ["round_number"];
		}
		GameFactory.GetInstance().gamePlayModel.changeUserCode = userName;
		// Unlike roomAttribute, if_kaiqiu arrives here as a string. 0 gives LineFreeBall without
		// serving and 1 gives FreeBall with serving; other values leave change and serveCueBall as
		// they were.
		int ifKQ = int.Parse ((string)myJson ["if_kaiqiu"]);
		if (ifKQ == 0) {
			GameFactory.GetInstance().change=Change.LineFreeBall;
			GameFactory.GetInstance ().gamePlayModel.serveCueBall = false;
		} else if (ifKQ == 1) {
			GameFactory.GetInstance().change=Change.FreeBall;
			GameFactory.GetInstance ().gamePlayModel.serveCueBall = true;
		}
		GameFactory.GetInstance ().playMode = PlayMode.ChooseBall;
		// Every ball's speed is zeroed before strike_player is raised, so the next turn starts
		// from still balls.
		foreach (int key in GameFactory.GetInstance().ballDic.Keys) {
			GameFactory.GetInstance ().ballDic [key].GetComponent<Ball> ().speedZero ();
		}
		GameFactory.GetInstance ().gamePlayModel.strike_player = true;
	}

	/// <summary>
	/// again_status is a required numeric string; againResultBool is raised after againGame holds
	/// the parsed value.
	/// </summary>
	public static void againGame(string message)
	{
		message=jsonFormat(message);
		JsonData myJson=JsonMapper.ToObject(message);
		GameFactory.GetInstance().gamePlayModel.againGame=int.Parse((string)myJson["again_status"]);
		GameFactory.GetInstance().gamePlayModel.againResultBool=true;
	}

	/// <summary>
	/// user_info carries the opponent's record as a JSON string, which is passed whole to
	/// userAttribute for playerModelAnother.
	/// </summary>
	public static void reconnectOtherInfo(string message)
	{
		message = jsonFormat(message);
		JsonData myJson = JsonMapper.ToObject (message);
		string user_info = (string)myJson ["user_info"];
		// userAttribute runs jsonFormat again on the nested text and sets
		// playerModelAnother.download.
		userAttribute (GameFactory.GetInstance ().playerModelAnother,user_info);
	}

	/// <summary>
	/// Rebuilds historyList from user_history_record, a JSON array held as a string. Every listed
	/// key is required in each entry except loser_expend_type, and the int keys must be JSON
	/// integers.
	/// </summary>
	public static void historyInfo(string message)
	{
		JsonData myJson = JsonMapper.ToObject (message);

		string user_history_record=(string)myJson["user_history_record"];

		JsonData jd=JsonMapper.ToObject(user_history_record);
		
		// The list is cleared before parsing, so an exception part-way leaves only the entries
		// added so far.
		GameFactory.GetInstance().historyList.Clear();
		for (int i=0;i<jd.Count;i++){
			HistoryModel historyModel=new HistoryModel();
			historyModel.type=(int)jd[i]["type"];
			historyModel.mateType=(int)jd[i]["mateType"];
			historyModel.winner_ucode=(string)jd[i]["winner_ucode"];
			historyModel.winner_uname=(string)jd[i]["winner_uname"];
			historyModel.winner_icon_url=(string)jd[i]["winner_icon_url"];
			historyModel.winner_icon_type=(int)jd[i]["winner_icon_type"];
			historyModel.winner_award_value=((string)jd[i]["winner_award_value"]);
			historyModel.winner_sex=(int)jd[i]["winner_sex"];
			historyModel.loser_uname=(string)jd[i]["loser_uname"];
			historyModel.loser_icon_url=(string)jd[i]["loser_icon_url"];
			historyModel.loser_ucode=(string)jd[i]["loser_ucode"];
			historyModel.loser_icon_type=(int)jd[i]["loser_icon_type"];
			historyModel.loser_sex=(int)jd[i]["loser_sex"];
			historyModel.loser_expend_value=((string)jd[i]["loser_expend_value"]);
			historyModel.createDate=((string)jd[i]["createDate"]);
			if(jd[i].Keys.Contains("loser_expend_type")){
				historyModel.loser_expend_type=((int)jd[i]["loser_expend_type"]);
			}
			GameFactory.GetInstance().historyList.Add(historyModel);
		}
		// historyInfoBool is raised only when at least one entry was read, so an empty history
		// leaves the flag as it was.
		if (GameFactory.GetInstance ().historyList.Count > 0) {
			GameFactory.GetInstance().gamePlayModel.historyInfoBool = true;
		}
	}

	/// <summary>
	/// Fills playerModelInfo from the userInfo JSON string and then raises battleinfoBool; every
	/// key is optional.
	/// </summary>
	public static void battleinfo(string message)
	{
		message=jsonFormat(message);
		JsonData myJson=JsonMapper.ToObject(message);
		string userInfo=((string)myJson["userInfo"]);
		JsonData jd=JsonMapper.ToObject(userInfo);
		if(jd.Keys.Contains("circleName")){
			GameFactory.GetInstance().playerModelInfo.circleName = (string)jd ["circleName"];
		}
		//是否是圈主
		if (jd.Keys.Contains ("if_captain")) {
			GameFactory.GetInstance ().playerModelInfo.if_captain = (int)jd ["if_captain"];
		}
		//胜率
		if (jd.Keys.Contains ("win_rate")) {
			// LitJson's double cast accepts only nodes parsed as doubles, so win_rate and
			// run_away_rate need a fractional form such as 0.0; a bare 0 parses as an integer and
			// the cast throws.
			GameFactory.GetInstance ().playerModelInfo.win_rate = (double)jd ["win_rate"];
		}
		//逃逸率
		if (jd.Keys.Contains ("run_away_rate")) {
			GameFactory.GetInstance ().playerModelInfo.run_away_rate = (double)jd ["run_away_rate"];
		}
		//综合排名
		if (jd.Keys.Contains ("comprehensive")) {
			GameFactory.GetInstance ().playerModelInfo.comprehensive = (int)jd ["comprehensive"];
		}
		//总场次
		if (jd.Keys.Contains ("total_number")) {
			// total_number is read as a double and truncated toward zero, so 57.0 becomes 57.
			GameFactory.GetInstance ().playerModelInfo.total_number = (int)(double)jd ["total_number"];
		}
		//杂轻
		if (jd.Keys.Contains ("zhaqing")) {
			GameFactory.GetInstance ().playerModelInfo.zhaqing = (string)jd ["zhaqing"];
		}
		//节轻
		if (jd.Keys.Contains ("jieqing")) {
			GameFactory.GetInstance ().playerModelInfo.jieqing = (string)jd ["jieqing"];
		}
		//三连胜
		if (jd.Keys.Contains ("three_win_streak")) {
			GameFactory.GetInstance ().playerModelInfo.three_win_streak = (string)jd ["three_win_streak"];
		}
		GameFactory.GetInstance().gamePlayModel.battleinfoBool=true;
	}

	/// <summary>
	/// Decides from gz_type and result whether a follow or unfollow worked. gz_type 0 with result 0
	/// sets followSuccess silently. gz_type 1 with result 1 sets it and shows a toast. gz_type 2
	/// with result 1 sets cancelFollowSuccess and shows a toast. Any other pair changes nothing.
	/// </summary>
	public static void follow(string message)
	{
		message=jsonFormat(message);
		JsonData myJson=JsonMapper.ToObject(message);
		string type = string.Empty;
		string result = string.Empty;
		if (myJson.Keys.Contains ("gz_type")) {
			type=((string)myJson["gz_type"]);
		}
		if (myJson.Keys.Contains ("result")) {
			result=((string)myJson["result"]);
		}
		if (type.Equals ("0")) {
			if (result.Equals ("0")) {
				GameFactory.GetInstance ().gamePlayModel.followSuccess = true;
			} 
		} else if (type.Equals("1")){
			if (result.Equals ("1")) {
				GameFactory.GetInstance ().gamePlayModel.followSuccess = true;
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame>().showToast(StringConfig.followSuccess);
			}
		} else if (type.Equals ("2")) {
			if (result.Equals ("1")) {
				GameFactory.GetInstance ().gamePlayModel.cancelFollowSuccess = true;
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame>().showToast(StringConfig.dontFollowSuccess);
			}
		}
	}

	/// <summary>
	/// Rebuilds gameTypeModelDic from configuration_value, a JSON array held as a string, with one
	/// GameTypeModel per entry keyed by its mode_value. Every field is optional and, apart from
	/// score_23_round_value, must be a string.
	/// </summary>
	public static void configValue(string message)
	{
		JsonData myJson = JsonMapper.ToObject (message);
		string configuration_value=(string)myJson["configuration_value"];
		JsonData json = JsonMapper.ToObject (configuration_value);
		// The dictionary is cleared only when the new array has entries, so an empty configuration
		// keeps the previous one.
		if (json.Count > 0) {
			GameFactory.GetInstance ().gameTypeModelDic.Clear ();
		}
		for (int i = 0; i < json.Count; i++) {
			GameTypeModel gameTypeModel = new GameTypeModel ();
			if (json [i].Keys.Contains ("mode_value")) {
				gameTypeModel.gameMode = (string)json [i] ["mode_value"];
			}
			if (json [i].Keys.Contains ("award_gold_value")) {
				gameTypeModel.awardGold = (string)json [i] ["award_gold_value"];
			}
			if (json [i].Keys.Contains ("expend_gold_value")) {
				gameTypeModel.expendGold = (string)json [i] ["expend_gold_value"];
			}
			if (json [i].Keys.Contains ("gold_title")) {
				gameTypeModel.gold_title = (string)json [i] ["gold_title"];
			}
			if (json [i].Keys.Contains ("hb_expend_value")) {
				gameTypeModel.expend_gold_hb = (string)json [i] ["hb_expend_value"];
			}
			if (json [i].Keys.Contains ("hb_award_value")) {
				gameTypeModel.award_RMB_hb = (string)json [i] ["hb_award_value"];
			}
			if (json [i].Keys.Contains ("expend_pk")) {
				gameTypeModel.expend_silver_pk = (string)json [i] ["expend_pk"];
			}
			if (json [i].Keys.Contains ("title_pk")) {
				gameTypeModel.pk_title = (string)json [i] ["title_pk"];
			}
			if (json [i].Keys.Contains ("timing_vip")) {
				gameTypeModel.timing_vip = (string)json [i] ["timing_vip"];
			}
			if (json [i].Keys.Contains ("share_award_yb")) {
				gameTypeModel.share_award_yb = (string)json [i] ["share_award_yb"];
			}
			if (json [i].Keys.Contains ("emo_buy_value")) {
				gameTypeModel.emo_buy_value = (string)json [i] ["emo_buy_value"];
			}
			if (json [i].Keys.Contains ("emo_limit_time")) {
				gameTypeModel.emo_limit_time = (string)json [i] ["emo_limit_time"];
			}
			if (json [i].Keys.Contains ("user_everyday_free_jf")) {
				gameTypeModel.user_everyday_free_jf = (string)json [i] ["user_everyday_free_jf"];
			}
			if (json [i].Keys.Contains ("vip_everyday_free_jf")) {
				gameTypeModel.vip_everyday_free_jf = (string)json [i] ["vip_everyday_free_jf"];
			}
			//轰炸模式配置
			if (json [i].Keys.Contains ("competition_hb_award_min")) {
				gameTypeModel.competition_hb_award_min = (string)json [i] ["competition_hb_award_min"];
			}
			if (json [i].Keys.Contains ("competition_hb_award_max")) {
				gameTypeModel.competition_hb_award_max = (string)json [i] ["competition_hb_award_max"];
			}
			if (json [i].Keys.Contains ("competition_hb_expend_integral")) {
				gameTypeModel.competition_hb_expend_integral = (string)json [i] ["competition_hb_expend_integral"];
			}
			//比赛模式配置
			if (json [i].Keys.Contains ("competition_integral_award_gold")) {
				gameTypeModel.competition_integral_award_gold = (string)json [i] ["competition_integral_award_gold"];
			}
			if (json [i].Keys.Contains ("competition_integral_award_yb")) {
				gameTypeModel.competition_integral_award_yb = (string)json [i] ["competition_integral_award_yb"];
			}
			if (json [i].Keys.Contains ("competition_integral_expend_gold")) {
				gameTypeModel.competition_integral_expend_gold = (string)json [i] ["competition_integral_expend_gold"];
			}
			if (json [i].Keys.Contains ("competition_integral_expend_yb")) {
				gameTypeModel.competition_integral_expend_yb = (string)json [i] ["competition_integral_expend_yb"];
			}

			if (json [i].Keys.Contains ("award_integral_free")) {
				gameTypeModel.award_integral_free = (string)json [i] ["award_integral_free"];
			}
			if (json [i].Keys.Contains ("award_integral_free_vip")) {
				gameTypeModel.award_integral_free_vip = (string)json [i] ["award_integral_free_vip"];
			}

			if (json [i].Keys.Contains ("competition_free_integral_limit")) {
				gameTypeModel.competition_free_integral_limit = (string)json [i] ["competition_free_integral_limit"];
			}
			if (json [i].Keys.Contains ("competition_free_integral_limit_vip")) {
				gameTypeModel.competition_free_integral_limit_vip = (string)json [i] ["competition_free_integral_limit_vip"];
			}

			//23
			if (json [i].Keys.Contains ("score_23_round_value")) {
				// score_23_round_value is the only integer field; the rest stay strings and are
				// parsed where they are used, as coinValue does.
				gameTypeModel.score_23_round_value = (int)json [i] ["score_23_round_value"];
			}
			if (json [i].Keys.Contains ("tournament_free_integral_award_value")) {
				gameTypeModel.tournament_free_integral_award_value = (string)json [i] ["tournament_free_integral_award_value"];
			}
			if (json [i].Keys.Contains ("tournament_gold_integral_award_gold_value")) {
				gameTypeModel.tournament_gold_integral_award_gold_value = (string)json [i] ["tournament_gold_integral_award_gold_value"];
			}
			if (json [i].Keys.Contains ("game_guidance_award_gold")) {
				gameTypeModel.game_guidance_award_gold = (string)json [i] ["game_guidance_award_gold"];
			}
			if (json [i].Keys.Contains ("game_guidance_award_bonus")) {
				gameTypeModel.game_guidance_award_bonus = (string)json [i] ["game_guidance_award_bonus"];
			}
			// Dictionary.Add throws ArgumentException when two entries share a mode_value, leaving
			// the dictionary holding only the entries added before it.
			GameFactory.GetInstance ().gameTypeModelDic.Add (gameTypeModel.gameMode, gameTypeModel);
		}
		// The spend labels are refreshed only when the room list is showing.
		if (GameFactory.GetInstance ().homePageUI.transform.Find ("Room").gameObject.activeSelf) {
			GameFactory.GetInstance ().homePageUI.transform.Find ("Room").GetComponent<RoomList> ().spendShow ();
		}
	}

	/// <summary>
	/// After the balances are refreshed, the pending action is retried: create or join a room, or
	/// buy an emoticon pack, or start the red-packet quick match, according to gameNeedCoin and the
	/// button pressed. Price checks read the mode "1" configuration entry, so configValue must have
	/// loaded it, or the lookup throws KeyNotFoundException.
	/// </summary>
	public static void coinValue(string message)
	{
		// The balance fields are updated first, so the checks below compare against the new
		// amounts.
		JsonData myJson = JsonMapper.ToObject (message);
		if (myJson.Keys.Contains ("gold")) {
			GameFactory.GetInstance().playerModel.gold = int.Parse((string)myJson ["gold"]);
		}
		if (myJson.Keys.Contains ("yb")) {
			GameFactory.GetInstance().playerModel.silver = int.Parse((string)myJson ["yb"]);
		}
		if (myJson.Keys.Contains ("balance")) {
			GameFactory.GetInstance().playerModel.balance = float.Parse((string)myJson ["balance"], CultureInfo.InvariantCulture);
		}
		if (myJson.Keys.Contains ("integral")) {
			GameFactory.GetInstance().playerModel.integral = float.Parse((string)myJson ["integral"], CultureInfo.InvariantCulture);
		}
		if (myJson.Keys.Contains ("free_integral_num")) {
			GameFactory.GetInstance().playerModel.free_integral_num = int.Parse((string)myJson ["free_integral_num"]);
		}
		if (myJson.Keys.Contains ("if_vip")) {
			GameFactory.GetInstance().playerModel.if_vip = ((string)myJson["if_vip"]);
		}
		if (myJson.Keys.Contains ("if_lottery")) {
			GameFactory.GetInstance().playerModel.if_lottery = ((string)myJson["if_lottery"]);
		}
		GameFactory.GetInstance().homePageUI.transform.Find("Room").GetComponent<RoomList>().refresh();
		// Without network or login, nothing is retried and the cannot-connect screen is shown.
		if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
			switch (GameFactory.GetInstance ().gamePlayModel.gameNeedCoin) {
			case GameNeedCoin.Integral_Gold_Room:
				// The configured cost is a string, parsed with int.Parse for each check. Example:
				// gold 500 against "300" goes ahead; gold 200 opens the BuyGold screen instead.
				if (GameFactory.GetInstance ().playerModel.gold >= int.Parse (GameFactory.GetInstance ().gameTypeModelDic ["1"].competition_integral_expend_gold)) {
					if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.CreateRoom_Button) {
						// The first argument is the room type, as in createMemoryRoom's codes: 1
						// integral, 2 hb, 3 twentyThree. Gold rooms pass "1" third, free rooms "2"
						// and the hb room "3".
						SmartFox.smartCreateMemoryRoom ("1", GameFactory.GetInstance ().roomModel.roomName, "1");
					} else if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.JoinRoom_Botton) {
						SmartFox.smartJoinOrDelMemoryRoom ("join_room_control_events", GameFactory.GetInstance ().roomModel.roomNumber, "1", "1");
					}
				} else {
					GameFactory.GetInstance ().buyToApp.transform.Find ("BuyGold").gameObject.SetActive (true);
				}
				break;
			// Free rooms have no balance check; create or join is sent straight away.
			case GameNeedCoin.Integral_Free_Room:
				if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.CreateRoom_Button) {
					SmartFox.smartCreateMemoryRoom ("1", GameFactory.GetInstance ().roomModel.roomName, "2");
				} else if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.JoinRoom_Botton) {
					SmartFox.smartJoinOrDelMemoryRoom ("join_room_control_events", GameFactory.GetInstance ().roomModel.roomNumber, "1", "2");
				}
				break;
			case GameNeedCoin.TwentyThree_Gold_Room:
				if (GameFactory.GetInstance ().playerModel.gold >= int.Parse (GameFactory.GetInstance ().gameTypeModelDic ["1"].competition_integral_expend_gold)) {
					if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.CreateRoom_Button) {
						SmartFox.smartCreateMemoryRoom ("3", GameFactory.GetInstance ().roomModel.roomName, "1");
					} else if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.JoinRoom_Botton) {
						SmartFox.smartJoinOrDelMemoryRoom ("join_room_control_events", GameFactory.GetInstance ().roomModel.roomNumber, "3", "1");
					}
				} else {
					GameFactory.GetInstance ().buyToApp.transform.Find ("BuyGold").gameObject.SetActive (true);
				}
				break;
			case GameNeedCoin.TwentyThree_Free_Room:
				if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.CreateRoom_Button) {
					SmartFox.smartCreateMemoryRoom ("3", GameFactory.GetInstance ().roomModel.roomName, "2");
				} else if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.JoinRoom_Botton) {
					SmartFox.smartJoinOrDelMemoryRoom ("join_room_control_events", GameFactory.GetInstance ().roomModel.roomNumber, "3", "2");
				}
				break;
			case GameNeedCoin.HongBaoMode:
				// The hb mode compares integral with competition_hb_expend_integral, parsed with
				// InvariantCulture so "10.5" reads the same on any locale.
				if (GameFactory.GetInstance ().playerModel.integral >= float.Parse (GameFactory.GetInstance ().gameTypeModelDic ["1"].competition_hb_expend_integral, CultureInfo.InvariantCulture)) {
					if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.CreateRoom_Button) {
						SmartFox.smartCreateMemoryRoom ("2", GameFactory.GetInstance ().roomModel.roomName, "3");
					} else if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.JoinRoom_Botton) {
						SmartFox.smartJoinOrDelMemoryRoom ("join_room_control_events", GameFactory.GetInstance ().roomModel.roomNumber, "2", "3");
					} else if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.HongBaoGame_Button || GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.HongBaoAgainGame_Button) {
						// The again button is on a result screen: the home page shows first.
						GameFactory.GetInstance ().homePageUI.SetActive (true);
						GameFactory.GetInstance ().gameoverUI.SetActive (false);
						GameFactory.GetInstance ().homePageUI.transform.Find ("HomePageOnClick").GetComponent<HomePageOnClick> ().matchHongBao ();
					}
				} else {
					GameFactory.GetInstance ().buyToApp.transform.Find ("NeedMoreIntegral").gameObject.SetActive (true);
				}
				break;
			case GameNeedCoin.PK_1:
				if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.CreateRoom_Button) {
					// In PK_1 only creating a room checks silver against expend_pk; joining sends
					// smartJoinPrivateRoom without a check.
					if (GameFactory.GetInstance ().playerModel.silver >= int.Parse (GameFactory.GetInstance ().gameTypeModelDic ["1"].expend_silver_pk)) {
						GameFactory.GetInstance ().gamePlayModel.matchType = MatchType.friend_pk;
						SmartFox.smartCreateRoom (GameFactory.GetInstance ().gamePlayModel.matchType.ToString (),"1");
					} else {
						GameFactory.GetInstance ().buyToApp.transform.Find ("NeedMoreSilver").gameObject.SetActive (true);
					}
				} else if (GameFactory.GetInstance ().gamePlayModel.useCoinButton == UseCoinButton.JoinRoom_Botton) {
					SmartFox.smartJoinPrivateRoom (GameFactory.GetInstance ().roomModel.roomNumber);
				}
				break;
			case GameNeedCoin.Expression:
				// Buying the emoticon pack compares gold with emo_buy_value and sends the buy
				// request with empty arguments.
				if (GameFactory.GetInstance ().playerModel.gold >= int.Parse (GameFactory.GetInstance ().gameTypeModelDic ["1"].emo_buy_value)) {
					SmartFox.smartExtension ("emoticon_package_buy_events", string.Empty, string.Empty);
				}else {
					GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast("金币不足，无法开通");
				}
				break;
			// PK_3 and PK_5 take no action.
			case GameNeedCoin.PK_3:


				break;
			case GameNeedCoin.PK_5:


				break;
			default:
				break;
			}
		} else {
			GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
		}
	}

	/// <summary>
	/// Rebuilds followList from list, a JSON array held as a string. icon is read only when
	/// iconType is 0, and if_captain only when circleName is non-empty; a missing circleName is
	/// stored as an empty string.
	/// </summary>
	public static void followList(string message)
	{
		JsonData myJson = JsonMapper.ToObject (message);
		string list=(string)myJson["list"];
		JsonData json = JsonMapper.ToObject(list);
		GameFactory.GetInstance().followList.Clear();
		for (int i=0;i<json.Count;i++){
			FollowModel followModel=new FollowModel();
			if (json [i].Keys.Contains ("user_name")) {
				followModel.user_name=(string)json[i]["user_name"];
			}
			if (json [i].Keys.Contains ("iconType")) {
				followModel.iconType=(int)json[i]["iconType"];
				if (followModel.iconType == 0 && json [i].Keys.Contains ("icon")) {
					followModel.icon=(string)json [i] ["icon"];
				}
			}
			if (json [i].Keys.Contains ("sex")) {
				followModel.sex=(int)json[i]["sex"];
			}
			if (json [i].Keys.Contains ("circleName")) {
				followModel.circleName=(string)json[i]["circleName"];
				if (!followModel.circleName.Equals (string.Empty)) {
					if (json [i].Keys.Contains ("if_captain")) {
						followModel.if_captain=(int)json[i]["if_captain"];
					}
				}
			} else {
				followModel.circleName = string.Empty;
			}
			if (json [i].Keys.Contains ("phone")) {
				followModel.phone=(string)json[i]["phone"];
			}
			GameFactory.GetInstance().followList.Add(followModel);
		}
		// followBool is raised only for a non-empty list, so an empty list leaves the flag as it
		// was.
		if (GameFactory.GetInstance ().followList.Count > 0) {
			GameFactory.GetInstance ().gamePlayModel.followBool = true;
		}
	}

	public static void validation_token(string message)
	{
		// Disconnects only when result is "0"; any other result does nothing, and a missing result
		// key throws.
		JsonData jd = JsonMapper.ToObject(message);
		string result=(string)jd["result"];
		if (result.Equals ("0")) {
			SmartFox.smartDisconnect ();
		}
	}

	public static void lastHistory(string message)
	{
		// The raw text is kept unparsed; canShowlastHistory marks that lastHistoryString holds a
		// new value.
		GameFactory.GetInstance ().gamePlayModel.canShowlastHistory = true;
		GameFactory.GetInstance ().gamePlayModel.lastHistoryString = message;
	}

	/// <summary>
	/// Splits the lobby reply on '@' into five parts: lobby type, gold room count, hb room count,
	/// this player's own room as JSON or empty, and the room list JSON. Example: 1@12@7@@[...] is
	/// the gold lobby with no own room. Fewer parts throw IndexOutOfRangeException, and an '@'
	/// inside the JSON would shift every later part.
	/// </summary>
	public static void roomList(string message)
	{
		string[] roomArray = message.Split (new char[] { '@' });
				string lobby_type=roomArray[0];
		GameFactory.GetInstance ().gold_onLine_number = roomArray[1];//金币房人数
		GameFactory.GetInstance ().hb_onLine_number = roomArray[2];//红包房人数
				string create_room_info=roomArray[3];
				string room_list=roomArray[4];
				// All five lists are cleared. roomList is not refilled here, and only the list
				// matching lobby_type is filled below.
				GameFactory.GetInstance().allRoomList.Clear();
		GameFactory.GetInstance().hongBaoRoomList.Clear();
		GameFactory.GetInstance().goldRoomList.Clear();
		GameFactory.GetInstance().twentyThreeRoomList.Clear();
		GameFactory.GetInstance().roomList.Clear();

				//我的房间
				if (!create_room_info.Equals (string.Empty)) {
					// The own room is built before the list is parsed, so it is always added first
					// and leads its list.
					JsonData create_roomJD = JsonMapper.ToObject (create_room_info);
					RoomModel memoryModel = new RoomModel ();
					if (create_roomJD.Keys.Contains ("room_name")) {
						memoryModel.roomName = (string)create_roomJD ["room_name"];
					}
					if (create_roomJD.Keys.Contains ("room_number")) {
						memoryModel.roomNumber = (string)create_roomJD ["room_number"];
					}
					// room_type defaults to 1, so an own room without the key counts as
					// integral_room.
					int room_type = 1;
					if (create_roomJD.Keys.Contains ("room_type")) {
						room_type = (int)create_roomJD ["room_type"];
					}
					switch (room_type) {
					case 1:
						memoryModel.roomType = MatchType.integral_room;
						break;
					case 2:
						memoryModel.roomType = MatchType.hb_room;
						break;
					case 3:
						memoryModel.roomType = MatchType.twentyThree;
						break;
					}
					if (create_roomJD.Keys.Contains ("create_user_userName")) {
						memoryModel.createPlayer.playerName = (string)create_roomJD ["create_user_userName"];
					}
					if (create_roomJD.Keys.Contains ("create_user_iconUrl")) {
						memoryModel.createPlayer.playerPhoto = (string)create_roomJD ["create_user_iconUrl"];
					}
					if (create_roomJD.Keys.Contains ("create_user_sex")) {
						memoryModel.createPlayer.playerSex = (int)create_roomJD ["create_user_sex"];
					}
					if (create_roomJD.Keys.Contains ("total_number")) {
						memoryModel.createPlayer.total_number = (int)create_roomJD ["total_number"];
					}
					if (create_roomJD.Keys.Contains ("zd_name")) {
						memoryModel.createPlayer.circleName = (string)create_roomJD ["zd_name"];
					}
					if (create_roomJD.Keys.Contains ("create_user_phone")) {
						memoryModel.createPlayer.uid = (string)create_roomJD ["create_user_phone"];
					}
					if (create_roomJD.Keys.Contains ("create_user_userCode")) {
						memoryModel.createPlayer.userCode = (string)create_roomJD ["create_user_userCode"];
					}
					if (create_roomJD.Keys.Contains ("total_number")) {
						memoryModel.createPlayer.total_number = (int)create_roomJD ["total_number"];
					}
					//vip
					if (create_roomJD.Keys.Contains ("create_user_if_vip")) {
						memoryModel.createPlayer.if_vip = (string)create_roomJD ["create_user_if_vip"];
					}
					//雷蛛
					if (create_roomJD.Keys.Contains ("create_user_if_champion")) {
						memoryModel.createPlayer.leizhu = (string)create_roomJD ["create_user_if_champion"];
					}
					//免费房间类型
					if (create_roomJD.Keys.Contains ("create_expend_type")) {
						memoryModel.roomExpendType = (int)create_roomJD ["create_expend_type"];
					}




		// lobby_type routes rooms the same way as in roomListReturn: "1" gold, "2" hongBao, "3"
		// all, "4" twentyThree. Any other value adds nothing.
		switch(lobby_type){
		case "1":
			GameFactory.GetInstance().goldRoomList.Add(memoryModel);
			break;
		case "2":
			GameFactory.GetInstance().hongBaoRoomList.Add(memoryModel);
			break;
		case "3":
			GameFactory.GetInstance().allRoomList.Add(memoryModel);
			break;
		case "4":
			GameFactory.GetInstance().twentyThreeRoomList.Add(memoryModel);
			break;
		default:
			break;
		}

				}
		JsonData room_list_JD=JsonMapper.ToObject(room_list);
			// For lobby 3 the room list is an object holding three arrays, appended in the order
			// hb, gold, score_23. Every other lobby sends one plain array.
			if (lobby_type.Equals ("3")) {
				if (room_list_JD.Keys.Contains ("hb_lobby_list")) {
					roomListReturn (room_list_JD ["hb_lobby_list"], lobby_type);
				}
				if (room_list_JD.Keys.Contains ("gold_lobby_list")) {
					roomListReturn (room_list_JD ["gold_lobby_list"], lobby_type);
				}
				if (room_list_JD.Keys.Contains ("score_23_lobby_list")) {
					roomListReturn (room_list_JD ["score_23_lobby_list"], lobby_type);
				}
			} else {
				roomListReturn (room_list_JD, lobby_type);
			}

		// homePageRoomList is raised after all lists are filled.
		GameFactory.GetInstance().gamePlayModel.homePageRoomList = true;

	}

	/// <summary>
	/// Turns each element of jdList into a RoomModel using the same field rules as the own-room
	/// block in roomList, and appends it to the list chosen by lobby_type.
	/// </summary>
	public static void roomListReturn(JsonData jdList,string lobby_type)
	{
		for (int i = 0; i < jdList.Count; i++) {
			RoomModel roomModel = new RoomModel ();
			if (jdList [i].Keys.Contains ("room_name")) {
				roomModel.roomName = (string)jdList [i] ["room_name"];
			}
			if (jdList [i].Keys.Contains ("room_number")) {
				roomModel.roomNumber = (string)jdList [i] ["room_number"];
			}
			// A room without room_type is treated as type 1, integral_room; codes other than 1 to
			// 3 leave roomType at its default.
			int room_type = 1;
			if (jdList [i].Keys.Contains ("room_type")) {
				room_type = (int)jdList [i] ["room_type"];
			}
			switch (room_type) {
			case 1:
				roomModel.roomType = MatchType.integral_room;
				break;
			case 2:
				roomModel.roomType = MatchType.hb_room;
				break;
			case 3:
				roomModel.roomType = MatchType.twentyThree;
				break;
			}
			if (jdList [i].Keys.Contains ("create_user_userName")) {
				roomModel.createPlayer.playerName = (string)jdList [i] ["create_user_userName"];
			}
			if (jdList [i].Keys.Contains ("create_user_iconUrl")) {
				roomModel.createPlayer.playerPhoto = (string)jdList [i] ["create_user_iconUrl"];
			}
			if (jdList [i].Keys.Contains ("create_user_sex")) {
				roomModel.createPlayer.playerSex = (int)jdList [i] ["create_user_sex"];
			}
			if (jdList [i].Keys.Contains ("total_number")) {
				roomModel.createPlayer.total_number = (int)jdList [i] ["total_number"];
			}
			if (jdList [i].Keys.Contains ("zd_name")) {
				roomModel.createPlayer.circleName = (string)jdList [i] ["zd_name"];
			}
			if (jdList [i].Keys.Contains ("create_user_phone")) {
				roomModel.createPlayer.uid = (string)jdList [i] ["create_user_phone"];
			}
			if (jdList [i].Keys.Contains ("create_user_userCode")) {
				roomModel.createPlayer.userCode = (string)jdList [i] ["create_user_userCode"];
			}
			if (jdList [i].Keys.Contains ("total_number")) {
				roomModel.createPlayer.total_number = (int)jdList [i] ["total_number"];
			}
			//vip
			if (jdList [i].Keys.Contains ("create_user_if_vip")) {
				roomModel.createPlayer.if_vip = (string)jdList [i] ["create_user_if_vip"];
			}
			//雷蛛
			if (jdList [i].Keys.Contains ("create_user_if_champion")) {
				roomModel.createPlayer.leizhu = (string)jdList [i] ["create_user_if_champion"];
			}
			//免费房间类型
			if (jdList [i].Keys.Contains ("create_expend_type")) {
				roomModel.roomExpendType = (int)jdList [i] ["create_expend_type"];
			}
			switch(lobby_type){
			case "1":
				GameFactory.GetInstance().goldRoomList.Add(roomModel);
				break;
			case "2":
					GameFactory.GetInstance().hongBaoRoomList.Add(roomModel);
	
				break;
			case "3":
					GameFactory.GetInstance().allRoomList.Add(roomModel);
				break;
			case "4":
				GameFactory.GetInstance().twentyThreeRoomList.Add(roomModel);
				break;
			default:
				break;
			}

		}
	}

	/// <summary>
	/// Reads the users of a joined memory room from a JSON array. Each entry needs userCode. Any
	/// entry that is not this client fills playerModelAnother and sets ownership; if several
	/// qualify, the last one wins.
	/// </summary>
	public static void joinMemoryRoom(string message)
	{
		JsonData jdList=JsonMapper.ToObject(message);
		for (int i = 0; i < jdList.Count; i++) {

			string join_user = (string)jdList [i] ["userCode"];
			if (!join_user.Equals (GameFactory.GetInstance ().playerModel.userCode)) {
				GameFactory.GetInstance().playerModelAnother.userCode=(join_user);
				if (jdList [i].Keys.Contains ("join_user")) {
				GameFactory.GetInstance().playerModelAnother.uid = (string)jdList [i] ["join_user"];
				}
				if (jdList [i].Keys.Contains ("db_uname")) {
				GameFactory.GetInstance().playerModelAnother.playerName = (string)jdList [i] ["db_uname"];
				}
				if (jdList [i].Keys.Contains ("iconUrl")) {
				GameFactory.GetInstance().playerModelAnother.playerPhoto = (string)jdList [i] ["iconUrl"];
				}
				if (jdList [i].Keys.Contains ("onLine_status")) {
				GameFactory.GetInstance().playerModelAnother.onLine_status = (string)jdList [i] ["onLine_status"];
				}
				// The other user's entry carrying create_user means they created the room, so this
				// client is not the owner; without the key, this client is.
				if (!jdList [i].Keys.Contains ("create_user")) {
					GameFactory.GetInstance().playerModel.ownerBool=true;
				} else {
					GameFactory.GetInstance().OnGUI += "55555";
					GameFactory.GetInstance().playerModel.ownerBool=false;
				}
				if (jdList [i].Keys.Contains ("sex")) {
				GameFactory.GetInstance().playerModelAnother.playerSex = int.Parse((string)jdList [i] ["sex"]);
				}

			} 
			// join_expend_type is read from every entry, this client's included, as a JSON integer
			// turned into a string; the last entry that has it wins.
			if (jdList [i].Keys.Contains ("join_expend_type")) {
				GameFactory.GetInstance ().gamePlayModel.join_expend_type = ((int)jdList [i] ["join_expend_type"]).ToString ();
			}
	
		}
		// joinMemoryRoom is raised even for an empty array, which changes no player fields.
		GameFactory.GetInstance ().gamePlayModel.joinMemoryRoom = true;
	}

	public static void delMemoryRoom(string message)
	{
		// The text must still parse as JSON, or ToObject throws before the check below.
		JsonData jd = JsonMapper.ToObject(message);
		// The toast and the removal of the room entry happen only when the whole reply text is
		// exactly "1".
		if (message.Equals("1")) {
			GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showToast ("房间关闭成功");
			GameFactory.GetInstance ().homePageUI.transform.Find ("Room").GetComponent<RoomList> ().delMemory ();
		}

	}

	/// <summary>
	/// Expects a JSON array of SpectatorsModel entries, all values strings. The list is replaced and
	/// shown in the spectator panel.
	/// </summary>
	public static void getSpectatorsList(string message)
	{
		// The list is replaced, not merged, before the spectator panel redraws it.
		GameFactory.GetInstance ().spectatorsList = JsonMapper.ToObject<List<SpectatorsModel>> (message);
		GameFactory.GetInstance ().otherUI.transform.Find ("Spectator").GetComponent<SpectatorUI> ().showSpectatorList ();
	}

	/// <summary>
	/// Updates balance, gold and integral from the reply, each optional, then redraws the room list
	/// so the new amounts show.
	/// </summary>
	public static void getStartedGuidance(string message)
	{
		JsonData myJson = JsonMapper.ToObject (message);
		if (myJson.Keys.Contains ("balance")) {
			GameFactory.GetInstance ().playerModel.balance = float.Parse ((string)myJson ["balance"], CultureInfo.InvariantCulture);
		}
		if (myJson.Keys.Contains ("gold")) {
			GameFactory.GetInstance ().playerModel.gold = int.Parse ((string)myJson ["gold"]);
		}
		if (myJson.Keys.Contains ("integral")) {
			GameFactory.GetInstance ().playerModel.integral = float.Parse ((string)myJson ["integral"], CultureInfo.InvariantCulture);
		}

		GameFactory.GetInstance ().homePageUI.transform.Find ("Room").GetComponent<RoomList> ().refresh ();
	}

	/// <summary>
	/// Removes every '[' and ']' anywhere in the text, including inside string values. Example:
	/// [{"a":"[x]"}] becomes {"a":"x"}. A single-element array turns into its object, while a
	/// two-element array turns into {...},{...}, which is not one JSON value.
	/// </summary>
	public static string jsonFormat(string message)
	{
		message = message.Replace("[", string.Empty);  
		message = message.Replace("]", string.Empty); 
		return message;
	}

		public static string posToString(Vector3 vect3,bool ball)
	{
		string result = string.Empty;
		if (ball) {
			result = string.Format (CultureInfo.InvariantCulture, "{0}@{1}@{2}", vect3.x, Config.ballHigh, vect3.z);
		} else {
			result = string.Format (CultureInfo.InvariantCulture, "{0}@{1}@{2}", vect3.x, vect3.y, vect3.z);
		}
		return result;
	}

	/// <summary>
	/// Handles a refused join for a memory room. Only status "0" acts: a toast matched to this
	/// client's role, the room list shown again for the current lobby, and
	/// joinPlayerCreateMemoryRoom raised.
	/// </summary>
	public static void receiveAndRefuse(string message)
	{
		JsonData myJson = JsonMapper.ToObject (message);
		if (myJson.Keys.Contains ("status")) {
			if (((string)myJson ["status"]).Equals ("0")) {
				if (myJson.Keys.Contains ("create_user_name")) {
					// When this client is the room creator, its own room entry is removed and
					// my_refuse is shown. Otherwise the server's join_result_message is preferred
					// over the fixed other_refuse text.
					if(((string)myJson["create_user_name"]).Equals(GameFactory.GetInstance().playerModel.uid)){
						GameFactory.GetInstance ().homePageUI.transform.Find("Room").GetComponent<RoomList>().delMemory ();
						GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showToast (StringConfig.my_refuse);
					}else{
						if (myJson.Keys.Contains ("join_result_message")) {
							GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showToast ((string)myJson ["join_result_message"]);
						} else {
							GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showToast (StringConfig.other_refuse);
						}
					}
				}
				// RoomList.type uses the same codes as lobby_type in roomList, so the lobby the
				// player was viewing is redrawn. This runs even when create_user_name is missing
				// and no toast appeared.
				switch (GameFactory.GetInstance ().homePageUI.transform.Find ("Room").GetComponent<RoomList> ().type) {
				case "1":
					GameFactory.GetInstance ().homePageUI.transform.Find ("Room").GetComponent<RoomList> ().showGold ();
					break;
				case "2":
					GameFactory.GetInstance ().homePageUI.transform.Find ("Room").GetComponent<RoomList> ().showHongBao ();
					break;
				case "3":
					GameFactory.GetInstance ().homePageUI.transform.Find ("Room").GetComponent<RoomList> ().showAllRoom ();
					break;
				case "4":
					GameFactory.GetInstance ().homePageUI.transform.Find ("Room").GetComponent<RoomList> ().showTwentyThree ();
					break;
				default:
					break;
				}
				GameFactory.GetInstance().gamePlayModel.joinPlayerCreateMemoryRoom = true;
			}
		}
	}
}
