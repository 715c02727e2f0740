/*
 * Fills in the win panel that GameOverUI shows for hb_room and activity_room. When online it
 * reports the result. It shows the won amount random_hb, the share reward text and the tip. It
 * then sets three optional badges from playerModel flags and hides the other game-over panels
 * through gameoverCloseOtherUI. OnActive handles the same buttons as HBFailUI in the same way.
 */
using UnityEngine;

public class HBSucessUI : MonoBehaviour
{
    // The label's own tip, put back after a win by disconnect has replaced it.
    string tips;

    void Awake()
    {
        tips = gameObject.transform.Find("Tips_Label").GetComponent<UILabel>().text;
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

        // Adding string.Empty turns random_hb into its string form for the label.
        gameObject.transform.Find("Money_Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gamePlayModel.random_hb + string.Empty;

        gameObject.transform.Find("Share_Label").GetComponent<UILabel>().text = StringConfig.share_gift_yb + GameFactory.GetInstance().gameTypeModelDic["1"].share_award_yb + StringConfig.silver;
        // Status "1" or "2" means the opponent dropped, so the tip announces a win by disconnect.
        // Any other value restores the cached tip.
        if (GameFactory.GetInstance().playerModel.whether_online_status.Equals("1") || GameFactory.GetInstance().playerModel.whether_online_status.Equals("2"))
        {
            gameObject.transform.Find("Tips_Label").GetComponent<UILabel>().text = "对手已断线，系统判定你获得胜利.";
        }
        else
        {
            gameObject.transform.Find("Tips_Label").GetComponent<UILabel>().text = tips;
        }

        // LeiZhu_Bg shows "+" and champion_jc_value only when champion_user equals this player's
        // uid, so a value of 30 shows "+30". Otherwise the label is cleared as well as hidden.
        if (GameFactory.GetInstance().playerModel.champion_user.Equals(GameFactory.GetInstance().playerModel.uid))
        {
            gameObject.transform.Find("LeiZhu_Bg").gameObject.SetActive(true);
            gameObject.transform.Find("LeiZhu_Bg").Find("Add_Label").GetComponent<UILabel>().text = "+" + GameFactory.GetInstance().playerModel.champion_jc_value;
        }
        else
        {
            gameObject.transform.Find("LeiZhu_Bg").gameObject.SetActive(false);
            gameObject.transform.Find("LeiZhu_Bg").Find("Add_Label").GetComponent<UILabel>().text = string.Empty;
        }

        // ZhaJieQing is shared by two flags, checked in order. zhaqing "1" with jieqing "0" leaves
        // it shown with the zhaqing text. Both non-"0" shows the jieqing text, because the second
        // check overwrites the first. Both "0" hides it.
        if (!GameFactory.GetInstance().playerModel.zhaqing_GameOver.Equals("0"))
        {
            gameObject.transform.Find("ZhaJieQing").gameObject.SetActive(true);
            gameObject.transform.Find("ZhaJieQing").Find("Label").GetComponent<UILabel>().text = StringConfig.zhaqing;
        }
        else
        {
            gameObject.transform.Find("ZhaJieQing").gameObject.SetActive(false);
        }

        if (!GameFactory.GetInstance().playerModel.jieqing_GameOver.Equals("0"))
        {
            gameObject.transform.Find("ZhaJieQing").gameObject.SetActive(true);
            gameObject.transform.Find("ZhaJieQing").Find("Label").GetComponent<UILabel>().text = StringConfig.jieqing;
        }
        else if (GameFactory.GetInstance().playerModel.zhaqing_GameOver.Equals("0"))
        {
            // Hidden only when both flags are "0". The else-if keeps the zhaqing badge from being
            // turned off.
            gameObject.transform.Find("ZhaJieQing").gameObject.SetActive(false);
        }

        // Three_Win shows for any value other than "0".
        if (!GameFactory.GetInstance().playerModel.three_win_streak_GameOver.Equals("0"))
        {
            gameObject.transform.Find("Three_Win").gameObject.SetActive(true);       
        }
        else
        {
            gameObject.transform.Find("Three_Win").gameObject.SetActive(false);
        }                    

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
                // Same flow as AgainGame_Button in HBFailUI. Online, it records HongBaoMode and
                // the source button, then requests gold and yb info. Offline, it goes home and
                // calls cannotConnect.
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
