/*
 * Closes the free-room explanation. The close button re-shows the "Room" children of the home page
 * UI and the scroll view, then hides FreeRoom_Explain.
 */
using UnityEngine;

public class FreeRoomExplainUI : MonoBehaviour {

	void Start () {
	
	}

	public void OnActive(GameObject obj){
		switch (obj.name) {
		case "Close_Button":
			GameFactory.GetInstance().homePageUI.transform.Find("Room").gameObject.SetActive(true);
			GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(true);
			GameFactory.GetInstance().homePageUI.transform.Find("FreeRoom_Explain").gameObject.SetActive(false);
			break;
		}
	}
}
