/*
 * Player profile panel with three tabs, Battleinfo, History and Follow, of which one is shown at a
 * time. showType records the visible tab, so a toggle first hides that tab through hide and then
 * shows its own child. History and Follow also switch their separate view objects. The back button
 * returns to the page recorded in gamePlayModel.playerInfo_before and resets the toggles to
 * Battleinfo before closing.
 */
using UnityEngine;

public class PlayerInfoUI : MonoBehaviour
{
	/// <summary>
	/// The tab now shown; hide uses it to know what to turn off.
	/// </summary>
	private ShowType showType = ShowType.Battleinfo;
	//游戏记录隔离组件
	public GameObject history_view;
	//关注隔离组件
	public GameObject follow_view;
	//title
	Transform title;

	//当本面板激活时候
	void OnEnable ()
	{
		title = gameObject.transform.Find ("Title");
		GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().loadHead (GameFactory.GetInstance ().playerModelInfo, title.Find ("PlayerData").Find ("Head"));
		title.Find ("PlayerData").Find ("UserName").GetComponent<UILabel> ().text = GameFactory.GetInstance ().playerModelInfo.playerName;
		// Each enable starts on the battle info tab. Other tabs are hidden only by hide, which the
		// back button calls before closing.
		showType = ShowType.Battleinfo;
		gameObject.transform.Find ("Battleinfo").gameObject.SetActive (true);
		
	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// /行为响应总接口
	/// </summary>
	/// <param name="obj">物体</param>
	public void OnActive (GameObject obj)
	{
		switch (obj.name) {
		case "Battleinfo_Toggle":
			// Selecting the tab already shown does nothing, so its view is not toggled twice.
			if (showType != ShowType.Battleinfo) {
				hide (showType);
				showType = ShowType.Battleinfo;
				gameObject.transform.Find ("Battleinfo").gameObject.SetActive (true);
			}
			break;
		case "History_Toggle":
			if (showType != ShowType.History) {
				hide (showType);
				showType = ShowType.History;
				gameObject.transform.Find ("History").gameObject.SetActive (true);
				history_view.SetActive(true);				
			}
			break;
		case "Follow_Toggle":
			if (showType != ShowType.Follow) {
				hide (showType);
				showType = ShowType.Follow;
				gameObject.transform.Find ("Follow").gameObject.SetActive (true);
				follow_view.SetActive(true);
			}
			break;
		case "InfoBack_Button":
			//判断从哪里返回来的，做展示不同页面
			string gameUIName = string.Empty;
			// Which in-game panel to return to depends on whether AR mode is on.
			if (GameFactory.GetInstance ().isARMode) {
				gameUIName = "ARGameUI";
			} else {
				gameUIName = "GameUI";
			}
			// Any page mode other than these three leaves the panel open.
			switch (GameFactory.GetInstance ().gamePlayModel.playerInfo_before) {
			case PageMode.HomePage:
				hide (showType);
				GameFactory.GetInstance ().homePageUI.SetActive (true);
				// The toggles are reset so that on the next opening their state matches the
				// Battleinfo tab that OnEnable shows.
				gameObject.transform.Find ("Battleinfo_Toggle").GetComponent<UIToggle> ().Set (true);
				gameObject.transform.Find ("History_Toggle").GetComponent<UIToggle> ().Set (false);
				gameObject.transform.Find ("Follow_Toggle").GetComponent<UIToggle> ().Set (false);
				gameObject.SetActive (false);
				break;
			// Free play and matched play return the same way, to the play panel inside gameUI.
			case PageMode.GamePlay_Free:
				hide (showType);
				GameFactory.GetInstance().gameUI.transform.Find (gameUIName).gameObject.SetActive (true);
				gameObject.transform.Find ("Battleinfo_Toggle").GetComponent<UIToggle> ().Set (true);
				gameObject.transform.Find ("History_Toggle").GetComponent<UIToggle> ().Set (false);
				gameObject.transform.Find ("Follow_Toggle").GetComponent<UIToggle> ().Set (false);
				gameObject.SetActive (false);
				break;
			case PageMode.GamePlay_Match:
				hide (showType);
				GameFactory.GetInstance().gameUI.transform.Find (gameUIName).gameObject.SetActive (true);
				gameObject.transform.Find ("Battleinfo_Toggle").GetComponent<UIToggle> ().Set (true);
				gameObject.transform.Find ("History_Toggle").GetComponent<UIToggle> ().Set (false);
				gameObject.transform.Find ("Follow_Toggle").GetComponent<UIToggle> ().Set (false);
				gameObject.SetActive (false);
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Turns off the child for the given tab and, for History and Follow, its separate view object
	/// as well.
	/// </summary>
	private void hide (ShowType type)
	{
		switch (type) {
		case ShowType.Battleinfo:
			gameObject.transform.Find ("Battleinfo").gameObject.SetActive (false);
			break;
		case ShowType.History:
			//关闭历史面板的隔离组件
			gameObject.transform.Find ("History").gameObject.SetActive (false);
			history_view.SetActive(false);
			break;
		case ShowType.Follow:
			//关闭关注面板的隔离组件
			gameObject.transform.Find ("Follow").gameObject.SetActive (false);
			follow_view.SetActive(false);
			break;
		}
	}

	//展示类型
	private enum ShowType
	{
		Battleinfo,
		History,
		Follow
	}
}
