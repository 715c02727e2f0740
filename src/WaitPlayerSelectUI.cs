/*
 * A waiting panel that polls returnMode each frame. When the flag is set, it clears it, shows
 * GameModeShow and hides itself.
 */
using UnityEngine;

public class WaitPlayerSelectUI : MonoBehaviour
{
    void Start() { }

    void Update()
    {
        if (GameFactory.GetInstance().gamePlayModel.returnMode)
        {
            GameFactory.GetInstance().gamePlayModel.returnMode = false;
            GameFactory.GetInstance().homePageUI.transform.Find("GameModeShow").gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
