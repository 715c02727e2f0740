/*
 * In-game give-up dialog. Online, the give-up button sends "give_up" for this room with the
 * player's uid as the loser; offline it acts as a back-to-home-page button. Both of these paths,
 * and the continue button, first re-enable the play panel inside gameUI, which is ARGameUI or
 * GameUI depending on isARMode.
 */
using UnityEngine;

public class GameGiveUpUI : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// 当激活时候
	/// </summary>
	void OnEnable ()
	{
		//有网的时候
		if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
			// The same button serves both paths, so its text is set on each enable to match the
			// connection state.
			gameObject.transform.Find ("GiveUp_Button").Find ("Label").GetComponent<UILabel> ().text = StringConfig.giveUp;
		} else {
			//没有网
			gameObject.transform.Find ("GiveUp_Button").Find ("Label").GetComponent<UILabel> ().text = StringConfig.backHomePage;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// 总执行方法
	/// </summary>
	/// <param name="obj">Object.</param>
	public void OnActive (GameObject obj)
	{
		switch (obj.name) {
		//认输按钮
		case "GiveUp_Button":
			//有网的时候
			if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showWaitSmartCallBack ();
				//认输页面的面板也一并隐藏
				if(GameFactory.GetInstance().isARMode) {
					// The play panel is reactivated before gameUI is hidden, so it is already on
					// when gameUI is next shown.
					GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").gameObject.SetActive(true);
				} else {
					GameFactory.GetInstance().gameUI.transform.Find("GameUI").gameObject.SetActive(true);
				}
				GameFactory.GetInstance ().gameUI.SetActive (false);
				SmartFox.smartServer ("give_up", GameFactory.GetInstance ().roomModel.roomNumber, "loser_user_id",
				                      GameFactory.GetInstance ().playerModel.uid.ToString ());
			} else {
				//关闭游戏界面
				if(GameFactory.GetInstance().isARMode) {
					GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").gameObject.SetActive(true);
				} else {
					GameFactory.GetInstance().gameUI.transform.Find("GameUI").gameObject.SetActive(true);
				}
				GameFactory.GetInstance ().gameUI.SetActive (false);
				//打开主页面
				GameFactory.GetInstance ().homePageUI.SetActive (true);
				// Offline the game is simply left: gameUI is hidden, the home page is shown and
				// the connection notice is raised.
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cannotConnect ();
				gameObject.SetActive (false);
				}
			break;
			//继续游戏
		case "GoOnGame_Button":
			//认输页面的面板也一并隐藏
			if(GameFactory.GetInstance().isARMode) {
				GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").gameObject.SetActive(true);
			} else {
				GameFactory.GetInstance().gameUI.transform.Find("GameUI").gameObject.SetActive(true);
			}
			//关闭菜单
			GameFactory.GetInstance ().gameUI.transform.Find ("Menu").gameObject.SetActive (false);
			// CloseMenu runs on OnClick, which stays active when this dialog closes below.
			OnClick.instance.StartCoroutine(OnClick.instance.CloseMenu());
			//显示菜单
			OnClick.instance.menu_Button.SetActive (true);
			// Continuing only closes this dialog and the menu; the game state is not touched here.
			gameObject.SetActive (false);
			break;
		}
	}
}
