/*
 * Runs the play-again prompt on the game-over screen. OnEnable shows the win or lose text and
 * restarts a five-second countdown. Update ticks the countdown label and waits for
 * gamePlayModel.againResultBool. againGame() sends this player's request and hands over to the
 * waiting panel.
 */
using UnityEngine;
using System;

public class AgainGame : MonoBehaviour
{
    private UILabel againGameResult_Label;
    private float countDown = 5;
    void OnEnable()
    {
        // Reset here so each showing starts from 5 seconds, not from where the last showing
        // stopped.
        countDown=5;
        againGameResult_Label = gameObject.transform.Find("AgainGameResult_Label").GetComponent<UILabel>();
        // If either model is missing, the label keeps whatever text it already had.
        if (GameFactory.GetInstance().playerModel != null && GameFactory.GetInstance().gamePlayModel != null)
        {
            if (GameFactory.GetInstance().playerModel.uid.Equals(GameFactory.GetInstance().gamePlayModel.winnerUsercode))
            {
                againGameResult_Label.text = StringConfig.gameover_Win;
            }
            else
            {
                againGameResult_Label.text = StringConfig.gameover_Lose;
            }
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
        if (countDown > 0)
        {
            countDown -= Time.deltaTime;
            // The cast truncates toward zero, so 4.7 seconds left shows "4s". The last tick, which
            // goes just below zero, shows "0s".
            gameObject.transform.Find("CountDown_Label").GetComponent<UILabel>().text = (int)countDown + "s";
        }
        if (GameFactory.GetInstance().gamePlayModel.againResultBool)
        {
            // The flag is cleared first so each answer is handled once.
            GameFactory.GetInstance().gamePlayModel.againResultBool = false;
            // An againGame value of 0 shows the other-player-left panel. Any other value starts
            // the next game with the winner copied into changeUserCode.
            if (GameFactory.GetInstance().gamePlayModel.againGame == 0)
            {
                GameFactory.GetInstance().gameoverUI.transform.Find("OhterExitAgainGame").gameObject.SetActive(true);
                this.gameObject.SetActive(false);
            }
            else
            {
                GameFactory.GetInstance().gamePlayModel.changeUserCode = GameFactory.GetInstance().gamePlayModel.winnerUsercode;
                GameFactory.GetInstance().gameUI.SetActive(true);
                GameFactory.GetInstance().gameoverUI.SetActive(false);
            }
        }
    }

    public void againGame()
    {
        // Publishes again_status "1" for this player, then hides this prompt behind the waiting
        // panel.
        SmartFox.addUserVariable("again_status", "1");
        GameFactory.GetInstance().gameoverUI.transform.Find("WaitPlayerSelectAgainGame").gameObject.SetActive(true);
        this.gameObject.SetActive(false);
        
    }
}
