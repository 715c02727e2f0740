/*
 * Handles clicks on the home page: UIActive branches on the clicked object's name and either
 * toggles panels under the shared GameFactory singleton (homePageUI, scrollView, otherUI), sets
 * the coin mode in gamePlayModel and asks the server for balances through SmartFox, or hands off
 * to the hosting Android activity. Start caches the Message and Matching children, which
 * matchHongBao, matchActivityHongBao and the ExitMatch case swap between, so Start must have run
 * before any of those. Each buy... method and httpVersion gets the current Android activity and
 * calls the Java method with the same name as itself on it.
 */
using UnityEngine;

public class HomePageOnClick : MonoBehaviour {

    /// <summary>
    /// Both stay null until Start runs; they are the two home page children that the matching flow
    /// shows one at a time.
    /// </summary>
    GameObject message, matching;

    /// <summary>
    /// Transform.Find returns null for a missing child, so if Message or Matching is absent or
    /// renamed, the .gameObject access throws here.
    /// </summary>
    void Start() {
        message = GameFactory.GetInstance().homePageUI.transform.Find("Message").gameObject;
        matching = GameFactory.GetInstance().homePageUI.transform.Find("Matching").gameObject;
    }

    /// <summary>
    /// The switch compares obj.name exactly, case included. A name not listed here does nothing,
    /// and Rule_Button is matched but also does nothing.
    /// </summary>
    public void UIActive(GameObject obj) {
        switch (obj.name)
        {
            case "Gold_Button":  //赢金
                // In test mode the purchase hand-off is skipped, and the game is started directly
                // as a free player with gameMode "0".
                if (GameFactory.GetInstance().gameTest)//测试 
                {
                    GameFactory.GetInstance().playerType = PlayerType.Free;
                    GameFactory.GetInstance().gamePlayModel.gameMode = "0";
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().intoGameUI();
                }
                else
                {
                    buyGoldToAPP(); //赢金
                }
                break;
            case "Silver_Button":  //对战
                // Both Room panels, the one under homePageUI and the one under scrollView, are
                // hidden before the explanation panel is shown. JiFen_Button below follows the
                // same order.
                GameFactory.GetInstance().homePageUI.transform.Find("Room").gameObject.SetActive(false);
                GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(false);
                GameFactory.GetInstance().homePageUI.transform.Find("Silver_Explain").gameObject.SetActive(true);
                break;
            case "JiFen_Button": //约战
                GameFactory.GetInstance().homePageUI.transform.Find("Room").gameObject.SetActive(false);
                GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(false);
                GameFactory.GetInstance().homePageUI.transform.Find("Integral_Explain").gameObject.SetActive(true);
                break;
            case "Hongbao_Button": //红宝石
                    buyMyRedPacketAPP(); 
                break;
            case "Head_Button":  //个人信息
                // The panel opens only when the device reports a network connection and
                // gamePlayModel.loginNetWork is set. Otherwise InitGame.cannotConnect is called
                // and nothing else changes.
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    // The PlayerInfo panel is given the player's own model, and HomePage is stored
                    // in playerInfo_before before the home page is hidden.
                    GameFactory.GetInstance().playerModelInfo = GameFactory.GetInstance().playerModel;
                    GameFactory.GetInstance().otherUI.SetActive(true);
                    GameFactory.GetInstance().otherUI.transform.Find("PlayerInfo").gameObject.SetActive(true);
                    GameFactory.GetInstance().gamePlayModel.playerInfo_before = PageMode.HomePage;
                    GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(false);
                    GameFactory.GetInstance().homePageUI.SetActive(false);
                }
                else
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }
                break;
            case "GoldGame_Button": //金币场
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    // All three coin-game cases send the same get_gold_and_yb_Info request with
                    // empty arguments. Only gameNeedCoin and useCoinButton tell them apart, so
                    // these fields are set before the request goes out.
                    GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.GoldMode1;
                    GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.GoldGame_Button;
                    SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty,string.Empty);
                }
                else
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }
                break;
            case "SilverGame_Button": //银币场
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.SilverMode1;
                    GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.SilverGame_Button;
                    SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty,string.Empty);
                }
                else
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }
                break;
            case "HBGame_Button": //红宝石场
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.HongBaoMode;
                    GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.HongBaoGame_Button;
                    SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
                }
                else
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }
                break;
            // Hides Message and shows FriendPK; unlike the cases above, this one has no network
            // check.
            case "MyRoom_Button":  //玩家pk
                //进入战斗排
                GameFactory.GetInstance().homePageUI.transform.Find("Message").gameObject.SetActive(false);
                GameFactory.GetInstance().homePageUI.transform.Find("FriendPK").gameObject.SetActive(true);
                break;
            case "Exit_Button": //退出游戏
                // Calls OnFinsh on the current Android activity through the Unity player class.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("OnFinsh");
                break;
            case "Rule_Button": //游戏规则
                break;
            case "ExitMatch_Button": //退出匹配
                // The match_state user variable is set to "1" before either branch runs, so it is
                // set whether the app then quits or returns to the lobby.
                SmartFox.addUserVariable("match_state", "1");
                // With activity_hb set, leaving the match quits the application instead of going
                // back to the lobby. Application.Quit has no effect in the Unity Editor.
                if (GameFactory.GetInstance().activity_hb){
                    Application.Quit();
                }
                else {
                    // This undoes the swap made by matchHongBao and matchActivityHongBao, then
                    // rejoins the room named "lobby".
                    message.SetActive(true);
                    matching.SetActive(false);
                    SmartFox.smartJoinReconnectRoom("lobby"); 
                }
                break;
            case "Community_Button":
                buyCommunityToAPP();
                break;
            case "Team_Button":
                buyTeamToAPP();
                break;
            case "LuckDraw_Button":
                buyChouJiangAPP();
                break;
            case "Personal_Button":
                buyMyToAPP();
                break;
            case "Rank_Button":
                buyMyRankAPP();
                break;
            case "Integral_Button":  //在线玩家
                GameFactory.GetInstance().otherUI.transform.Find("Spectator").gameObject.SetActive(true);
                GameFactory.GetInstance().homePageUI.SetActive(false);
                GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(false);
                break;
        }
    }
    
    
    /// <summary>
    /// 点击进入匹配红包房间
    /// </summary>
    public void matchHongBao()
    {
        // The room name comes from the enum member's name (here "hb_room"), so renaming that
        // member changes the room that is joined. Message is hidden and Matching is shown until
        // ExitMatch_Button swaps them back.
        SmartFox.smartJoinRoom(MatchType.hb_room.ToString());
        GameFactory.GetInstance().gamePlayModel.matchType = MatchType.hb_room;
        message.SetActive(false);
        matching.SetActive(true);
    }
    /// <summary>
    /// 点击进入匹配活动红包房间
    /// </summary>
    public void matchActivityHongBao()
    {
        // Same steps as matchHongBao, using the room name "activity_room" and the matching
        // matchType.
        SmartFox.smartJoinRoom(MatchType.activity_room.ToString());
        GameFactory.GetInstance().gamePlayModel.matchType = MatchType.activity_room;
        message.SetActive(false);
        matching.SetActive(true);
    }
    /// <summary>
    /// Deactivates the More panel under Message, but only if its x scale is exactly 0. At any other
    /// scale the panel is left alone. A missing Message or More throws on the Find chain.
    /// </summary>
    public void moreUIClose()
    {
        //游戏结束后，如果点击了更多界面，该界面还存在的情况下点击匹配界面的取消按钮该界面对象被销毁
        if (GameFactory.GetInstance().homePageUI.transform.Find("Message").Find("More").localScale.x == 0)
        {
            GameFactory.GetInstance().homePageUI.transform.Find("Message").Find("More").gameObject.SetActive(false);
        }
    }

    //充金币
    public void buyGoldToAPP() {
        // Each call builds a fresh AndroidJavaClass for com.unity3d.player.UnityPlayer and reads
        // its static currentActivity field. The methods below repeat this pattern, and only the
        // Java method name changes.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("buyGoldToAPP");
    }

    //充红宝石
    public void buyVIPToAPP()
    {
        // Calls buyVIPToAPP on the activity. No case in UIActive calls this method; Hongbao_Button
        // goes to buyMyRedPacketAPP instead.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("buyVIPToAPP");
    }

    //商城
    public void buyCommunityToAPP()
    { 
         // Reached from Community_Button in UIActive.
         AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
         AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
         jo.Call("buyCommunityToAPP");
    }

    //团队
    public void buyTeamToAPP() {
        // Reached from Team_Button in UIActive.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("buyTeamToAPP");
    }

    //个人
    public void buyMyToAPP() {
        // Reached from Personal_Button in UIActive.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("buyMyToAPP");
    }

    //排行榜
    public void buyMyRankAPP() {
        // Reached from Rank_Button in UIActive.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("buyMyRankAPP");
    }

    //抢红包
    public void buyMyRedPacketAPP()
    {
        // Reached from Hongbao_Button in UIActive.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("buyMyRedPacketAPP");
    }

    //抽奖
    public void buyChouJiangAPP(){
        // Reached from LuckDraw_Button in UIActive.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("buyChouJiangAPP");
    }

    //绑定手机
    public void buySetPhone() {
        // Calls buySetPhone on the activity. No case in UIActive routes here.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("buySetPhone");
    }

    public void httpVersion() {
        // Calls httpVersion on the Android activity. The Java method takes no arguments, and no
        // result is read back.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("httpVersion");
    }

}
