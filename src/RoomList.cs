/*
 * Builds and drives a lobby room list: it asks the server for rooms of a chosen category, renders
 * them as rows in a shared scroll view and handles the buttons on those rows. The show methods and
 * the refresh button store a category code in type and send a lobby request. Once the
 * homePageRoomList flag is set and the player's download flag is true, Update picks the matching
 * list from GameFactory by type and rebuilds every row. Row clicks find the room again by the
 * creator uid kept in the row's name. All shared state passes through the GameFactory singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomList : MonoBehaviour
{
    /// <summary>
    /// Set by the first Start. On the first enable, OnEnable runs before Start and skips, so
    /// initGame runs once there and again on each later re-enable.
    /// </summary>
    private bool init;

    /// <summary>
    /// The player's own rooms from the last rebuild, meaning entries whose roomNumber equals the
    /// player's userCode; delMemory removes these from roomList.
    /// </summary>
    private List<RoomModel> myRooms = new List<RoomModel>();

    /// <summary>
    /// Local y of the next row; it starts at 0 and drops by 185 per row.
    /// </summary>
    private int high_y;

    /// <summary>
    /// Category code: "1" gold, "2" hongBao, "3" all, "4" twentyThree, matching the lists Update
    /// chooses from.
    /// </summary>
    public string type = "3";

    private void OnEnable()
    {
        if (init) { initGame(); }
    }

    void Start()
    {
        if (!init)
        {
            init = true;
            initGame();
        }
    }

    /// <summary>
    /// When connected and logged in, this clears the coin requirement and then either requests gold
    /// info or, while isEndNovice is false, sets it and shows the guidance award amounts from
    /// gameTypeModelDic["1"]. It then requests the "3" lobby. The steps after that block run even
    /// offline.
    /// </summary>
    public void initGame()
    {
        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {
            GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.Null;

            if (GameFactory.GetInstance().isEndNovice)
            {
                SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
            }
            else
            {
                GameFactory.GetInstance().isEndNovice = true;
                // refresh, called at the end of initGame, writes these two labels again from
                // playerModel.
                transform.Find("Title_Bg").Find("Hongbao").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["1"].game_guidance_award_bonus;
                transform.Find("Title_Bg").Find("Gold").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["1"].game_guidance_award_gold;
            }

            SmartFox.smartExtension("lobby_events", "lobby_type", "3");
        }

        GameFactory.GetInstance().gamePlayModel.initAny();
        // The popup shows the all-rooms label, which agrees with spendShow setting type back to
        // "3" once game config is loaded.
        transform.Find("PopupList").GetComponent<UIPopupList>().value = "全部房间";
        refresh();
        spendShow();
    }

    /// <summary>
    /// Both flags must be true. Clearing homePageRoomList first makes the rebuild run once per
    /// request instead of every frame.
    /// </summary>
    void Update()
    {
        if (GameFactory.GetInstance().gamePlayModel.homePageRoomList && GameFactory.GetInstance().playerModel.download)
        {
            GameFactory.GetInstance().gamePlayModel.homePageRoomList = false;
            GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(true);

            // Rows from the previous build are destroyed and the list emptied.
            for (int i = 0; i < GameFactory.GetInstance().roomObjList.Count; i++) { Destroy(GameFactory.GetInstance().roomObjList[i]); }
            GameFactory.GetInstance().roomObjList.Clear();

            // The grid is repositioned and the scroll view reset with keepWithinPanel off, and
            // then it is turned back on, so the new rows start from the view's reset position.
            GameFactory.GetInstance().scrollView.transform.Find("Room").Find("Grid").GetComponent<UIGrid>().keepWithinPanel = false;
            GameFactory.GetInstance().scrollView.transform.Find("Room").Find("Grid").GetComponent<UIGrid>().repositionNow = true;
            GameFactory.GetInstance().scrollView.transform.Find("Room").GetComponent<UIScrollView>().ResetPosition();
            GameFactory.GetInstance().scrollView.transform.Find("Room").Find("Grid").GetComponent<UIGrid>().keepWithinPanel = true;

            myRooms.Clear();
            high_y = 0;

            // A type outside "1" to "4" leaves roomList pointing at whatever list it held before.
            switch (type)
            {
                case "1":
                    GameFactory.GetInstance().roomList = GameFactory.GetInstance().goldRoomList;
                    break;
                case "2":
                    GameFactory.GetInstance().roomList = GameFactory.GetInstance().hongBaoRoomList;
                    break;
                case "3":
                    GameFactory.GetInstance().roomList = GameFactory.GetInstance().allRoomList;
                    break;
                case "4":
                    GameFactory.GetInstance().roomList = GameFactory.GetInstance().twentyThreeRoomList;
                    break;
            }

            // Every own room (roomNumber equal to userCode) goes into myRooms, but a row is built
            // for one only when it sits at index 0; own rooms at later indexes hit continue.
            for (int i = 0; i < GameFactory.GetInstance().roomList.Count; i++)
            {
                if (GameFactory.GetInstance().roomList[i].roomNumber.Equals(GameFactory.GetInstance().playerModel.userCode)) { myRooms.Add(GameFactory.GetInstance().roomList[i]); }
                
                if (GameFactory.GetInstance().roomList[i].roomNumber.Equals(GameFactory.GetInstance().playerModel.userCode) && i != 0) { continue; }
                
                GameObject obj = Instantiate(Resources.Load("Prefabs/UI/Room_List")) as GameObject;
                // The row is named after the creator uid, and ItemOnClick matches that name
                // against the clicked button's parent.
                obj.name = GameFactory.GetInstance().roomList[i].createPlayer.uid;

                // An own room gets the join-self button, no cost badge and its own background
                // sprite.
                if (GameFactory.GetInstance().roomList[i].roomNumber.Equals(GameFactory.GetInstance().playerModel.userCode))
                {
                    obj.transform.Find("JoinSelfRoom_Button").gameObject.SetActive(true);
                    obj.transform.Find("JoinOtherRoom_Button").gameObject.SetActive(false);
                    obj.transform.Find("Consume").gameObject.SetActive(false);
                    UIEventListener.Get(obj.transform.Find("JoinSelfRoom_Button").gameObject).onClick = ItemOnClick;
                    obj.transform.Find("Bg").GetComponent<UISprite>().spriteName = "my_roomlist_bg";
                }
                else
                {
                    obj.transform.Find("JoinOtherRoom_Button").gameObject.SetActive(true);
                    obj.transform.Find("JoinSelfRoom_Button").gameObject.SetActive(false);
                    UIEventListener.Get(obj.transform.Find("JoinOtherRoom_Button").gameObject).onClick = ItemOnClick;
                    obj.transform.Find("Bg").GetComponent<UISprite>().spriteName = "roomlist_bg";
                    // Expend type 1 shows the gold cost from config with a gold icon. Type 2 hides
                    // the cost and labels the button by roomType, and other room types keep the
                    // prefab label. Type 3 shows the integral cost with the jifen icon. Any other
                    // value leaves Consume and the label as the prefab has them.
                    switch (GameFactory.GetInstance().roomList[i].roomExpendType)
                    {
                        case 1:
                            obj.transform.Find("Consume").gameObject.SetActive(true);
                            obj.transform.Find("Consume").Find("Consume_Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_expend_gold;
                            obj.transform.Find("Consume").Find("Coin_Bg").GetComponent<UISprite>().spriteName = "gold_icon";
                            obj.transform.Find("JoinOtherRoom_Button").Find("Label").GetComponent<UILabel>().text = "赢金币";
                            break;
                        case 2:
                            obj.transform.Find("Consume").gameObject.SetActive(false);
                            switch (GameFactory.GetInstance().roomList[i].roomType)
                            {
                                case MatchType.integral_room:
                                    obj.transform.Find("JoinOtherRoom_Button").Find("Label").GetComponent<UILabel>().text = "开始游戏";
                                    break;
                                case MatchType.twentyThree:
                                    obj.transform.Find("JoinOtherRoom_Button").Find("Label").GetComponent<UILabel>().text = "开启23分赛";
                                    break;
                            }
                            break;
                        case 3:
                            obj.transform.Find("Consume").gameObject.SetActive(true);
                            obj.transform.Find("Consume").Find("Consume_Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["1"].competition_hb_expend_integral;
                            obj.transform.Find("Consume").Find("Coin_Bg").GetComponent<UISprite>().spriteName = "jifen_icon";
                            obj.transform.Find("JoinOtherRoom_Button").Find("Label").GetComponent<UILabel>().text = "赢奖金";
                            break;
                    }
                }

                obj.transform.Find("RoomName_Label").GetComponent<UILabel>().text = GameFactory.GetInstance().roomList[i].roomName;
                obj.transform.Find("Head").Find("Name_Label").GetComponent<UILabel>().text = GameFactory.GetInstance().roomList[i].createPlayer.playerName;
                obj.transform.Find("Head").Find("Name_Label").GetComponent<UILabel>().keepCrispWhenShrunk = UILabel.Crispness.OnDesktop;
                // The sex flag sits 20 units right of the name label's width, which is read after
                // the text is assigned. For example, a 120-wide name puts the flag at x 140.
                obj.transform.Find("Head").Find("Name_Label").Find("Sex_bg").localPosition = new Vector3(obj.transform.Find("Head").Find("Name_Label").GetComponent<UILabel>().width + 20, 0, 0);

                // playerSex 0 and 1 each set a matching flag and a default head texture; other
                // values leave the prefab's. SetAsyncImage is then given the same texture
                // component with the creator's photo.
                if (GameFactory.GetInstance().roomList[i].createPlayer.playerSex == 0)
                {
                    obj.transform.Find("Head").Find("Name_Label").Find("Sex_bg").GetComponent<UISprite>().spriteName = "women_flag_v1_1";
                    obj.transform.Find("Head").GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Textures/woman");
                }
                else if (GameFactory.GetInstance().roomList[i].createPlayer.playerSex == 1)
                {
                    obj.transform.Find("Head").Find("Name_Label").Find("Sex_bg").GetComponent<UISprite>().spriteName = "man_flag_v1_1";
                    obj.transform.Find("Head").GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Textures/man");
                }

                AsyncImageDownload.Instance.SetAsyncImage(GameFactory.GetInstance().roomList[i].createPlayer.playerPhoto, obj.transform.Find("Head").GetComponent<UITexture>());
                // The hongbao and twentyThree flags are shown only for hb_room and twentyThree
                // rooms respectively.
                if (GameFactory.GetInstance().roomList[i].roomType == MatchType.hb_room) { obj.transform.Find("HongBao_Flag").gameObject.SetActive(true); } else { obj.transform.Find("HongBao_Flag").gameObject.SetActive(false); }
                if (GameFactory.GetInstance().roomList[i].roomType == MatchType.twentyThree) { obj.transform.Find("TwentyThree_Flag").gameObject.SetActive(true); } else { obj.transform.Find("TwentyThree_Flag").gameObject.SetActive(false); }
                GameFactory.GetInstance().roomObjList.Add(obj);
                // Scale and position are set after parenting so they apply in the grid's local
                // space. Rows step down 185 units: the first at 0, the second at -185, the third
                // at -370.
                obj.transform.parent = GameFactory.GetInstance().scrollView.transform.Find("Room").Find("Grid");
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
                obj.transform.localPosition = new Vector3(0f, high_y, 0f);
                high_y -= 185;
            }
        }
    }

    /// <summary>
    /// Dispatches on the clicked object's name. When offline or not logged in, create and search do
    /// nothing, while refresh shows cannotConnect.
    /// </summary>
    void OnActive(GameObject obj)
    {
        switch (obj.name)
        {
            case "CreateRoom_Button":
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    // The Background sprite name selects the mode. "button_establish" opens the
                    // create panel and hides the room list and this panel, and "button_exit"
                    // deletes the player's cached room. showMyMemoryRoom and delMemory set
                    // normalSprite to these same two names.
                    if (GameFactory.GetInstance().homePageUI.transform.Find("Room").Find("CreateRoom_Button").Find("Background").GetComponent<UISprite>().spriteName.Equals("button_establish"))
                    {
                        GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").gameObject.SetActive(true);
                        GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").Find("Create").gameObject.SetActive(true);
                        GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").Find("Search").gameObject.SetActive(false);
                        GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").Find("Rule").gameObject.SetActive(false);
                        GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(false);
                        gameObject.SetActive(false);
                    }
                    else if (GameFactory.GetInstance().homePageUI.transform.Find("Room").Find("CreateRoom_Button").Find("Background").GetComponent<UISprite>().spriteName.Equals("button_exit"))
                    {
                        GameFactory.GetInstance().OnGUI += "del_cache_room_events=" + GameFactory.GetInstance().roomModel.roomType;

                        // Room type maps to the code sent: integral_room "1", hb_room "2",
                        // twentyThree "3". Any other type sends nothing and shows no wait
                        // indicator.
                        switch (GameFactory.GetInstance().roomModel.roomType)
                        {
                            case MatchType.integral_room:
                                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
                                SmartFox.smartJoinOrDelMemoryRoom("del_cache_room_events", GameFactory.GetInstance().roomModel.roomNumber, "1", string.Empty);
                                break;
                            case MatchType.hb_room:
                                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
                                SmartFox.smartJoinOrDelMemoryRoom("del_cache_room_events", GameFactory.GetInstance().roomModel.roomNumber, "2", string.Empty);
                                break;
                            case MatchType.twentyThree:
                                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
                                SmartFox.smartJoinOrDelMemoryRoom("del_cache_room_events", GameFactory.GetInstance().roomModel.roomNumber, "3", string.Empty);
                                break;
                        }
                    }
                }
                break;
            case "SearchRoom_Button":
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    // This opens the same CreateRoom panel with Search shown instead of Create.
                    // The Rule child is not toggled here, unlike in the create branch.
                    GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").gameObject.SetActive(true);
                    GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").Find("Create").gameObject.SetActive(false);
                    GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").Find("Search").gameObject.SetActive(true);
                    GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(false);
                    gameObject.SetActive(false);
                }
                break;
            case "RefreshRoomList_Button":
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
                    // It re-requests the current category, so a refresh keeps the chosen filter.
                    SmartFox.smartExtension("lobby_events", "lobby_type", type);
                }
                else
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }
                break;
            case "FreeGame_Button":
                break;
            case "InputRoomNum":
                SmartFox.IosOpenKey(6, 4);
                break;
            case "PopupList":
                print(gameObject.transform.Find("PopupList").Find("Label").GetComponent<UILabel>().text);
                break;
        }
    }

    /// <summary>
    /// Each show method sets its type code and then requests that lobby behind the wait indicator.
    /// Offline, type keeps its old value and cannotConnect runs. The rows themselves are rebuilt
    /// later by Update.
    /// </summary>
    public void showGold()
    {
        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {
            type = "1";
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
            SmartFox.smartExtension("lobby_events", "lobby_type", type);
        }
        else
        {
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
        }
    }

    public void showTwentyThree()
    {
        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {
            type = "4";
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
            SmartFox.smartExtension("lobby_events", "lobby_type", type);
        }
        else
        {
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
        }
    }

    public void showHongBao()
    {
        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {
            type = "2";
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
            SmartFox.smartExtension("lobby_events", "lobby_type", type);
        }
        else
        {
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
        }
    }

    public void showAllRoom()
    {
        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {
            type = "3";
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
            SmartFox.smartExtension("lobby_events", "lobby_type", type);
        }
        else
        {
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
        }
    }

    /// <summary>
    /// Copies the player's currency counts into the title labels; concatenating string.Empty turns
    /// each value into text.
    /// </summary>
    public void refresh()
    {
        transform.Find("Title_Bg").Find("JiFen").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().playerModel.integral + string.Empty;
        transform.Find("Title_Bg").Find("Hongbao").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().playerModel.balance + string.Empty;
        transform.Find("Title_Bg").Find("Gold").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().playerModel.gold + string.Empty;
        transform.Find("Title_Bg").Find("Silver").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().playerModel.silver + string.Empty;

        // The VIP badge shows only when if_vip is exactly "1", and the red dot below only when
        // if_lottery is exactly "true". Any other value, including a different letter case, hides
        // them.
        if (GameFactory.GetInstance().playerModel.if_vip.Equals("1"))
        {
            transform.Find("Title_Bg").Find("Head").Find("VIP_Bg").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("Title_Bg").Find("Head").Find("VIP_Bg").gameObject.SetActive(false);
        }

        if (GameFactory.GetInstance().playerModel.if_lottery.Equals("true"))
        {
            transform.Find("LuckDraw_Button").Find("RedPoint_Bg").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("LuckDraw_Button").Find("RedPoint_Bg").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the filter to all rooms once gameTypeModelDic holds any entry; while it is empty,
    /// type keeps its value.
    /// </summary>
    public void spendShow()
    {
        if (GameFactory.GetInstance().gameTypeModelDic.Count > 0) { type = "3"; }
    }

    /// <summary>
    /// obj is a join button whose parent is the row named after the creator uid. The loop has no
    /// break, so every roomList entry with that creator runs the action.
    /// </summary>
    private void ItemOnClick(GameObject obj)
    {
        for (int i = 0; i < GameFactory.GetInstance().roomList.Count; i++)
        {
            if (GameFactory.GetInstance().roomList[i].createPlayer.uid.Equals(obj.transform.parent.name))
            {
                switch (obj.name)
                {
                    case "JoinSelfRoom_Button":

                        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                        {
                            // The player's own room enters the game UI directly as a Free player
                            // in mode "0", with no join request sent from here.
                            GameFactory.GetInstance().playerType = PlayerType.Free;
                            GameFactory.GetInstance().gamePlayModel.gameMode = "0";
                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().intoGameUI();
                        }
                        else
                        {
                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                        }

                        break;
                    case "JoinOtherRoom_Button":

                        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                        {
                            // No join request is sent here. It records the room number and coin
                            // requirement, sets useCoinButton, and asks for gold info behind the
                            // wait indicator.
                            GameFactory.GetInstance().roomModel.roomNumber = GameFactory.GetInstance().roomList[i].roomNumber;

                            // Expend type 1 picks the gold variants and 2 the free variants, by
                            // roomType, while 3 always gives HongBaoMode. Other combinations leave
                            // gameNeedCoin as it was, for example the Null set by initGame.
                            switch (GameFactory.GetInstance().roomList[i].roomExpendType)
                            {
                                case 1:
                                    if (GameFactory.GetInstance().roomList[i].roomType == MatchType.integral_room) { GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.Integral_Gold_Room; }
                                    else if (GameFactory.GetInstance().roomList[i].roomType == MatchType.twentyThree) { GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.TwentyThree_Gold_Room; }

                                    break;
                                case 2:
                                    if (GameFactory.GetInstance().roomList[i].roomType == MatchType.integral_room) { GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.Integral_Free_Room; }
                                    else if (GameFactory.GetInstance().roomList[i].roomType == MatchType.twentyThree) { GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.TwentyThree_Free_Room; }

                                    break;
                                case 3:
                                    GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.HongBaoMode;
                                    break;
                            }

                            GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.JoinRoom_Botton;
                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
                            SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
                        }
                        else
                        {
                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                        }

                        break;
                }
            }
        }
    }

    /// <summary>
    /// Puts the create button into exit mode, which OnActive reads to delete the cached room.
    /// </summary>
    public void showMyMemoryRoom()
    {
        GameFactory.GetInstance().homePageUI.transform.Find("Room").Find("CreateRoom_Button").GetComponent<UIButton>().normalSprite = "button_exit";
    }

    /// <summary>
    /// Drops the own rooms from roomList and empties myRooms. It sets homePageRoomList so the next
    /// Update rebuilds the rows if the download flag is set, and returns the button to create mode.
    /// </summary>
    public void delMemory()
    {
        for (int i = 0; i < myRooms.Count; i++) { GameFactory.GetInstance().roomList.Remove(myRooms[i]); }
        myRooms.Clear();
        GameFactory.GetInstance().gamePlayModel.homePageRoomList = true;
        GameFactory.GetInstance().homePageUI.transform.Find("Room").Find("CreateRoom_Button").GetComponent<UIButton>().normalSprite = "button_establish";
    }
}
