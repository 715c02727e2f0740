/*
 * An explanation panel whose close button shows the room panel and room scroll list again and
 * hides Silver_Explain.
 */
using UnityEngine;

public class SilverExplainUI : MonoBehaviour
{
    void Start() { }

    void Update() { }

    public void OnActive(GameObject obj)
    {
        switch (obj.name)
        {
            case "Close_Button":
                GameFactory.GetInstance().homePageUI.transform.Find("Room").gameObject.SetActive(true);
                GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(true);
                GameFactory.GetInstance().homePageUI.transform.Find("Silver_Explain").gameObject.SetActive(false);
                break;
        }
    }
}
