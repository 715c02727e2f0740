/*
 * Shows queued messages from GameFactory.toastString one at a time, each for about two seconds,
 * and hides itself when the queue is empty. OnEnable displays the head of the queue, and Update
 * removes it once its time runs out and shows the next.
 */
using UnityEngine;

public class Toast : MonoBehaviour
{
    public float showTime;

    private void OnEnable()
    {
        showTime = 2f;
        if (GameFactory.GetInstance().toastString.Count > 0)
        {
            gameObject.GetComponent<UILabel>().text = GameFactory.GetInstance().toastString[0];
            gameObject.GetComponent<UILabel>().keepCrispWhenShrunk = UILabel.Crispness.OnDesktop;
            // The background sprite is sized to the label's width plus 30, so 200-wide text gives
            // a 230-wide sprite.
            gameObject.transform.Find("Sprite").GetComponent<UISprite>().width = gameObject.GetComponent<UILabel>().width + 30;
        }
    }

    void Update()
    {
        if (showTime <= 0)
        {
            GameFactory.GetInstance().toastString.RemoveAt(0);
            if (GameFactory.GetInstance().toastString.Count > 0)
            {
                showTime = 2f;
                gameObject.GetComponent<UILabel>().text = GameFactory.GetInstance().toastString[0];
                gameObject.GetComponent<UILabel>().keepCrispWhenShrunk = UILabel.Crispness.OnDesktop;
                gameObject.transform.Find("Sprite").GetComponent<UISprite>().width = gameObject.GetComponent<UILabel>().width + 30;
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            showTime -= Time.deltaTime;
        }
    }
}
