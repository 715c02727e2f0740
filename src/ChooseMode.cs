/*
 * Lets the player pick one of three match modes while a shared countdown on the game-play model
 * ticks down on screen. Picking a mode publishes its value as a SmartFox user variable, stores it
 * on the player model and swaps this panel for WaitPlayerSelect. If the model's returnMode flag is
 * raised before any pick, the panel hands over to GameModeShow instead.
 */
using UnityEngine;

public class ChooseMode : MonoBehaviour {

	private bool init = false;

	private GameObject mode1;
	private GameObject mode2;
	private GameObject mode3;

	private GameObject mode1_label;
	private GameObject mode2_label;
	private GameObject mode3_label;

	private GameObject mode2_Stop;
	private GameObject mode3_Stop;

	private GameObject countDown;

	/// <summary>
	/// Set once a mode button is pressed, so a later returnMode flag cannot also switch to
	/// GameModeShow; OnEnable clears it on each new showing.
	/// </summary>
	private bool click = false;

	void OnEnable(){
		click = false;
	}
	void Start () {
		countDown = transform.Find("CountDown").gameObject;
	}
	
	void Update () {
		// The int cast truncates, so 3.7 seconds left shows as "3s".
		countDown.GetComponent<UILabel>().text = (int)GameFactory.GetInstance().gamePlayModel.modeCountDown + "s";
		// The countdown only drops while positive, so it stops at or just below zero; for example
		// 0.01 minus a 0.02 frame gives -0.01, which still shows as "0s".
		if (GameFactory.GetInstance ().gamePlayModel.modeCountDown > 0) {
			GameFactory.GetInstance ().gamePlayModel.modeCountDown -= Time.deltaTime;
		}
		if (GameFactory.GetInstance ().gamePlayModel.returnMode&&!click) {
			GameFactory.GetInstance().gamePlayModel.returnMode = false;
			GameFactory.GetInstance().homePageUI.transform.Find("GameModeShow").gameObject.SetActive(true);
			this.gameObject.SetActive(false);
		}
	}

	public void UIActive(GameObject obj){
		switch (obj.name) {
		// The three buttons map to mode values 1, 3 and 5, and the same value goes to the server
		// variable and to playerModel.gameMode.
		case "Mode1":
			click = true;
			SmartFox.addUserVariable("mode_value","1");
			GameFactory.GetInstance().playerModel.gameMode = "1";
			GameFactory.GetInstance().homePageUI.transform.Find("WaitPlayerSelect").gameObject.SetActive(true);
			this.gameObject.SetActive(false);
			break;
		case "Mode2":
			click = true;
			SmartFox.addUserVariable("mode_value","3");
			GameFactory.GetInstance().playerModel.gameMode = "3";
			GameFactory.GetInstance().homePageUI.transform.Find("WaitPlayerSelect").gameObject.SetActive(true);
			this.gameObject.SetActive(false);
			break;
		case "Mode3":
			click = true;
			SmartFox.addUserVariable("mode_value","5");
			GameFactory.GetInstance().playerModel.gameMode = "5";
			GameFactory.GetInstance().homePageUI.transform.Find("WaitPlayerSelect").gameObject.SetActive(true);
			this.gameObject.SetActive(false);
			break;
		}
	}
}
