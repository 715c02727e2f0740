/*
 * Wait overlay that spins Wait_Sprite and steps Load_Label through a cycle of one, two and three
 * dots every half second. If the overlay stays active for about ten seconds, it swaps to the
 * ChangeScene message and reloads scene index 0 three seconds later. OnEnable restarts the
 * ten-second timeout on each show.
 */
using UnityEngine;
using System.Collections;

public class WaitSmartCallBackUI : MonoBehaviour {

    /// <summary>
    /// Seconds left until the next dot step.
    /// </summary>
    float time = 0.5f;
    /// <summary>
    /// Seconds left before the timeout message; OnEnable resets it to 10.
    /// </summary>
    float showTime = 10;
    /// <summary>
    /// Next dot frame, cycling 1, 2, 3, 1. Neither this nor time is reset in OnEnable, so the dot
    /// phase carries over between shows.
    /// </summary>
    int index = 1;
	
	void Start () 
    {

	}

    void OnEnable()
    {
        gameObject.transform.Find("Load_Label").gameObject.SetActive(true);
        gameObject.transform.Find("ChangeScene_Label").gameObject.SetActive(false);
        gameObject.transform.Find("Load_Label").GetComponent<UILabel>().text = "加载中.";
        showTime = 10;
    }

	void Update () 
    {
        // Spins 300 degrees per second around the z axis through the sprite's own position, so the
        // spin does not depend on frame rate.
        gameObject.transform.Find("Wait_Sprite").RotateAround(gameObject.transform.Find("Wait_Sprite").position, new Vector3(0, 0, 1), 300 * Time.deltaTime);
        if (gameObject.transform.Find("Load_Label").gameObject.activeSelf)
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
            }
            else
            {
                if (index == 1)
                {
                    gameObject.transform.Find("Load_Label").GetComponent<UILabel>().text = "加载中.";
                    index = 2;
                }
                else if (index == 2)
                {
                    gameObject.transform.Find("Load_Label").GetComponent<UILabel>().text = "加载中..";
                    index = 3;
                }
                else if (index == 3)
                {
                    gameObject.transform.Find("Load_Label").GetComponent<UILabel>().text = "加载中...";
                    index = 1;
                }
                time = 0.5f;
            }
        }
        // The dot cycle stops once the timeout branch hides Load_Label.
        if (showTime >= 0)
        {
            showTime -= Time.deltaTime;
        }
        else
        {
            gameObject.transform.Find("Load_Label").gameObject.SetActive(false);
            gameObject.transform.Find("ChangeScene_Label").gameObject.SetActive(true);
            gameObject.transform.Find("ChangeScene_Label").GetComponent<UILabel>().text = "(T_T)您的网路状态不佳，页面即将重新载入";
            StartCoroutine(waitChangeScene());
        }
    }

    IEnumerator waitChangeScene()
    {
        yield return new WaitForSeconds(3);
        // Loads the scene at build index 0 after the three-second delay.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
}
