/*
 * Fills in the loss panel each time it is shown. When online it reports the result to the server.
 * It places both players' heads and names, picks the tip text and shows the entry-cost badge that
 * fits the match type. It then hides the other game-over panels through
 * GameOverUI.gameoverCloseOtherUI and brings the follow button back. Update hides that button once
 * gamePlayModel.followSuccess is raised, and OnActive handles the follow and back buttons.
 */
using UnityEngine;

public class FailUI : MonoBehaviour
{
    // The label's own tip, put back after a loss by disconnect has replaced it.
    string tips;

    void Awake()
    {
        // Read in Awake, which runs before OnEnable, so tips holds the text the label had at load,
        // before any disconnect warning overwrote it.
        tips = gameObject.transform.Find("Tips_Label").GetComponent<UILabel>().text;
    }


    void OnEnable()
    {
        // Both server calls need a reachable network and a logged-in session. Offline, the panel
        // still fills in but nothing is sent.
        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {
            SmartFox.smartExtension("if_reveal_result", "type", "1");
        }
        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {

            // Sent with "0" on every showing. The follow button sends the same call with "1".
            SmartFox.smartFollow(GameFactory.GetInstance().playerModelAnother.uid, "0");

        }

        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead(GameFactory.GetInstance().playerModel, gameObject.transform.Find("MyHead"));
        gameObject.transform.Find("MyHead").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().playerModel.playerName;
        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead(GameFactory.GetInstance().playerModelAnother, gameObject.transform.Find("OtherHead"));
        gameObject.transform.Find("OtherHead").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().playerModelAnother.playerName;
        // Status "1" or "2" replaces the tip with a disconnect warning. Any other value shows the
        // label's own tip.
        if (GameFactory.GetInstance().playerModel.whether_online_status.Equals("1") || GameFactory.GetInstance().playerModel.whether_online_status.Equals("2"))
        {
            gameObject.transform.Find("Tips_Label").GetComponent<UILabel>().text = "锁屏、后台、打电话、网络异常等行为会被认为是断线操作，会被系统判定输掉比赛.";
        }
        else
        {
            gameObject.transform.Find("Tips_Label").GetComponent<UILabel>().text = tips;
        }

        // Only integral_room, twentyThree and hb_room set the cost badges. friend_pk hides
        // Gold_Bg, and any other match type leaves both badges as the last showing left them.
        if (GameFactory.GetInstance().gamePlayModel.matchType == MatchType.integral_room||
            GameFactory.GetInstance().gamePlayModel.matchType == MatchType.twentyThree || GameFactory.GetInstance().gamePlayModel.matchType == MatchType.hb_room)
        {
            // When lastHistory is set, gameoverHistory runs, which only hides Gold_Bg. Otherwise
            // gameover shows the full cost display.
            if (!GameFactory.GetInstance().gamePlayModel.lastHistory)
            {
                gameover();
            }

            else
            {
                gameoverHistory();
            }
        }
        else if (GameFactory.GetInstance().gamePlayModel.matchType == MatchType.friend_pk)
        {

            gameObject.transform.Find("Gold_Bg").gameObject.SetActive(false);

        }
        GameFactory.GetInstance().gameoverUI.GetComponent<GameOverUI>().gameoverCloseOtherUI();

        // Shown again on each enable because Update hides it after a successful follow.
        gameObject.transform.Find("Follow_Button").gameObject.SetActive(true);
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // This is a one-shot flag, cleared here so the button is hidden once per success.
        if (GameFactory.GetInstance().gamePlayModel.followSuccess)
        {
            GameFactory.GetInstance().gamePlayModel.followSuccess = false;
            gameObject.transform.Find("Follow_Button").gameObject.SetActive(false);
        }
    }

    void OnActive(GameObject obj)
    {
        switch (obj.name)
        {
            case "Follow_Button":
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    SmartFox.smartFollow(GameFactory.GetInstance().playerModelAnother.uid, "1");
                }
                else
                {
                    // Offline or logged out, no follow request is sent.
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }
                break;
            case "Back_Button":
                GameFactory.GetInstance().homePageUI.SetActive(true);
                GameFactory.GetInstance().gameoverUI.SetActive(false);
                break;

        }
    }

    public void gameover()
    {
       // hb_room swaps Gold_Bg for HongBao_Bg and shows
       // gameTypeModelDic["1"].competition_hb_expend_integral with a minus sign, so a value of 50
       // reads "-50".
       if (GameFactory.GetInstance().gamePlayModel.matchType == MatchType.hb_room)
        {
            gameObject.transform.Find("Gold_Bg").gameObject.SetActive(false);
            gameObject.transform.Find("HongBao_Bg").gameObject.SetActive(true);
            gameObject.transform.Find("HongBao_Bg").Find("Sub_Label").GetComponent<UILabel>().text = "-" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_hb_expend_integral;

        } else if (GameFactory.GetInstance().gamePlayModel.matchType == MatchType.integral_room||GameFactory.GetInstance().gamePlayModel.matchType == MatchType.twentyThree)
        {
            gameObject.transform.Find("HongBao_Bg").gameObject.SetActive(false);
            // join_expend_type "1" shows the gold cost and "2" hides Gold_Bg. Any other value
            // leaves Gold_Bg as it was.
            if (GameFactory.GetInstance().gamePlayModel.join_expend_type.Equals("1"))
            {
                gameObject.transform.Find("Gold_Bg").gameObject.SetActive(true);
                gameObject.transform.Find("Gold_Bg").Find("Sub_Label").GetComponent<UILabel>().text = "-" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_expend_gold;
            }
            else if (GameFactory.GetInstance().gamePlayModel.join_expend_type.Equals("2"))
            {
                gameObject.transform.Find("Gold_Bg").gameObject.SetActive(false);
            }
        }

    }
    public void gameoverHistory()
    {
        gameObject.transform.Find("Gold_Bg").gameObject.SetActive(false);            
    }
}
