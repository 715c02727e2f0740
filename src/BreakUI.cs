using UnityEngine;

/// <summary>
/// Shown after a dropped game: lets the player rejoin the stored room or forfeit it.
/// </summary>
public class BreakUI : MonoBehaviour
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
		//继续游戏
		case "GoOnGame_Button":
			if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				//设置加入房间的类型重连
				SmartFox.smartJoinReconnectRoom (GameFactory.GetInstance ().playerModel.roomName);
				GameFactory.GetInstance ().gamePlayModel.joinReconnectRoomBool = true;
			} else {
				//有异常时的提示
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cannotConnect ();
			}
			break;
		//认输并退出
		case "GiveUp_Button":
			if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				// The forfeit names this player's uid as the loser of the room he plays in.
				SmartFox.smartServer ("give_up", GameFactory.GetInstance ().roomModel.roomNumber, "loser_user_id",
				                      GameFactory.GetInstance ().playerModel.uid.ToString ());
			} else {
				//有异常时的提示
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cannotConnect ();
			}
			break;
		}
	}
}
