/*
 * Drives the home page. Each showing resets it to the room view. Every frame it checks the
 * connection and shows queued world notices one at a time on the shared WorldNotice panel.
 */
using UnityEngine;

public class HomePageUI : MonoBehaviour {

	/// <summary>
	/// Seconds until the connection warning may fire again; OnEnable sets it to zero so a
	/// disconnect is reported at once.
	/// </summary>
	private float time;

	void Start () {
		if (GameFactory.GetInstance ().testLog) {
			transform.Find("Room").Find("Title_Bg").Find("Verson_Label").GetComponent<UILabel>().text += "内部测试版本";
		}
	}
	
	void Update () {
		if(!GameFactory.GetInstance().gamePlayModel.loginNetWork || !GameStatus.NetWorkStatus()){
			// While offline, cannotConnect fires at most once every 10 seconds instead of every
			// frame.
			if(time <= 0 ){
				time = 10;
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame>().cannotConnect();
			}   
		}
		if(time > 0){
			time -= Time.deltaTime;
		}
		// A notice is taken only while the panel is hidden, so with three queued, each waits for
		// the previous panel to close; RemoveAt(0) keeps them in order.
		if(GameFactory.GetInstance ().worldNoticeList.Count > 0&&!GameFactory.GetInstance().otherUI.transform.Find("WorldNotice").gameObject.activeSelf){
			GameFactory.GetInstance().otherUI.transform.Find("WorldNotice").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance ().worldNoticeList [0];
			GameFactory.GetInstance().otherUI.transform.Find("WorldNotice").gameObject.SetActive(true);
			GameFactory.GetInstance ().worldNoticeList.RemoveAt (0);
		}
	}
	
	void OnEnable(){
		time = 0;
		gameObject.transform.Find("Room").gameObject.SetActive(true);
		gameObject.transform.Find("CreateRoom").gameObject.SetActive(false);
		// The mode display is over once its match has started, whoever entered the game UI.
		gameObject.transform.Find("GameModeShow").gameObject.SetActive(false);
	}
}
