/*
 * Entry panel for friend matches: it opens the create-room or search-room panel and hides itself,
 * or goes back to the Message panel.
 */
using UnityEngine;

public class FriendPKUI : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
	public void OnActive(GameObject obj){
		switch (obj.name) {
		case "CreateRoom_Button":
			// Both room buttons need a working network and a logged-in session. Otherwise the
			// panel stays open and InitGame.cannotConnect is called. Back_Button returns to
			// Message without any check.
			if(GameStatus.NetWorkStatus()&&GameFactory.GetInstance().gamePlayModel.loginNetWork){
				GameFactory.GetInstance().homePageUI.transform.Find("CreateRoom").gameObject.SetActive(true);
				this.gameObject.SetActive(false);
			}else{
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame>().cannotConnect();
			}
			break;
		case "JoinRoom_Button":
			if(GameStatus.NetWorkStatus()&&GameFactory.GetInstance().gamePlayModel.loginNetWork){
				GameFactory.GetInstance().homePageUI.transform.Find("SearchRoom").gameObject.SetActive(true);
				this.gameObject.SetActive(false);
			}else{
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame>().cannotConnect();
			}
			break;
		case "Back_Button":
			GameFactory.GetInstance().homePageUI.transform.Find("Message").gameObject.SetActive(true);
			this.gameObject.SetActive(false);
			break;
		}
	}
}
