/*
 * Counts down five seconds on a panel that shows the gold and silver entry costs; at zero it
 * either prepares a gold integral-room join and sends the "get_gold_and_yb_Info" extension
 * request, or calls cannotConnect, then hides itself.
 */
using UnityEngine;
public class IntegralConsumeUI : MonoBehaviour
{
    /// <summary>
    /// Seconds remaining; OnEnable resets it to 5 on each showing.
    /// </summary>
    float time = 5;
    void Start()
    {

    }
    void Update()
    {
        // The cast truncates, so 4.7 seconds shows "4s".
        gameObject.transform.Find("Time_Label").GetComponent<UILabel>().text = ((int)time).ToString() + "s";
        if (time <= 0)
        {
            // Both the network status and the login flag must be true; otherwise the no-connection
            // path runs.
            if (GameStatus.NetWorkStatus() == true && GameFactory.GetInstance().gamePlayModel.loginNetWork == true)
            {
                GameFactory.GetInstance().gamePlayModel.gameNeedCoin = GameNeedCoin.Integral_Gold_Room;
                GameFactory.GetInstance().gamePlayModel.useCoinButton = UseCoinButton.JoinRoom_Botton;
                SmartFox.smartExtension("get_gold_and_yb_Info", string.Empty, string.Empty);
                // Deactivating stops Update, so the timeout fires once per activation.
                gameObject.SetActive(false);
            }
            else
            {
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                gameObject.SetActive(false);
            }

        }
        else
        {
            time -= Time.deltaTime;
        }

    }
    void OnEnable()
    {
        time = 5;
        //介绍积分场
        gameObject.transform.Find("UseGold_Button").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_expend_gold + StringConfig.gold;
        gameObject.transform.Find("UseSilver_Button").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_expend_yb + StringConfig.silver;
    }
    public void OnActive(GameObject obj)
    {
        string name = obj.name;
    }
}
