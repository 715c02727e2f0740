// Host side of Unity's scene loading: builds the root objects of scene 0 and scene 1 as the scenes
// held them (names, tags, initial active state, the scripts that nothing else creates and the
// inspector references those scripts read). Everything else below a root is a placeholder made on
// first lookup (Transform.Find, GetComponent). Called inside Engine.Build.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR.iOS;

public static class Scenes
{
    static readonly Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();

    /// <summary>Makes (or finds) root/a/b, sets its tag and active state and adds the scripts.</summary>
    static GameObject At(string path, string tag, bool active, params Type[] scripts)
    {
        GameObject go = Go(path);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        foreach (Type t in scripts) go.AddComponent(t);
        return go;
    }

    /// <summary>Finds root/a/b, making missing parts active.</summary>
    static GameObject Go(string path)
    {
        int i = path.IndexOf('/');
        string root = i < 0 ? path : path.Substring(0, i);
        GameObject go;
        if (!roots.TryGetValue(root, out go) || !go) roots[root] = go = new GameObject(root);
        return i < 0 ? go : go.transform.Find(path.Substring(i + 1)).gameObject;
    }

    static T C<T>(string path) { return Go(path).GetComponent<T>(); }

    /// <summary>
    /// Gives a placeholder prefab the scripts and colliders the code expects of it (Resources.preparePrefab):
    /// a ball is tagged and layered "Ball", has the ball's size and its Ball/BallTrigger scripts, the cue
    /// ball also the guide Line; the cue (QiuGan) has its tip "Cue" on its local x axis, the line of aim (InitGame.initCue) and the hand hint.
    /// </summary>
    public static void Prefab(string path, GameObject go)
    {
        if (path.StartsWith("Prefabs/Ball/PoolEight/Ball") && path != "Prefabs/Ball/PoolEight/BallEmpty")
        {
            go.tag = "Ball";
            go.layer = LayerMask.NameToLayer("Ball");
            SphereCollider collider = go.AddComponent<SphereCollider>();
            collider.radius = Config.ballDiameter / 2;
            collider.isTrigger = true;   // balls meet through OnTrigger* (BallTrigger)
            go.AddComponent<Rigidbody>().isKinematic = true;
            go.AddComponent<Ball>();
            go.AddComponent<BallTrigger>();
            if (path.EndsWith("/Ball0")) go.AddComponent<Line>();
        }
        else if (path == "Prefabs/QiuGan")
        {
            go.transform.Find("Cue").localPosition = new Vector3(0.05f, 0, 0);
            go.transform.Find("DetectionPoint");
            GameObject hand = go.transform.Find("Hand").gameObject;
            hand.AddComponent<GestureController>();
            for (int i = 0; i < 4; i++) hand.transform.Find("Gesture_" + i);
        }
    }

