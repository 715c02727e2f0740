/*
 * Drives a settings panel with two toggles and a resume button. OnEnable repaints the sound and
 * line buttons from the values stored in GameStatus. UIActive flips a value on click, repainting
 * the button and storing the new value. A stored 0 means off, and any other stored value is shown
 * as on.
 */
using UnityEngine;

public class Setting : MonoBehaviour
{
    public GameObject blackBottom;
    public GameObject soundBtn;
    public GameObject lineBtn;

    void OnEnable()
    {
        if (GameStatus.getSound() == 0)
        {
            soundOff();
        }
        else
        {
            soundOn();
        }
        if (GameStatus.getLine() == 0)
        {
            lineHide();
        }
        else
        {
            lineShow();
        }
    }

    /// <summary>
    /// Dispatches on the clicked object's name. Each toggle repaints first and then stores the
    /// opposite of the current value.
    /// </summary>
    private void UIActive(GameObject obj)
    {
        switch (obj.name)
        {
            case "Sound":
                if (GameStatus.getSound() == 0)
                {
                    soundOn();
                    GameStatus.setSound(1);
                }
                else
                {
                    soundOff();
                    GameStatus.setSound(0);
                }
                break;
            case "Line":
                if (GameStatus.getLine() == 0)
                {
                    lineShow();
                    GameStatus.setLine(1);
                }
                else
                {
                    lineHide();
                    GameStatus.setLine(0);
                }
                break;
            case "GoOnButton":
                // Resume hides this panel and the dark backdrop behind it.
                gameObject.SetActive(false);
                blackBottom.SetActive(false);
                break;
            case "SurrenderButton":
                break;
        }
    }
    /// <summary>
    /// On and off differ only in the label colour and the button's normal sprite, and the line
    /// button uses the same pair.
    /// </summary>
    private void soundOn()
    {
        soundBtn.transform.Find("Label").GetComponent<UILabel>().color = new Color32(244, 159, 24, 255);
        soundBtn.transform.GetComponent<UIButton>().normalSprite = "righton";
    }
    private void soundOff()
    {
        soundBtn.transform.Find("Label").GetComponent<UILabel>().color = new Color32(181, 181, 181, 255);
        soundBtn.transform.GetComponent<UIButton>().normalSprite = "right";
    }
    private void lineShow()
    {
        lineBtn.transform.Find("Label").GetComponent<UILabel>().color = new Color32(244, 159, 24, 255);
        lineBtn.transform.GetComponent<UIButton>().normalSprite = "righton";
    }
    private void lineHide()
    {
        lineBtn.transform.Find("Label").GetComponent<UILabel>().color = new Color32(181, 181, 181, 255);
        lineBtn.transform.GetComponent<UIButton>().normalSprite = "right";
    }
}
