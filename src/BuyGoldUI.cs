using UnityEngine;

/// <summary>
/// Low-gold prompt; the texts are set on every enable because this panel's labels may be left
/// changed.
/// </summary>
public class BuyGoldUI : MonoBehaviour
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
		gameObject.transform.Find ("Label").GetComponent<UILabel> ().text = "您的金币不足,是否立即购买?";
		gameObject.transform.Find ("Buy_Button").Find ("Label").GetComponent<UILabel> ().text = "立即购买";
		gameObject.transform.Find ("Back_Button").Find ("Label").GetComponent<UILabel> ().text = "以后再说";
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
			gameObject.SetActive (false);
			break;
		//立即购买
		case "Buy_Button":
			// Buying goes through the home page click handler, then this prompt closes.
			GameFactory.GetInstance ().homePageUI.transform.Find ("HomePageOnClick").GetComponent<HomePageOnClick> ().buyGoldToAPP ();
			gameObject.SetActive (false);
			break;
		}
	}
}
