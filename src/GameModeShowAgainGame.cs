/*
 * Polls gamePlayModel.returnMode each frame. When it is raised, clears it and starts the next game
 * from the game-over screen, with the previous winner stored in changeUserCode.
 */
using UnityEngine;

public class GameModeShowAgainGame : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
    void Enable()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (GameFactory.GetInstance().gamePlayModel.returnMode)
        {
            
                GameFactory.GetInstance().gamePlayModel.returnMode = false;
                GameFactory.GetInstance().gamePlayModel.changeUserCode = GameFactory.GetInstance().gamePlayModel.winnerUsercode;
                GameFactory.GetInstance().gameUI.SetActive(true);
                GameFactory.GetInstance().gameoverUI.SetActive(false);

            
        }
    }
}
