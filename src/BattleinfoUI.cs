/*
 * Shows the player's battle statistics. On enable it asks the server for "user_fight_data" for
 * playerModelInfo.uid, or reports that it cannot connect. Each frame, Update checks
 * gamePlayModel.battleinfoBool, which this class only ever clears, and when it is set copies
 * playerModelInfo into the panel's labels, progress bars and the group title on playerInfo. The
 * request and the display are linked only through that shared flag and model, so the panel
 * refreshes once each time the flag is raised.
 */
using UnityEngine;

public class BattleinfoUI : MonoBehaviour
{
	/// <summary>
	/// Separate panel whose Title child holds the group name and post labels; it is not searched
	/// for under this object, so it has to be assigned.
	/// </summary>
	public GameObject playerInfo;

	//界面激活时
	void OnEnable()
	{
		//只在有网的时候，读取页面信息
		if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
			GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showWaitSmartCallBack ();
			SmartFox.smartServer ("user_fight_data", string.Empty, "userName", GameFactory.GetInstance ().playerModelInfo.uid);
		} else {
			//有异常时的提示
			GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cannotConnect ();
		}
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameFactory.GetInstance ().gamePlayModel.battleinfoBool) {
			// Cleared first so the labels are rewritten once per raised flag, not on every frame.
			GameFactory.GetInstance ().gamePlayModel.battleinfoBool = false;
			//综合实力
			gameObject.transform.Find ("AllPro").Find ("Num_Label").GetComponent<UILabel> ().text = GameFactory.GetInstance ().playerModelInfo.comprehensive.ToString ();
			//胜利几率
			gameObject.transform.Find ("WinPro").Find ("Num_Label").GetComponent<UILabel> ().text = (int)(GameFactory.GetInstance ().playerModelInfo.win_rate * 100) + "%";
			// win_rate is read as a fraction: 0.625 gives the label "62%" (the int cast truncates
			// 62.5) and a bar value of 0.625.
			gameObject.transform.Find ("WinPro").GetComponent<UIProgressBar> ().value = (float)GameFactory.GetInstance ().playerModelInfo.win_rate;
			//逃跑几率
			gameObject.transform.Find ("EscapePro").Find ("Num_Label").GetComponent<UILabel> ().text = (int)(GameFactory.GetInstance ().playerModelInfo.run_away_rate * 100) + "%";
			gameObject.transform.Find ("EscapePro").GetComponent<UIProgressBar> ().value = (float)GameFactory.GetInstance ().playerModelInfo.run_away_rate;
			//对局数
			gameObject.transform.Find ("ScenePro").Find ("Num_Label").GetComponent<UILabel> ().text = GameFactory.GetInstance ().playerModelInfo.total_number.ToString ();
			//角色
			if (GameFactory.GetInstance ().playerModelInfo.circleName.Equals (string.Empty)) {
				// With no group, both labels are hidden rather than left showing a stale name.
				playerInfo.transform.Find ("Title").Find ("Group_Name_Label").gameObject.SetActive (false);
				playerInfo.transform.Find ("Title").Find ("Group_Post_Label").gameObject.SetActive (false);
			} else {
				playerInfo.transform.Find ("Title").Find ("Group_Name_Label").gameObject.SetActive (true);
				playerInfo.transform.Find ("Title").Find ("Group_Name_Label").GetComponent<UILabel> ().text = GameFactory.GetInstance ().playerModelInfo.circleName;
				playerInfo.transform.Find ("Title").Find ("Group_Post_Label").gameObject.SetActive (true);
				// if_captain 0 shows the member title and 1 the captain title; any other value
				// leaves the post label's previous text.
				if (GameFactory.GetInstance ().playerModelInfo.if_captain == 0) {
					playerInfo.transform.Find ("Title").Find ("Group_Post_Label").GetComponent<UILabel> ().text = StringConfig.member;
				} 
				if (GameFactory.GetInstance ().playerModelInfo.if_captain == 1) {
					playerInfo.transform.Find ("Title").Find ("Group_Post_Label").GetComponent<UILabel> ().text = StringConfig.captain;
				}
			}

			//炸金
			gameObject.transform.Find ("ZhaQing").Find ("Num_Label").GetComponent<UILabel> ().text = "X " + GameFactory.GetInstance ().playerModelInfo.zhaqing;
			//截金
			gameObject.transform.Find ("JieQing").Find ("Num_Label").GetComponent<UILabel> ().text = "X " + GameFactory.GetInstance ().playerModelInfo.jieqing;
			//三联盛
			gameObject.transform.Find ("SanLianSheng").Find ("Num_Label").GetComponent<UILabel> ().text = "X " + GameFactory.GetInstance ().playerModelInfo.three_win_streak;
		}
	}

}
