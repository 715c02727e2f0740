using UnityEngine;

/// <summary>
/// Prompt leading to phone binding through the home page handler.
/// </summary>
public class NeedLogSPUI : MonoBehaviour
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
		//立即购买
		case "Buy_Button":
			GameFactory.GetInstance ().homePageUI.transform.Find ("HomePageOnClick").GetComponent<HomePageOnClick> ().buySetPhone ();
			break;
			//以后再说
		case "Back_Button":
			gameObject.SetActive (false);
			break;
		}
	}
}
