/*
 * Drives a panel for creating or joining a room. OnEnable resets the panel to the hb_room mode,
 * shows only the HongBao page, and fills its labels from GameFactory's gameTypeModelDic["1"] and
 * the player's userCode. OnActive receives clicks by GameObject name: tab and sub-mode toggles
 * change createRoomType, which pages are visible and the RoomName_Label text, and the create and
 * join buttons write gameNeedCoin, useCoinButton and room data onto shared GameFactory models
 * before sending the "get_gold_and_yb_Info" extension request. createRoomSuccess and
 * chooseCreateRoomBg are public entry points that this class does not call itself. All lookups
 * walk child names with Transform.Find, so renaming a node in the hierarchy breaks the matching
 * line at runtime.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Every Find chain in this class starts at this component's own GameObject, except for the
/// Back_Button and Rule_Button cases. Those two reach the panel through GameFactory's homePageUI.
/// </summary>
public class NewCreateRoomUI : MonoBehaviour {

	private string roomName = string.Empty;
	/// <summary>
	/// The search box's text label is cached by OnEnable and read by JoinRoom_Button. It stays null
	/// until OnEnable has run at least once.
	/// </summary>
	private UILabel input_Label;

	/// <summary>
	/// There are six modes. The Integral page holds two of them, integral_gold_room and
	/// twentyThree_gold_room, as sub-modes. The Free page holds integral_free_room and
	/// twentyThree_free_room the same way.
	/// </summary>
	public enum CreateRoomType {
		integral_gold_room,
		integral_free_room,
		hb_room,
		friendPK_room,
		twentyThree_gold_room,
		twentyThree_free_room
	}

	/// <summary>
	/// This is the currently selected mode. It decides which gameNeedCoin value CreateRoom_Button
	/// sends and which background chooseCreateRoomBg highlights. OnEnable always puts it back to
	/// hb_room.
	/// </summary>
	private CreateRoomType createRoomType = CreateRoomType.hb_room;

	private static Dictionary<string, int> jm;

	// Use this for initialization
	void Start() 
	{
		

	}

	/// <summary>
	/// Runs every time the panel is activated, so a mode chosen before the panel was hidden is
	/// discarded. The tab toggles, the visible page and createRoomType are set together so that
	/// they agree from the start.
	/// </summary>
	void OnEnable()
	{
		createRoomType = CreateRoomType.hb_room;
		this.gameObject.transform.Find("Create").Find("HongBao").gameObject.SetActive(true);
		this.gameObject.transform.Find("Create").Find("Integral").gameObject.SetActive(false);
		this.gameObject.transform.Find("Create").Find("Free").gameObject.SetActive(false);
		this.gameObject.transform.Find("Create").Find("FriendPK").gameObject.SetActive(false);
        // Only the HongBao tab toggle is switched on, to match the HongBao page being the one
        // shown above.
        this.gameObject.transform.Find("Create").Find("Hongbao_Toggle").GetComponent<UIToggle>().Set(true);
        this.gameObject.transform.Find("Create").Find("Integral_Toggle").GetComponent<UIToggle>().Set(false);
        this.gameObject.transform.Find("Create").Find("Free_Toggle").GetComponent<UIToggle>().Set(false);
        this.gameObject.transform.Find("Create").Find("FriendPK_Toggle").GetComponent<UIToggle>().Set(false);


		//红包赛
        this.gameObject.transform.Find("Create").Find("HongBao").Find("HongBao_Bg").Find("RoomTitle_Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["1"].competition_hb_award_min + "-" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_hb_award_max + "元随机奖金(可提现)";
        // The HongBao consume label shows competition_hb_expend_integral as it is. The red packet
        // title above is built from the min and max award fields joined by a dash.
        this.gameObject.transform.Find("Create").Find("HongBao").Find("HongBao_Bg").Find("Consume_Label").GetComponent<UILabel>().text = "消耗:" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_hb_expend_integral;

        //积分赛 八人
        this.gameObject.transform.Find("Create").Find("Integral").Find("EightBlack_Bg").Find("RoomTitle_Label").GetComponent<UILabel>().text = "公平竞技，赢" + (int.Parse(GameFactory.GetInstance().gameTypeModelDic["1"].tournament_gold_integral_award_gold_value) + int.Parse(GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_expend_gold)) + "金币+" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_award_gold + "积分";
		// The Integral consume label shows the gold cost, competition_integral_expend_gold, as it
		// is.
		this.gameObject.transform.Find("Create").Find("Integral").Find("EightBlack_Bg").Find("Consume_Label").GetComponent<UILabel>().text = "消耗:" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_expend_gold;

		//积分赛 二十马
		this.gameObject.transform.Find("Create").Find("Integral").Find("TwentyThree_Bg").Find("RoomTitle_Label").GetComponent<UILabel>().text = "公平竞技，赢" + (int.Parse(GameFactory.GetInstance().gameTypeModelDic["1"].tournament_gold_integral_award_gold_value) + int.Parse(GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_expend_gold)) + "金币+" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_award_gold + "积分";
		// The TwentyThree sub-mode shows the same title and cost as the eight sub-mode. Both read
		// the same gameTypeModelDic["1"] fields.
		this.gameObject.transform.Find("Create").Find("Integral").Find("TwentyThree_Bg").Find("Consume_Label").GetComponent<UILabel>().text = "消耗:" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_expend_gold;

		// 自由赛
		this.gameObject.transform.Find("Create").Find("Free").Find("EightBlack_Bg").Find("RoomTitle_Label").GetComponent<UILabel>().text = "公平竞技，实力对决";
		// Both Free sub-pages get fixed titles. No server values are used for them.
		this.gameObject.transform.Find("Create").Find("Free").Find("TwentyThree_Bg").Find("RoomTitle_Label").GetComponent<UILabel>().text = "公平竞技，实力对决";

		// 好友PK赛
		this.gameObject.transform.Find("Create").Find("FriendPK").Find("FriendPK_Bg").Find("RoomTitle_Label").GetComponent<UILabel>().text = "开启好友PK赛";
		// The FriendPK page shows the player's userCode as the room number.
		this.gameObject.transform.Find("Create").Find("FriendPK").Find("FriendPK_Bg").Find("RoomTitle_Name").GetComponent<UILabel>().text = "房间号:" + GameFactory.GetInstance().playerModel.userCode;


		// The initial room name matches hb_room, the mode just selected. CreateRoom_Button later
		// copies whatever this label holds into roomModel.roomName, so this text must stay in step
		// with createRoomType.
		this.gameObject.transform.Find("Create").Find("RoomName").Find("RoomName_Label").GetComponent<UILabel>().text = "实力对决,抢" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_hb_award_min + "-" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_hb_award_max + "元随机奖金!";
		// The label is cached before the input is cleared. JoinRoom_Button compares this label's
		// text, not the UIInput value.
		input_Label = this.gameObject.transform.Find("Search").Find("SearchRoom").Find("InputRoomNum").Find("Label").GetComponent<UILabel>();
		// Clearing the UIInput value and then writing StringConfig.inputRoomName to the label
		// leaves the placeholder text showing. JoinRoom_Button treats that text as "no room number
		// entered".
		this.gameObject.transform.Find("Search").Find("SearchRoom").Find("InputRoomNum").GetComponent<UIInput>().value = string.Empty;
		input_Label.text = StringConfig.inputRoomName;
	}
	

	// Update is called once per frame
	void Update() {

	}

	/// <summary>
	/// Dispatches on obj.name, so each case string must equal the clicked GameObject's name
	/// exactly. A name with no matching case falls through and does nothing.
	/// </summary>
	public void OnActive(GameObject obj)
	{
		switch (obj.name) {
		case "CreateRoom_Button":		//创建房间按钮
			// Both the device network check and the gamePlayModel login flag must be true.
			// Otherwise the user sees InitGame.cannotConnect, and nothing is sent or stored.
			if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
				// All six cases do the same steps and differ only in the GameNeedCoin value
				// assigned. A new CreateRoomType with no case here would send no request but would
				// still set roomName below.
				switch (createRoomType) {
				case CreateRoomType.integral_gold_room:
					// The mapping from createRoomType to gameNeedCoin is integral_gold to
					// Integral_Gold_Room, integral_free to Integral_Free_Room, hb_room to
					// HongBaoMode, friendPK to PK_1, and the twentyThree modes to their own
					// values.
					GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.Integral_Gold_Room;
					GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.CreateRoom_Button;
                    // The wait indicator is shown before the request goes out. The two string
                    // arguments of the extension call are empty, so this method passes no mode or
                    // room data in the call itself.
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
					SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
					break;
				case CreateRoomType.integral_free_room:
					GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.Integral_Free_Room;
					GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.CreateRoom_Button;
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
					SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
					break;
				case CreateRoomType.hb_room:
					GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.HongBaoMode;
					GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.CreateRoom_Button;
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
					SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
					break;
				case CreateRoomType.friendPK_room:
					GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.PK_1;
					GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.CreateRoom_Button;
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
					SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
					break;
				case CreateRoomType.twentyThree_gold_room:
					GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.TwentyThree_Gold_Room;
					GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.CreateRoom_Button;
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
					SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
					break;
				case CreateRoomType.twentyThree_free_room:
					GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.TwentyThree_Free_Room;
					GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.CreateRoom_Button;
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
					SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
					break;
				}

				// roomName is assigned after the request has been sent. It takes the label text
				// set by the last mode switch, for example the bare userCode when the FriendPK tab
				// was chosen.
				GameFactory.GetInstance().roomModel.roomName = this.gameObject.transform.Find("Create").Find("RoomName").Find("RoomName_Label").GetComponent<UILabel>().text;
			} else {
				GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
			}
			break;
		case "Back_Button":			//返回按钮
			// Going back shows the homePageUI "Room" node and hides this panel. The mode is then
			// reset by OnEnable the next time the panel opens.
			GameFactory.GetInstance().homePageUI.transform.Find("Room").gameObject.SetActive(true);
			this.gameObject.SetActive(false);
			break;
		case "Hongbao_Toggle":		//红包赛按钮
			// Clicking the tab that is already active does nothing. This avoids resetting labels
			// or sub-toggles that the user has already set.
			if (createRoomType != CreateRoomType.hb_room) {
				createRoomType = CreateRoomType.hb_room;
				this.gameObject.transform.Find("Create").Find("HongBao").gameObject.SetActive(true);
				this.gameObject.transform.Find("Create").Find("Integral").gameObject.SetActive(false);
				this.gameObject.transform.Find("Create").Find("Free").gameObject.SetActive(false);
				this.gameObject.transform.Find("Create").Find("FriendPK").gameObject.SetActive(false);
				this.gameObject.transform.Find("Create").Find("RoomName").Find("RoomName_Label").GetComponent<UILabel>().text = "实力对决,抢" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_hb_award_min + "-" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_hb_award_max + "元随机奖金!";
			}
			break;
		case "Integral_Toggle":		//积分赛按钮
			// Either Integral sub-mode counts as already being on this tab. Coming from any other
			// mode always selects the eight sub-mode, integral_gold_room, first.
			if (createRoomType != CreateRoomType.integral_gold_room && createRoomType != CreateRoomType.twentyThree_gold_room) {
				createRoomType = CreateRoomType.integral_gold_room;
				this.gameObject.transform.Find("Create").Find("HongBao").gameObject.SetActive(false);
				this.gameObject.transform.Find("Create").Find("Integral").gameObject.SetActive(true);
				this.gameObject.transform.Find("Create").Find("Free").gameObject.SetActive(false);
				this.gameObject.transform.Find("Create").Find("FriendPK").gameObject.SetActive(false);
                this.gameObject.transform.Find("Create").Find("RoomName").Find("RoomName_Label").GetComponent<UILabel>().text = "公平竞技，赢" + (int.Parse(GameFactory.GetInstance().gameTypeModelDic["1"].tournament_gold_integral_award_gold_value) + int.Parse(GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_expend_gold)) + "金币+" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_award_gold + "积分";

                // The sub-toggles are forced to the eight variant so that they agree with the
                // createRoomType assigned above.
                this.gameObject.transform.Find("Create").Find("Integral").Find("EightBlack_Bg").Find("Integral_EightBlack_Toggle").GetComponent<UIToggle>().Set(true);
                this.gameObject.transform.Find("Create").Find("Integral").Find("TwentyThree_Bg").Find("Integral_TwentyThree_Toggle").GetComponent<UIToggle>().Set(false);

			}
			break;
		case "Free_Toggle":			//自由赛按钮
			// This works like the Integral tab. Either Free sub-mode blocks the reset, and
			// otherwise integral_free_room is chosen.
			if (createRoomType != CreateRoomType.integral_free_room && createRoomType != CreateRoomType.twentyThree_free_room) {
				createRoomType = CreateRoomType.integral_free_room;
				this.gameObject.transform.Find("Create").Find("HongBao").gameObject.SetActive(false);
				this.gameObject.transform.Find("Create").Find("Integral").gameObject.SetActive(false);
				this.gameObject.transform.Find("Create").Find("Free").gameObject.SetActive(true);
				this.gameObject.transform.Find("Create").Find("FriendPK").gameObject.SetActive(false);
				// The Free room name is fixed text, unlike the Integral title, which is computed.
				this.gameObject.transform.Find("Create").Find("RoomName").Find("RoomName_Label").GetComponent<UILabel>().text = "实力对决，赢金币";

                this.gameObject.transform.Find("Create").Find("Free").Find("EightBlack_Bg").Find("Free_EightBlack_Toggle").GetComponent<UIToggle>().Set(true);
                this.gameObject.transform.Find("Create").Find("Free").Find("TwentyThree_Bg").Find("Free_TwentyThree_Toggle").GetComponent<UIToggle>().Set(false);
			}
			break;
		case "FriendPK_Toggle":		//好友PK赛
			if (createRoomType != CreateRoomType.friendPK_room) {
				createRoomType = CreateRoomType.friendPK_room;
				this.gameObject.transform.Find("Create").Find("HongBao").gameObject.SetActive(false);
				this.gameObject.transform.Find("Create").Find("Integral").gameObject.SetActive(false);
				this.gameObject.transform.Find("Create").Find("Free").gameObject.SetActive(false);
				this.gameObject.transform.Find("Create").Find("FriendPK").gameObject.SetActive(true);
				// Here the label is set to the bare userCode with no prefix. This string becomes
				// roomModel.roomName when the room is created.
				this.gameObject.transform.Find("Create").Find("RoomName").Find("RoomName_Label").GetComponent<UILabel>().text = GameFactory.GetInstance().playerModel.userCode;
			}
			break;

		// The sub-mode cases change only createRoomType, the room name and the pair of
		// sub-toggles. They do not touch page visibility, so they rely on the parent page already
		// being shown.
		case "Integral_EightBlack_Toggle":		//八马积分赛
			if (createRoomType != CreateRoomType.integral_gold_room) {
				createRoomType = CreateRoomType.integral_gold_room;
				// This uses the same award-plus-cost sum as in OnEnable, so it carries the same
				// int.Parse requirement on both fields.
				this.gameObject.transform.Find("Create").Find("RoomName").Find("RoomName_Label").GetComponent<UILabel>().text = "公平竞技，赢" + (int.Parse(GameFactory.GetInstance().gameTypeModelDic["1"].tournament_gold_integral_award_gold_value) + int.Parse(GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_expend_gold)) + "金币+" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_award_gold + "积分";
				this.gameObject.transform.Find("Create").Find("Integral").Find("EightBlack_Bg").Find("Integral_EightBlack_Toggle").GetComponent<UIToggle>().Set(true);
				this.gameObject.transform.Find("Create").Find("Integral").Find("TwentyThree_Bg").Find("Integral_TwentyThree_Toggle").GetComponent<UIToggle>().Set(false);
			}
			break;

		case "Integral_TwentyThree_Toggle":		//二十三积分赛
			// The twentyThree gold mode gets exactly the same room name text as the eight gold
			// mode. Only the gameNeedCoin sent later tells them apart.
			if (createRoomType != CreateRoomType.twentyThree_gold_room) {
				createRoomType = CreateRoomType.twentyThree_gold_room;
				this.gameObject.transform.Find("Create").Find("RoomName").Find("RoomName_Label").GetComponent<UILabel>().text = "公平竞技，赢" + (int.Parse(GameFactory.GetInstance().gameTypeModelDic["1"].tournament_gold_integral_award_gold_value) + int.Parse(GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_expend_gold)) + "金币+" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_award_gold + "积分";
				this.gameObject.transform.Find("Create").Find("Integral").Find("EightBlack_Bg").Find("Integral_EightBlack_Toggle").GetComponent<UIToggle>().Set(false);
				this.gameObject.transform.Find("Create").Find("Integral").Find("TwentyThree_Bg").Find("Integral_TwentyThree_Toggle").GetComponent<UIToggle>().Set(true);
			}
			break;

		case "Free_EightBlack_Toggle":		//八马自由赛
			// Selecting the free eight sub-mode again after it is already selected does nothing.
			// Otherwise the mode changes and the toggle pair is flipped so that exactly one is on.
			if (createRoomType != CreateRoomType.integral_free_room) {
				createRoomType = CreateRoomType.integral_free_room;
				this.gameObject.transform.Find("Create").Find("RoomName").Find("RoomName_Label").GetComponent<UILabel>().text = "实力对决，赢金币";
				this.gameObject.transform.Find("Create").Find("Free").Find("EightBlack_Bg").Find("Free_EightBlack_Toggle").GetComponent<UIToggle>().Set(true);
				this.gameObject.transform.Find("Create").Find("Free").Find("TwentyThree_Bg").Find("Free_TwentyThree_Toggle").GetComponent<UIToggle>().Set(false);
			}
			break;

		case "Free_TwentyThree_Toggle":		//二十三自由赛
			// This mirrors the case above for the twentyThree free sub-mode. Both Free sub-modes
			// share the same fixed room name.
			if (createRoomType != CreateRoomType.twentyThree_free_room) {
				createRoomType = CreateRoomType.twentyThree_free_room;
				this.gameObject.transform.Find("Create").Find("RoomName").Find("RoomName_Label").GetComponent<UILabel>().text = "实力对决，赢金币";
				this.gameObject.transform.Find("Create").Find("Free").Find("EightBlack_Bg").Find("Free_EightBlack_Toggle").GetComponent<UIToggle>().Set(false);
				this.gameObject.transform.Find("Create").Find("Free").Find("TwentyThree_Bg").Find("Free_TwentyThree_Toggle").GetComponent<UIToggle>().Set(true);
			}
			break;

		// The rules view is a sibling of Create under the same CreateRoom node. Showing Rule while
		// hiding Create swaps the two without deactivating this component's GameObject.
		case "Rule_Button":			//查看规则按钮
			GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").Find("Rule").gameObject.SetActive(true);
			GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").Find("Create").gameObject.SetActive(false);
			break;
		case "RoomName_Input":		//输入房间名称
			// Tapping the room name field hands off to SmartFox.IosOpenKey with fixed arguments.
			// It does not change anything in this panel.
			SmartFox.IosOpenKey(10, 0);
			break;
		case "JoinRoom_Button":		//加入房间按钮
			// If the label still holds the placeholder set in OnEnable, the user gets a
			// joinPrivateRoomFail toast, and no connectivity check or request is made.
			if (input_Label.text.Equals(StringConfig.inputRoomName)) {
				GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.joinPrivateRoomFail);
			} else if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork) {
				// Joining always uses PK_1 regardless of createRoomType, and it is tagged with
				// UseCoinButton.JoinRoom_Botton. Unlike creating a room, no wait indicator is
				// shown before the request.
				GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.PK_1;
				GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.JoinRoom_Botton;
				// The typed room number is taken from the label text, not from UIInput.value. It
				// is stored without trimming or validation.
				GameFactory.GetInstance().roomModel.roomNumber = input_Label.text;
                SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
			} else {
				GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
			}
			break;
		}
	}

	/// <summary>
	/// This is called from outside this class once a room exists. It shows a success toast, marks
	/// the player as PlayerType.Free and sets gameMode to "0", and these values are written before
	/// intoGameUI is called.
	/// </summary>
	public void createRoomSuccess()
	{
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast("房间创建成功");
		GameFactory.GetInstance().playerType = PlayerType.Free;
		GameFactory.GetInstance().gamePlayModel.gameMode = "0";
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().intoGameUI();
	}

	/// <summary>
	/// Highlights the selected mode's card. The card for createRoomType gets the
	/// createroom_choose_bg sprite and the other five get createroom_other_bg. This method looks
	/// cards up under Gold_Integral, Free_Integral, Gold_TwentyThree and Free_TwentyThree.
	/// </summary>
	public void chooseCreateRoomBg()
	{
		// Each case writes all six sprites, so the result depends only on the current
		// createRoomType and not on the previous highlight. A mode with no case leaves every
		// sprite unchanged.
		switch (createRoomType) {
		case CreateRoomType.hb_room:
            this.gameObject.transform.Find("Create").Find("HongBao").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_choose_bg";
            this.gameObject.transform.Find("Create").Find("Gold_Integral").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Free_Integral").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("FriendPK").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Gold_TwentyThree").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Free_TwentyThree").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";

            break;
		case CreateRoomType.integral_gold_room:
            this.gameObject.transform.Find("Create").Find("HongBao").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Gold_Integral").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_choose_bg";
            this.gameObject.transform.Find("Create").Find("Free_Integral").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("FriendPK").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Gold_TwentyThree").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Free_TwentyThree").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            break;
		case CreateRoomType.integral_free_room:
            this.gameObject.transform.Find("Create").Find("HongBao").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Gold_Integral").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Free_Integral").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_choose_bg";
            this.gameObject.transform.Find("Create").Find("FriendPK").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Gold_TwentyThree").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Free_TwentyThree").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            break;
		case CreateRoomType.friendPK_room:
            this.gameObject.transform.Find("Create").Find("HongBao").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Gold_Integral").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Free_Integral").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("FriendPK").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_choose_bg";
            this.gameObject.transform.Find("Create").Find("Gold_TwentyThree").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Free_TwentyThree").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
			break;
		case CreateRoomType.twentyThree_gold_room:
            this.gameObject.transform.Find("Create").Find("HongBao").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Gold_Integral").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Free_Integral").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("FriendPK").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Gold_TwentyThree").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_choose_bg";
            this.gameObject.transform.Find("Create").Find("Free_TwentyThree").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
			break;
		case CreateRoomType.twentyThree_free_room:
            this.gameObject.transform.Find("Create").Find("HongBao").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Gold_Integral").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Free_Integral").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("FriendPK").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Gold_TwentyThree").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_other_bg";
            this.gameObject.transform.Find("Create").Find("Free_TwentyThree").Find("Bg").GetComponent<UISprite>().spriteName = "createroom_choose_bg";
			break;
		}
	}
}
