using UnityEngine;

/// <summary>
/// VIP prompt; back restores the home page, buy leaves the panel open.
/// </summary>
public class BuyVipUI : MonoBehaviour
{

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
		//以后再说
		case "Back_Button":
			GameFactory.GetInstance ().homePageUI.SetActive (true);
			gameObject.SetActive (false);
			break;
		//立即购买
		case "Buy_Button":
			GameFactory.GetInstance ().homePageUI.transform.Find ("HomePageOnClick").GetComponent<HomePageOnClick> ().buyVIPToAPP ();
		
			break;
		}
	}
}
