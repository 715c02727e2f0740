/*
 * A rules panel that resets its tabs to the eight-ball toggle each time it is shown and returns to
 * the room-creation panel on Back.
 */
using UnityEngine;

public class RuleUI : MonoBehaviour
{
    void Start() { }

    /// <summary>
    /// This runs on every enable, so the panel always reopens on Toggle_8.
    /// </summary>
    private void OnEnable()
    {
        gameObject.transform.Find("Toggle_8").GetComponent<UIToggle>().Set(true);
        gameObject.transform.Find("Toggle_Bonus").GetComponent<UIToggle>().Set(false);
        gameObject.transform.Find("Toggle_23").GetComponent<UIToggle>().Set(false);
    }

    public void OnActive(GameObject obj)
    {
        switch (obj.name)
        {
            case "Back_Button":
                GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").Find("Create").gameObject.SetActive(true);
                gameObject.SetActive(false);
                break;
        }
    }
}
