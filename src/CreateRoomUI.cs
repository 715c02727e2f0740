/*
 * Builds the friend-room creation panel. Each showing resets the choice to the first mode and
 * fills the three toggle labels from the game-type entries keyed "1", "3" and "5". Toggle clicks
 * record the chosen mode value. The create button stores the matching coin requirement and the
 * calling button on the game-play model, then asks the server for gold and yb info. createRoom
 * marks the match as a friend PK and asks SmartFox to create a room with the given mode string.
 */
using UnityEngine;

public class CreateRoomUI : MonoBehaviour {
	
	/// <summary>
	/// Holds the selected mode value, "1", "3" or "5", which matches the keys of gameTypeModelDic.
	/// </summary>
	private string mode = "1";
	void OnEnable () {
		gameObject.transform.Find("RoomName").GetComponent<UILabel>().text = StringConfig.roomName + GameFactory.GetInstance().playerModel.userCode;

		// Resetting both the field and the toggles keeps them in step, so a choice from an earlier
		// showing does not carry over.
		mode = "1";
		gameObject.transform.Find("Mode1").GetComponent<UIToggle>().Set(true);
		gameObject.transform.Find("Mode2").GetComponent<UIToggle>().Set(false);
		gameObject.transform.Find("Mode3").GetComponent<UIToggle>().Set(false);
		
		// Only a cost of exactly "0" (a string comparison) labels the mode as time-limited free.
		// Any other text, such as "200", yields title + choose_gameMode + "200" + gold + ")". Each
		// dictionary lookup throws KeyNotFoundException if the key is absent, so all three entries
		// must be loaded before the panel is shown.
		if(!GameFactory.GetInstance().gameTypeModelDic["1"].expend_silver_pk.Equals("0")){
			gameObject.transform.Find("Mode1").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["1"].pk_title + StringConfig.choose_gameMode 
			+ GameFactory.GetInstance().gameTypeModelDic["1"].expend_silver_pk + StringConfig.gold + ")";
		}else{
			gameObject.transform.Find("Mode1").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["1"].pk_title + StringConfig.timeLimitFree;
		}
		
		if(!GameFactory.GetInstance().gameTypeModelDic["3"].expend_silver_pk.Equals("0")){
			gameObject.transform.Find("Mode2").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["3"].pk_title  + StringConfig.choose_gameMode 
			+ GameFactory.GetInstance().gameTypeModelDic["3"].expend_silver_pk + StringConfig.gold + ")";
		}else{
			gameObject.transform.Find("Mode2").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["3"].pk_title + StringConfig.timeLimitFree;
		}
		
		if(!GameFactory.GetInstance().gameTypeModelDic["5"].expend_silver_pk.Equals("0")){
			gameObject.transform.Find("Mode3").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["5"].pk_title  + StringConfig.choose_gameMode 
			+ GameFactory.GetInstance().gameTypeModelDic["5"].expend_silver_pk + StringConfig.gold + ")";
		}else{
			gameObject.transform.Find("Mode3").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["5"].pk_title + StringConfig.timeLimitFree;
		}
	}

	void Start () {
	
	}
	void Update () {
		
		
	}
	public void OnActive(GameObject obj){
		switch (obj.name) {
		case "Mode1":
			mode = "1";
			break;
		case "Mode2":
			mode = "3";
			break;
		case "Mode3":
			mode = "5";
			break;
		// No room is created here; the room itself is made through createRoom.
		case "CreateRoom_Button":
			switch(mode){
			case "1":
				GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.PK_1;
				GameFactory.GetInstance().gamePlayModel.useCoinButton =UseCoinButton.CreateRoom_Button;
				SmartFox.smartExtension("get_gold_and_yb_Info",string.Empty,string.Empty);
				break;
			case "3":
				GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.PK_3;
				GameFactory.GetInstance().gamePlayModel.useCoinButton =UseCoinButton.CreateRoom_Button;
				SmartFox.smartExtension("get_gold_and_yb_Info",string.Empty,string.Empty);
				break;
			case "5":
				GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.PK_5;
				GameFactory.GetInstance().gamePlayModel.useCoinButton =UseCoinButton.CreateRoom_Button;
				SmartFox.smartExtension("get_gold_and_yb_Info",string.Empty,string.Empty);
				break;
			}
			break;
		case "MyRoomExit_Button":
			GameFactory.GetInstance().homePageUI.transform.Find("Message").gameObject.SetActive(true);
			this.gameObject.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// The match type is set first because its name is the first argument to smartCreateRoom.
	/// </summary>
	public void createRoom(string modeString){
			GameFactory.GetInstance().gamePlayModel.matchType = MatchType.friend_pk;
			SmartFox.smartCreateRoom(GameFactory.GetInstance().gamePlayModel.matchType.ToString(),modeString);
	}
}
