/*
 * Decides which result panel the game-over screen shows. OnEnable hides every child panel, stops
 * all balls and marks the player as GameOver. It then turns on at most one of Success, Fail,
 * HBSuccess or HBFail, chosen by the match type, lastHistory and whether this player won. Finally
 * it calls SmartFox.smartJoinReconnectRoom with "lobby". The result panels call
 * gameoverCloseOtherUI from their own OnEnable.
 */
using UnityEngine;

public class GameOverUI : MonoBehaviour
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
        // Hiding all eight children first means only the panel chosen below is left showing,
        // whatever the previous game turned on.
        gameObject.transform.Find("AgainGame").gameObject.SetActive(false);
        gameObject.transform.Find("Success").gameObject.SetActive(false);
        gameObject.transform.Find("Fail").gameObject.SetActive(false);
        gameObject.transform.Find("WaitPlayerSelectAgainGame").gameObject.SetActive(false);
        gameObject.transform.Find("OhterExitAgainGame").gameObject.SetActive(false);
        gameObject.transform.Find("GameModeShowAgainGame").gameObject.SetActive(false);
        gameObject.transform.Find("HBSuccess").gameObject.SetActive(false);
        gameObject.transform.Find("HBFail").gameObject.SetActive(false);

        if(GameFactory.GetInstance().ballDic != null)
        {
         
            // Each ball's line direction and its horizontal and vertical angular values are
            // zeroed, so no ball keeps motion data once the game is over.
            foreach (GameObject ball in GameFactory.GetInstance().ballDic.Values)
            {
                ball.GetComponent<Ball>().ballModel.lineDirection = Vector3.zero;
                ball.GetComponent<Ball>().ballModel.angularHorizontal = 0;
                ball.GetComponent<Ball>().ballModel.angularVertical = 0;
            }
        }
        // Without gamePlayModel, no panel is chosen and the lobby join is skipped.
        if (GameFactory.GetInstance().gamePlayModel != null)
        {
            GameFactory.GetInstance().playerType=PlayerType.GameOver;
            // With lastHistory set, hb_room and activity_room get the HB panels, and every other
            // match type gets Success or Fail.
            if (GameFactory.GetInstance().gamePlayModel.lastHistory )
            {
                if (GameFactory.GetInstance().gamePlayModel.matchType == MatchType.hb_room || GameFactory.GetInstance().gamePlayModel.matchType == MatchType.activity_room)
                {
                    if (GameFactory.GetInstance().gamePlayModel.winnerUsercode == GameFactory.GetInstance().playerModel.uid)
                    {
                        gameObject.transform.Find("HBSuccess").gameObject.SetActive(true);
                    }
                    else
                    {
                        gameObject.transform.Find("HBFail").gameObject.SetActive(true);
                    }
                }
                else if (GameFactory.GetInstance().gamePlayModel.winnerUsercode == GameFactory.GetInstance().playerModel.uid)
                {
                    gameObject.transform.Find("Success").gameObject.SetActive(true);
                }
                else
                {
                    gameObject.transform.Find("Fail").gameObject.SetActive(true);
                }

            }
            else
            {
                // Without lastHistory, only hb_room, activity_room, friend_pk, integral_room and
                // twentyThree show a panel, each Success or Fail. Any other match type leaves all
                // result panels hidden.
                if (GameFactory.GetInstance().gamePlayModel.matchType == MatchType.hb_room ||GameFactory.GetInstance().gamePlayModel.matchType == MatchType.activity_room)
                {
                    if (GameFactory.GetInstance().gamePlayModel.winnerUsercode == GameFactory.GetInstance().playerModel.uid)
                    {
                        gameObject.transform.Find("Success").gameObject.SetActive(true);
                    }
                    else
                    {
                        gameObject.transform.Find("Fail").gameObject.SetActive(true);
                    }
                }else if (GameFactory.GetInstance().gamePlayModel.matchType == MatchType.friend_pk)
                {
                    if (GameFactory.GetInstance().gamePlayModel.winnerUsercode == GameFactory.GetInstance().playerModel.uid)
                    {
                        gameObject.transform.Find("Success").gameObject.SetActive(true);
                    }
                    else
                    {
                        gameObject.transform.Find("Fail").gameObject.SetActive(true);
                    }
                }else if (GameFactory.GetInstance().gamePlayModel.matchType == MatchType.integral_room||GameFactory.GetInstance().gamePlayModel.matchType == MatchType.twentyThree)
                {
                    if (GameFactory.GetInstance().gamePlayModel.winnerUsercode == GameFactory.GetInstance().playerModel.uid)
                    {
                        gameObject.transform.Find("Success").gameObject.SetActive(true);
                    }
                    else
                    {
                        gameObject.transform.Find("Fail").gameObject.SetActive(true);
                    }
                }
            }
            SmartFox.smartJoinReconnectRoom("lobby");
        }
    }
    /// <summary>
    /// Hides the again-game panels on this screen, GameGiveUp under otherUI, the home page and the
    /// Room view under scrollView. It leaves the result panels alone, so a result panel can call it
    /// from its own OnEnable.
    /// </summary>
    public void gameoverCloseOtherUI()
    {
        gameObject.transform.Find("AgainGame").gameObject.SetActive(false);
        gameObject.transform.Find("WaitPlayerSelectAgainGame").gameObject.SetActive(false);
        gameObject.transform.Find("OhterExitAgainGame").gameObject.SetActive(false);
        GameFactory.GetInstance().otherUI.transform.Find("GameGiveUp").gameObject.SetActive(false);
        GameFactory.GetInstance().homePageUI.SetActive(false);
        GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(false);
    }
}
