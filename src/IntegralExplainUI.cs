/*
 * Closes the Integral_Explain panel. The close button restores the "Room" views under the home
 * page UI and the scroll view, then hides Integral_Explain.
 */
using UnityEngine;

public class IntegralExplainUI : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void OnActive(GameObject obj){
		switch (obj.name) {
		case "Close_Button":
			GameFactory.GetInstance().homePageUI.transform.Find("Room").gameObject.SetActive(true);
			GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(true);
			GameFactory.GetInstance().homePageUI.transform.Find("Integral_Explain").gameObject.SetActive(false);
			break;
		}
	}
}
