/*
 * Spectator lobby that lists live games to watch and joins one as a spectator. On enable and on
 * the Change button it sends the "get_spectators_list" SmartFox extension request, but only when
 * the device has network and the login flag is set; otherwise it shows the cannot-connect prompt.
 * showSpectatorList draws GameFactory.spectatorsList into four fixed Match_Room slots. A MatchN
 * button stores list entry N in GameFactory.mySpectatorsModel, then requests a spectator join for
 * that entry's room. Slot i and button MatchN use the same list index, so what the user taps
 * matches what was drawn.
 */
using UnityEngine;

public class SpectatorUI : MonoBehaviour {


	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Both the device network check and the login flag must hold before any server request is
        // sent.
        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {
            // The request is sent with empty strings for both parameters.
            SmartFox.smartExtension("get_spectators_list", string.Empty, string.Empty);
        }
        else
        {
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
        }
    }

    public void OnActive(GameObject obj)
    {
        switch (obj.name)
        {
            case "Change_Button":
                // Unlike OnEnable, a manual refresh also shows the wait overlay before sending the
                // request.
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
                    SmartFox.smartExtension("get_spectators_list", string.Empty, string.Empty);
                }
                else
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }
                break;
            case "Back_Button":
                // Going back reactivates the home page and its Room list and deactivates this
                // lobby.
                GameFactory.GetInstance().homePageUI.SetActive(true);
                GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(true);
                gameObject.SetActive(false);
                break;
            case "Match0_Button":
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    // The chosen entry is written to the shared GameFactory before the join call,
                    // so its roomNum is the one joined.
                    GameFactory.GetInstance().mySpectatorsModel = GameFactory.GetInstance().spectatorsList[0];//当前正在玩的对局
                    SmartFox.smartSpectatorJoinRoom(GameFactory.GetInstance().mySpectatorsModel.roomNum);
                    // The wait overlay is shown after the join request has been sent.
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
                }
                else
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }
                break;
            case "Match1_Button":
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    // Same flow as Match0_Button, using list index 1.
                    GameFactory.GetInstance().mySpectatorsModel = GameFactory.GetInstance().spectatorsList[1];
                    SmartFox.smartSpectatorJoinRoom(GameFactory.GetInstance().mySpectatorsModel.roomNum);
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
                }
                else
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }
                break;
            case "Match2_Button":
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    // Same flow as Match0_Button, using list index 2.
                    GameFactory.GetInstance().mySpectatorsModel = GameFactory.GetInstance().spectatorsList[2];
                    SmartFox.smartSpectatorJoinRoom(GameFactory.GetInstance().mySpectatorsModel.roomNum);
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
                }
                else
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }
                break;
            case "Match3_Button":
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    // Same flow as Match0_Button, using list index 3.
                    GameFactory.GetInstance().mySpectatorsModel = GameFactory.GetInstance().spectatorsList[3];
                    SmartFox.smartSpectatorJoinRoom(GameFactory.GetInstance().mySpectatorsModel.roomNum);
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
                }
                else
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }
                break;
        }
    }

    public void showSpectatorList()
    {
        // An empty list shows the NoMatch panel and hides the Match panel.
        if (GameFactory.GetInstance().spectatorsList.Count > 0)
        {
            gameObject.transform.Find("Match").gameObject.SetActive(true);

            // All four slots are hidden first so slots left from a longer earlier list do not
            // linger. For example, if the list drops from three entries to one, slots 1 and 2 stay
            // hidden.
            gameObject.transform.Find("Match").Find("Match_Room0").gameObject.SetActive(false);
            gameObject.transform.Find("Match").Find("Match_Room1").gameObject.SetActive(false);
            gameObject.transform.Find("Match").Find("Match_Room2").gameObject.SetActive(false);
            gameObject.transform.Find("Match").Find("Match_Room3").gameObject.SetActive(false);

            gameObject.transform.Find("NoMatch").gameObject.SetActive(false);

            // Entry i is drawn into the child named "Match_Room" + i, so list order decides slot
            // order.
            for (int i = 0; i < GameFactory.GetInstance().spectatorsList.Count; i++)
            {
                // The return ends the whole method, so only entries 0 to 3 are drawn; with six
                // entries, slots 0 to 3 show and entries 4 and 5 are skipped.
                if (i >= 4)
                {//只能显示4组数据
                    return;
                }
                // An unlisted game_type leaves the slot's icon sprite unchanged. gold_room and
                // score_23_room share the same icon.
                switch (GameFactory.GetInstance().spectatorsList[i].game_type)
                {
                    case "hb_room":
                        gameObject.transform.Find("Match").Find("Match_Room" + i).Find("RoomType_Bg").GetComponent<UISprite>().spriteName = "hongbao_icon";
                        break;
                    case "gold_room":
                        gameObject.transform.Find("Match").Find("Match_Room" + i).Find("RoomType_Bg").GetComponent<UISprite>().spriteName = "jifen_icon";
                        break;
                    case "friend_pk":
                        gameObject.transform.Find("Match").Find("Match_Room" + i).Find("RoomType_Bg").GetComponent<UISprite>().spriteName = "friend_icon";
                        break;
                    case "score_23_room":
                        gameObject.transform.Find("Match").Find("Match_Room" + i).Find("RoomType_Bg").GetComponent<UISprite>().spriteName = "jifen_icon";
                        break;
                }

                // The slot is activated only after its icon is set. The people label shows the
                // spectator count followed by the 人 suffix.
                gameObject.transform.Find("Match").Find("Match_Room" + i).gameObject.SetActive(true);
                gameObject.transform.Find("Match").Find("Match_Room" + i).Find("Match_People_Bg").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().spectatorsList[i].spectators_count + "人";
                gameObject.transform.Find("Match").Find("Match_Room" + i).Find("LeftPeople").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().spectatorsList[i].userName;
                // Sex arrives here as the strings "0" and "1"; any other value keeps the slot's
                // previous sex flag and default texture.
                if (GameFactory.GetInstance().spectatorsList[i].user_sex.Equals("0"))
                {
                    gameObject.transform.Find("Match").Find("Match_Room" + i).Find("LeftPeople").Find("Sex").GetComponent<UISprite>().spriteName = "women_flag_v1_1";
                    gameObject.transform.Find("Match").Find("Match_Room" + i).Find("LeftPeople").GetComponent<UITexture>().mainTexture = UnityEngine.Resources.Load<Texture>("Textures/woman");
                }
                else if(GameFactory.GetInstance().spectatorsList[i].user_sex.Equals("1"))
                {
                    gameObject.transform.Find("Match").Find("Match_Room" + i).Find("LeftPeople").Find("Sex").GetComponent<UISprite>().spriteName = "man_flag_v1_1";
                    gameObject.transform.Find("Match").Find("Match_Room" + i).Find("LeftPeople").GetComponent<UITexture>().mainTexture = UnityEngine.Resources.Load<Texture>("Textures/man");
                }

                // The photo download targets LeftPeople's UITexture, the same one that was given
                // the default texture above, since GetComponentInChildren checks the object itself
                // first.
                AsyncImageDownload.Instance.SetAsyncImage(GameFactory.GetInstance().spectatorsList[i].user_icon, gameObject.transform.Find("Match").Find("Match_Room" + i).Find("LeftPeople").GetComponentInChildren<UITexture>());

                // The right side repeats the left-side steps using the by_ fields of the same
                // entry.
                gameObject.transform.Find("Match").Find("Match_Room" + i).Find("RightPeople").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().spectatorsList[i].by_userName;
                if (GameFactory.GetInstance().spectatorsList[i].by_user_sex.Equals("0"))
                {
                    gameObject.transform.Find("Match").Find("Match_Room" + i).Find("RightPeople").Find("Sex").GetComponent<UISprite>().spriteName = "women_flag_v1_1";

                    gameObject.transform.Find("Match").Find("Match_Room" + i).Find("RightPeople").GetComponent<UITexture>().mainTexture = UnityEngine.Resources.Load<Texture>("Textures/woman");
                }
                else if (GameFactory.GetInstance().spectatorsList[i].by_user_sex.Equals("1"))
                {
                    gameObject.transform.Find("Match").Find("Match_Room" + i).Find("RightPeople").Find("Sex").GetComponent<UISprite>().spriteName = "man_flag_v1_1";

                    gameObject.transform.Find("Match").Find("Match_Room" + i).Find("RightPeople").GetComponent<UITexture>().mainTexture = UnityEngine.Resources.Load<Texture>("Textures/man");
                }

                AsyncImageDownload.Instance.SetAsyncImage(GameFactory.GetInstance().spectatorsList[i].by_user_icon, gameObject.transform.Find("Match").Find("Match_Room" + i).Find("RightPeople").GetComponentInChildren<UITexture>());
            }

        }
        else
        {
            gameObject.transform.Find("NoMatch").gameObject.SetActive(true);
            gameObject.transform.Find("Match").gameObject.SetActive(false);
        }
    }

}
