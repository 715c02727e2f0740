/*
 * Prepares the share panel each time it is shown. It puts the stored screenshot in a frame sized
 * to the screen and clears the text input. The back button returns to the game-over result.
 */
using UnityEngine;

public class ShareMatchUI : MonoBehaviour
{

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
        // The frame is 65% of each screen side, truncated, so a 1920 by 1080 screen gives 1248 by
        // 702.
        gameObject.transform.Find("ScreenShot").GetComponent<UITexture>().width = (int)(0.65f * Screen.width);
        gameObject.transform.Find("ScreenShot").GetComponent<UITexture>().height = (int)(0.65f * Screen.height);
        gameObject.transform.Find("ScreenShot").GetComponent<UITexture>().mainTexture = GameFactory.GetInstance().screenshotTexture;
        gameObject.transform.Find("Input").GetComponent<UIInput>().value = string.Empty;
        gameObject.transform.Find("Input").Find("Label").GetComponent<UILabel>().text = StringConfig.shareAPPQuan;
    }
    public void OnActive(GameObject obj)
    {
        switch (obj.name)
        {


            case "Back_Button":
                // Back restores GameoverBg and the result panel the share came from before hiding this panel.
                GameFactory.GetInstance().gameoverUI.transform.Find("GameoverBg").gameObject.SetActive(true);
                GameFactory.GetInstance().gameoverUI.transform.Find("Success").gameObject.SetActive(true);
                this.gameObject.SetActive(false);

                break;
            case "SendToApp_Button":
                break;
        }
    }
}
