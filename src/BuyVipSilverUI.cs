/*
 * Dialog shown when the day's free silver is used up. Its wording depends on playerModel.loginSp,
 * and its buy button hands off to HomePageOnClick.buyVIPToAPP.
 */
using UnityEngine;

public class BuyVipSilverUI : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnEnable ()
	{
		// loginSp "1" gets the real-name verification wording; any other value offers buying gold
		// instead.
		if (GameFactory.GetInstance ().playerModel.loginSp.Equals ("1")) {
			gameObject.transform.Find ("Label").GetComponent<UILabel> ().text = "您今日免费赠送银币已消耗完，实名认证后可获得更多银币";
			gameObject.transform.Find ("Buy_Button").Find ("Lable").GetComponent<UILabel> ().text = "实名认证";
			gameObject.transform.Find ("Back_Button").Find ("Lable").GetComponent<UILabel> ().text = "以后再说";
		} else {
			gameObject.transform.Find ("Label").GetComponent<UILabel> ().text = "您今日免费赠送银币已消耗完，明日登录可再次获得银币。也可购买金币进行游戏";
			gameObject.transform.Find ("Buy_Button").Find ("Lable").GetComponent<UILabel> ().text = "购买金币";
			gameObject.transform.Find ("Back_Button").Find ("Lable").GetComponent<UILabel> ().text = "以后再说";
		}
	}
	
	/// <summary>
	/// /行为响应总接口
	/// </summary>
	/// <param name="obj">物体</param>
	public void OnActive (GameObject obj)
	{
		switch (obj.name) {
		//以后再说
		case "Back_Button":
			GameFactory.GetInstance ().homePageUI.SetActive (true);
			gameObject.SetActive (false);
			break;
		//立即购买
		case "Buy_Button":
			// The dialog stays open after this hand-off; only Back_Button closes it.
			GameFactory.GetInstance ().homePageUI.transform.Find ("HomePageOnClick").GetComponent<HomePageOnClick> ().buyVIPToAPP ();
		
			break;
		}
	}
}
