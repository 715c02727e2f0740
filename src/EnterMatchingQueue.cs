/*
 * Dialog asking whether to enter the matching queue. The answer is sent as the user variable
 * "addUserVariable": "1" to agree and "0" to refuse.
 */
using UnityEngine;

public class EnterMatchingQueue : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	/// <summary>
	/// /行为响应总接口
	/// </summary>
	/// <param name="obj">物体</param>
	void OnActive (GameObject obj)
	{
		switch (obj.name) {
		//同意按钮
		case "Agree_Button":
			if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				SmartFox.addUserVariable ("addUserVariable", "1");
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showToast ("当有球友向你挑战时，游戏会立即开始哟~");
				// The dialog closes only once the answer has been sent; without a connection it
				// stays open.
				gameObject.SetActive (false);
			} else {
				//有异常时的提示
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cannotConnect ();
			}
			break;
		//拒绝按钮
		case "Refuse_Button":
			if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				SmartFox.addUserVariable ("addUserVariable", "0");
				gameObject.SetActive (false);
			} else {
				//有异常时的提示
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cannotConnect ();
			}
			break;
		}
	}
}
