/*
 * Reconnection overlay. Each enable after the first restarts the SmartFox connection when the
 * network is up but the player is not logged in. Update then waits for
 * gamePlayModel.callbackLoginBool, shows a success or failure toast, rejoins the room during a
 * game, and hides the overlay.
 */
using UnityEngine;
using System.Collections;

public class DisConnectLogoUI : MonoBehaviour
{
	/// <summary>
	/// Stays false until Start. OnEnable runs before Start on the first activation, so that first
	/// activation skips reconnecting and the icon animation.
	/// </summary>
	bool init = false;
	/// <summary>
	/// Seconds left before giving up; reset on every enable and on every login callback.
	/// </summary>
	float time = 10f;

	void OnEnable ()
	{
		time = 10f;
		if (init) {
			if (GameStatus.NetWorkStatus () && !GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				SmartFox.smartInit ();
				SmartFox.smartConnect ();
			}
	
			Hashtable hashT = new Hashtable ();
			hashT.Add ("scale", new Vector3 (0.7f, 0.7f, 0.7f));
			hashT.Add ("time", 1);
			hashT.Add ("loopType", iTween.LoopType.pingPong);
			iTween.ScaleTo (gameObject.transform.Find ("Icon").gameObject, hashT);
	
			if (!GameStatus.NetWorkStatus ()) {
				gameObject.transform.Find ("Desc_Label").GetComponent<UILabel> ().text = StringConfig.needConnectNet;
			} else if (!GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				gameObject.transform.Find ("Desc_Label").GetComponent<UILabel> ().text = StringConfig.reconnectionServer;
			}
		}
		//有重连机制的方法，需要显示“连接服务器的gif”时，可复写下方代码
		if (GameFactory.GetInstance ().waitSmartCallBack.activeSelf) {
			GameFactory.GetInstance ().waitSmartCallBack.SetActive (false);
		}
	}

	// Use this for initialization
	void Start ()
	{
		if (!init) {
			init = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameFactory.GetInstance ().gamePlayModel.callbackLoginBool) {
			GameFactory.GetInstance ().gamePlayModel.callbackLoginBool = false;
			time = 10f;
			//成功重新连接,我是在卡牌界面出现弹出框的所以这里需要提示
			if (GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showToast (StringConfig.loginSucess);
				// Rejoins only while the game screen is up and a room name is stored.
				if (GameFactory.GetInstance ().gameUI.activeSelf && !GameFactory.GetInstance ().playerModel.roomName.Equals (string.Empty)) {
					SmartFox.smartJoinReconnectRoom (GameFactory.GetInstance ().playerModel.roomName);
					GameFactory.GetInstance ().gamePlayModel.joinReconnectRoomBool = true;
				}
			} else {
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showToast (StringConfig.loginFail);
			}
	
			gameObject.SetActive (false);
		}
		//连接10秒钟不成功，显示连接失败
		if (time > 0) {
			time -= Time.deltaTime;
		} else {
			// On timeout the flag is raised here, so the next frame takes the callback branch and,
			// with the player still not logged in, shows loginFail.
			GameFactory.GetInstance ().gamePlayModel.callbackLoginBool = true;
		}
		gameObject.transform.Find ("Sprite").Rotate (new Vector3 (0, 0, 1), 100f * Time.deltaTime);
	}
}