    public static void Build(int index)
    {
        roots.Clear();
        if (index == 0)
        {
            At("MainGame", null, true, typeof(MainGame));
            At("LoadingUI", null, true, typeof(LoadingUI));
            return;
        }

        // Targets of UnitySendMessage by name (PROTOCOL §1.3) and the callback queue/relay.
        At("SmartFoxCallBack", null, true, typeof(SmartFoxCallBack));
        At("Queue", null, true, typeof(Queue));
        At("SocketRespond", null, true, typeof(SocketRespond));
        At("Encryption", null, true, typeof(Encryption));
        At("PhoneStrike", null, true, typeof(PhoneStrike));
        At("MoveCue", null, true, typeof(MoveCue));

        // Cameras: the 3D one is Camera.main (ARKitController.old_camera); the AR camera sits under an
        // inactive parent that ARKitController.ARTestSetUp places and shows.
        At("Main Camera", "MainCamera", true, typeof(Camera));
        At("CameraParent", null, false, typeof(UnityARUserAnchorComponent));
        At("CameraParent/ARCamera", "MainCamera", true, typeof(Camera));
        At("UICamera", "UICamera", true, typeof(Camera), typeof(UICamera));
        At("ARKitController", null, true, typeof(ARKitController));
        At("ARKitController/TablePlane", null, false, typeof(MeshRenderer));
        At("OnClick", "OnClick", true, typeof(OnClick));
        At("BlueTouthLE", "BlueTouthLE", true, typeof(BluetoothLE));
        At("XuanDingObj", "XuanDingObj", true);
        At("SceneModel", null, true);
        At("SceneModel/obj", null, true);
        for (int i = 0; i < 4; i++) At("SceneModel/BilliardEdge/Edge" + i, null, true); // the four edges GestureController reads
        At("PoolEightTable", "PoolEightTable", true);

        // Home page: Room (RoomList) is what shows at start; HomePageUI.OnEnable hides CreateRoom.
        At("HomePageUI", "HomePageUI", true, typeof(HomePageUI));
        At("HomePageUI/HomePageOnClick", null, true, typeof(HomePageOnClick));
        At("HomePageUI/Room", null, true, typeof(RoomList));
        At("HomePageUI/CreateRoom", null, false, typeof(NewCreateRoomUI));
        At("HomePageUI/CreateRoom/Rule", null, false, typeof(RuleUI));         // NewCreateRoomUI Rule_Button
        At("HomePageUI/Message", null, false, typeof(MessageUI));              // FriendPK/SearchRoom back
        At("HomePageUI/Matching", null, false, typeof(MatchingUI));            // HomePageOnClick.matchHongBao
        At("HomePageUI/FriendPK", null, false, typeof(FriendPKUI));            // MyRoom_Button
        At("HomePageUI/SearchRoom", null, false, typeof(SearchRoomUI));        // FriendPKUI JoinRoom_Button
        At("HomePageUI/Silver_Explain", null, false, typeof(SilverExplainUI));
        At("HomePageUI/Integral_Explain", null, false, typeof(IntegralExplainUI));
        At("HomePageUI/FreeRoom_Explain", null, false, typeof(FreeRoomExplainUI));
        At("HomePageUI/GameModeShow", null, false, typeof(GameModeShow));
        At("HomePageUI/WaitPlayerSelect", null, false, typeof(WaitPlayerSelectUI));
        At("HomePageUI/ChooseMode", null, false, typeof(ChooseMode));          // JsonParse.matchRequest
        // Panels nothing in src opens (names not in src): kept hidden.
        At("HomePageUI/EnterMatchingQueue", null, false, typeof(EnterMatchingQueue));
        At("HomePageUI/IntegralConsume", null, false, typeof(IntegralConsumeUI));

        // In-game UI: GameUI and RotateBall on the root (gameUI.GetComponent), two layouts below it.
        At("GamePlayUI", "GamePlayUI", true, typeof(GameUI), typeof(RotateBall));
        At("GamePlayUI/GameUI", null, true);
        At("GamePlayUI/ARGameUI", null, false, typeof(ARGameUI));
        At("GamePlayUI/Menu", null, false);
        foreach (string t in new[] { "Toggle_1", "Toggle_2", "Toggle_3", "Toggle_4" })  // OnClick.setToggle reads them by index
            At("GamePlayUI/Menu/Menu/SetUp_Sprite/" + t, null, true);
        At("GamePlayUI/GameUI/BlackBottom", null, false);
        At("GamePlayUI/GameUI/Setting", null, false, typeof(Setting));        // OnClick.setting (Back_Button)
        At("GamePlayUI/GameUI/Expression", null, false, typeof(MoveExpression));
        At("GamePlayUI/GameUI/Expression/List", null, true, typeof(ExpressionUI));
        At("GamePlayUI/GameUI/Expression/Send_Button/Input", null, true, typeof(UIInput));   // the chat text (OnClick Send_Button)

        // Tutorial: NoviceCourse.planList is the children in order (GameUI, then steps 1..7).
        At("NoviceCourseUI", "NoviceCourseUI", true, typeof(NoviceCourse));
        At("NoviceCourseUI/GameUI", null, false, typeof(RotateBall));
        foreach (string s in new[] { "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh" })
            At("NoviceCourseUI/" + s, null, false);

        // Spectating: built before GamePlay so that SpectatorGameUI's load-time OnEnable (skipped) comes
        // before initGame hides it, as its firstStart flag expects.
        At("SpectatorUI", "SpectatorUI", true, typeof(SpectatorGameUI));
        At("SpectatorUI/GameUI", null, true);
        At("SpectatorUI/SpectatorGameOver", null, false, typeof(SpectatorGameOverUI));

        At("OtherUI", "OtherUI", true);
        At("OtherUI/PlayerInfo", null, false, typeof(PlayerInfoUI));
        At("OtherUI/PlayerInfo/Battleinfo", null, true, typeof(BattleinfoUI));  // PlayerInfoUI.OnEnable shows it
        At("OtherUI/PlayerInfo/History", null, false);
        At("OtherUI/PlayerInfo/Follow", null, false);
        At("OtherUI/Spectator", null, false, typeof(SpectatorUI));              // Integral_Button
        At("OtherUI/GameGiveUp", null, false, typeof(GameGiveUpUI));
        At("OtherUI/Break", null, false, typeof(BreakUI));
        At("OtherUI/WorldNotice", null, false);
        At("OtherUI/WorldNotice/Label", null, true, typeof(WorldMessage));     // GetComponent<UILabel>, hides its parent
        At("OtherUI/Ranking", null, false);
        At("OtherUI/Ranking/RankingRule", null, false);
        At("OtherUI/TextMessage", null, true);                                 // InitGame.textMessage

        // List grids: each *_ScrollView script reads the UIGrid on its own object.
        At("ScrollView", "ScrollView", true);
        At("ScrollView/Room", null, true);
        At("ScrollView/History", null, false);
        At("ScrollView/History/Grid", null, true, typeof(History_ScrollView));
        At("ScrollView/Follow", null, false);
        At("ScrollView/Follow/Grid", null, true, typeof(Follow_ScrollView));
        At("ScrollView/Ranking", null, false);
        At("ScrollView/Ranking/Grid", null, true, typeof(Ranking_ScrollView));

        At("NoticeObj", "NoticeObj", true, typeof(Tips));                      // Tips finds NoticeObj/Tips
        At("NoticeObj/Tips", null, false);
        At("NoticeObj/JoinMemoryRoom", null, false, typeof(JoinMemoryRoomUI));
        At("NoticeObj/DisConnectLogo", null, false, typeof(DisConnectLogoUI));
        At("NoticeObj/WaitSmartCallBack", null, false, typeof(WaitSmartCallBackUI));

        At("BuyToApp", "BuyToApp", true);
        At("BuyToApp/BuyGold", null, false, typeof(BuyGoldUI));
        At("BuyToApp/BuyExpression", null, false, typeof(BuyExpressionUI));
        At("BuyToApp/NeedMoreSilver", null, false, typeof(NeedMoreSilverUI));
        At("BuyToApp/NeedMoreIntegral", null, false);
        // Panels nothing in src opens (names not in src): kept hidden.
        At("BuyToApp/BuyVip", null, false, typeof(BuyVipUI));
        At("BuyToApp/BuyVipSilver", null, false, typeof(BuyVipSilverUI));
        At("BuyToApp/NeedLogSP", null, false, typeof(NeedLogSPUI));
        At("BuyToApp/BuyCue", null, false, typeof(BuyCueUI));

        // GamePlay: InitGame.Awake runs GameFactory.initGame, which finds the roots above by tag and
        // hides the ones not shown at start.
        At("GamePlay", "GamePlay", true, typeof(InitGame), typeof(InitEightBall), typeof(InitTwentyThree));

        // After GamePlay: already hidden by initGame when their turn comes, so their OnEnable waits
        // until they are first shown.
        At("GameOverUI", "GameOverUI", true, typeof(GameOverUI));
        At("GameOverUI/GameoverBg", null, true);
        At("GameOverUI/AgainGame", null, false, typeof(AgainGame));
        At("GameOverUI/Success", null, false, typeof(SuccessUI));
        At("GameOverUI/Fail", null, false, typeof(FailUI));
        At("GameOverUI/HBSuccess", null, false, typeof(HBSucessUI));
        At("GameOverUI/HBFail", null, false, typeof(HBFailUI));
        At("GameOverUI/WaitPlayerSelectAgainGame", null, false, typeof(WaitPlayerSelectAgainGame));
        At("GameOverUI/OhterExitAgainGame", null, false, typeof(OhterExitAgainGame));
        At("GameOverUI/GameModeShowAgainGame", null, false, typeof(GameModeShowAgainGame));
        At("GameOverUI/ShareMatch", null, false, typeof(ShareMatchUI));
        At("ToastUI", "ToastUI", true, typeof(Toast));

        // Inspector references.
        const string g = "GamePlayUI/GameUI/";
        OnClick oc = C<OnClick>("OnClick");
        oc.setting = Go(g + "Setting"); oc.black = Go(g + "BlackBottom"); oc.strikeBall_Button = Go(g + "Strike_Button");
        oc.backHomePage_Button = Go(g + "BackHomePage_Button"); oc.zhaGan_Button = Go(g + "ZhaGan_Button");
        oc.readHit_Button = Go(g + "ReadHit_Button"); oc.rotate_Button = Go(g + "Rotate_Button");
        oc.Expression_Button = Go(g + "Expression_Button"); oc.menu_Button = Go(g + "Menu_Button"); oc.free_Button = Go(g + "Free_Button");
        C<GameUI>("GamePlayUI").hitSprite = Go(g + "Hit_Sprite");
        // The menu's toggles: one choice a row (an NGUI toggle group each); a click on Toggle_Amateur,
        // Toggle_Major or Toggle_AR also reaches OnClick.UIActive, as a button message does.
        string[][] rows = { new[] { "Left", "Right" }, new[] { "Nine", "Snooker" }, new[] { "Amateur", "Major", "Slide" }, new[] { "AR", "3D" } };
        for (int i = 0; i < rows.Length; i++)
            foreach (string t in rows[i])
            {
                GameObject toggle = Go("GamePlayUI/Menu/Menu/SetUp_Sprite/Toggle_" + (i + 1) + "/Toggle_" + t);
                toggle.GetComponent<UIToggle>().group = i + 1;
                if (t == "Amateur" || t == "Major" || t == "AR") toggle.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => oc.UIActive(toggle)));
            }
        C<UIButton>("HomePageUI/Room/CreateRoom_Button").tweenTarget = Go("HomePageUI/Room/CreateRoom_Button/Background");  // RoomList reads its state there
        foreach (string ui in new[] { "GamePlayUI", "NoviceCourseUI/GameUI" })  // as ARKitController.ARSwitch sets them
        {
            string p = ui == "GamePlayUI" ? g : ui + "/";
            RotateBall rb = C<RotateBall>(ui);
            rb.smallRotateObj = Go(p + "Rotate_Button"); rb.rotateObj = Go(p + "Rotate_Sprite"); rb.blackBottom = Go(p + "BlackBottom");
        }
        Setting st = C<Setting>(g + "Setting");
        st.blackBottom = Go(g + "BlackBottom"); st.soundBtn = Go(g + "Setting/Sound"); st.lineBtn = Go(g + "Setting/Line");
        ExpressionUI ex = C<ExpressionUI>(g + "Expression/List");
        ex.prefabHui = (GameObject)Resources.Load("Prefabs/Expression/Hui"); ex.prefabBai = (GameObject)Resources.Load("Prefabs/Expression/Bai");
        ex.point = Go(g + "Expression/Point").transform;
        C<InitGame>("GamePlay").textMessage = C<UILabel>("OtherUI/TextMessage");
        PlayerInfoUI pi = C<PlayerInfoUI>("OtherUI/PlayerInfo");
        pi.history_view = Go("ScrollView/History"); pi.follow_view = Go("ScrollView/Follow");
        C<BattleinfoUI>("OtherUI/PlayerInfo/Battleinfo").playerInfo = Go("OtherUI/PlayerInfo");
        C<History_ScrollView>("ScrollView/History/Grid").history_view = C<UIScrollView>("ScrollView/History");
        C<Follow_ScrollView>("ScrollView/Follow/Grid").follow_view = C<UIScrollView>("ScrollView/Follow");
        Ranking_ScrollView rk = C<Ranking_ScrollView>("ScrollView/Ranking/Grid");
        rk.ranking_view = C<UIScrollView>("ScrollView/Ranking"); rk.rankRule = Go("OtherUI/Ranking/RankingRule");
        // Nothing in src opens the ranking panel (Rank_Button hands off to the host): a home-page button's On
        // Click shows it and hides the home page, as Ranking_ScrollView's Exit_Button undoes.
        GameObject[] rankOn = { Go("OtherUI/Ranking"), Go("ScrollView/Ranking") }, rankOff = { Go("ScrollView/Room"), Go("HomePageUI") };
        C<UIButton>("HomePageUI/Ranking_Button").onClick.Add(new EventDelegate(() =>
        {
            foreach (GameObject o in rankOn) o.SetActive(true);
            foreach (GameObject o in rankOff) o.SetActive(false);
        }));
        ARKitController ar = C<ARKitController>("ARKitController");
        ar.old_camera = C<Camera>("Main Camera"); ar.ar_camera = C<Camera>("CameraParent/ARCamera");
        ar.cameraParent = Go("CameraParent"); ar.planMat = C<MeshRenderer>("ARKitController/TablePlane");
    }
}
