/*
 * Fills in the loss panel that GameOverUI shows for hb_room and activity_room. When online it
 * reports the result. It shows the disconnect tip or the label's own tip, fills in the share
 * reward text, then hides the other game-over panels through gameoverCloseOtherUI. OnActive
 * handles going home, asking to play again and sharing.
 */
using UnityEngine;

public class HBFailUI : MonoBehaviour
{
    // The label's own tip, put back after a loss by disconnect has replaced it.
    string tips;

    void Awake()
    {
        tips = gameObject.transform.Find("Tips_Label").GetComponent<UILabel>().text;
    }
 

	 public HBFailUI()
	{
	}


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {
            SmartFox.smartExtension("if_reveal_result", "type", "1");
        }

        if (GameFactory.GetInstance().playerModel.whether_online_status.Equals("1") || GameFactory.GetInstance().playerModel.whether_online_status.Equals("2"))
        {
            gameObject.transform.Find("Tips_Label").GetComponent<UILabel>().text = "锁屏、后台、打电话、网络异常等行为会被认为是断线操作，会被系统判定输掉比赛.";
        }
        else
        {
            gameObject.transform.Find("Tips_Label").GetComponent<UILabel>().text = tips;
        }
        // The reward text is share_gift_yb, then gameTypeModelDic["1"].share_award_yb, then
        // silver, joined with no spaces.
        gameObject.transform.Find("Share_Label").GetComponent<UILabel>().text = StringConfig.share_gift_yb + GameFactory.GetInstance().gameTypeModelDic["1"].share_award_yb + StringConfig.silver;

        GameFactory.GetInstance().gameoverUI.GetComponent<GameOverUI>().gameoverCloseOtherUI();

    }


    public void OnActive(GameObject obj)
    {
        switch (obj.name)
        {

            case "Back_Button":
                GameFactory.GetInstance().homePageUI.SetActive(true);
                GameFactory.GetInstance().gameoverUI.SetActive(false);                
                break;
            case "AgainGame_Button":
                // Online, it records HongBaoMode and the HongBaoAgainGame_Button source in
                // gamePlayModel, then asks the server for gold and yb info. Offline, it goes back
                // to the home page and calls cannotConnect.
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.HongBaoMode;
                    GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.HongBaoAgainGame_Button;
                    SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
                }
                else
                {
                    GameFactory.GetInstance().homePageUI.SetActive(true);
                    GameFactory.GetInstance().gameoverUI.SetActive(false);  

                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }

                break;
            case "WeiXinShare_Button":

                // Uses Unity's Android bridge to read UnityPlayer.currentActivity and call its
                // Java method share with no arguments.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("share");
                break;
            case "WeiXin_Button":
                 break;
            case "PengYouQuan_Button":
                break;
        }
    }

}
