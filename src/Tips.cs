/*
 * Keeps the shared Tips notice in step with the Bluetooth state while the game UI is on screen.
 * Each frame, with gameTest off and useCue equal to 1, a missing connection opens the notice with
 * the not-found text and tags it BLE. Once tipsModel.blueLE turns true, a notice tagged BLE
 * switches to the connected text and closes after Config.tipsTime seconds. In every other case the
 * notice is hidden.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 提示框
/// </summary>
public class Tips : MonoBehaviour
{
    private GameObject tips;

    void Start()
    {
        // Looked up once in Start, which Unity runs before the first Update.
        tips = GameFactory.GetInstance().noticeObj.transform.Find("Tips").gameObject;
    }

    void Update()
    {
        if (GameFactory.GetInstance().gameUI.activeSelf)
        {
            if (!GameFactory.GetInstance().gameTest && GameFactory.GetInstance().useCue == 1)
            {
                if (!GameFactory.GetInstance().tipsModel.blueLE)
                {
                    // Opened only when hidden, so the text and tag are set once rather than every
                    // frame.
                    if (!tips.activeSelf)
                    {
                        tips.SetActive(true);
                        GameFactory.GetInstance().tipsModel.tipsType = TipsType.BLE;
                        tips.transform.Find("Label").GetComponent<UILabel>().text 
                            = StringConfig.notFindBLE;
                    }
                }
                else
                {
                    // Only a notice this script opened as BLE is turned into "connected". Setting
                    // the type to Null here stops a second coroutine from starting.
                    if (tips.activeSelf && GameFactory.GetInstance().tipsModel.tipsType == TipsType.BLE)
                    {
                        tips.transform.Find("Label").GetComponent<UILabel>().text 
                            = StringConfig.connectBLE;
                        GameFactory.GetInstance().tipsModel.tipsType = TipsType.Null;
                        StartCoroutine(waitClose());
                    }
                }
            }
            else
            {
                if (tips.activeSelf)
                {
                    tips.SetActive(false);
                }
            }
        }
        else
        {
            if (tips.activeSelf)
            {
                tips.SetActive(false);
            }
        }
    }

    IEnumerator waitClose()
    {
        yield return new WaitForSeconds(Config.tipsTime);
        // Hides the notice even if something reopened it during the wait.
        tips.SetActive(false);
    }
}
