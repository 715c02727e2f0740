/*
 * Each frame, checks whether the opponent's answer to a rematch has arrived. A reply of 0 shows
 * the opponent-left panel. Any other reply sets changeUserCode to the winner's code and returns to
 * the game screen.
 */
using UnityEngine;

public class WaitPlayerSelectAgainGame : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(GameFactory.GetInstance().gamePlayModel.againResultBool){
			// The flag is cleared first so each answer is acted on only once.
			GameFactory.GetInstance().gamePlayModel.againResultBool = false;
			if(GameFactory.GetInstance().gamePlayModel.againGame == 0){
				GameFactory.GetInstance().gameoverUI.transform.Find("OhterExitAgainGame").gameObject.SetActive(true);
				this.gameObject.SetActive(false);
			} else {
				GameFactory.GetInstance().gamePlayModel.changeUserCode = GameFactory.GetInstance().gamePlayModel.winnerUsercode;
				GameFactory.GetInstance().gameUI.SetActive(true);
				GameFactory.GetInstance().gameoverUI.SetActive(false);
			}
		}
	}
}
