/*
 * Runs the spectator view of a match. On each showing after the first, it restarts the game
 * through InitGame and clears its load flags. Each frame it first requests room and player
 * attributes once connected. After downLoad is set, it fills each player's panel once that
 * player's model reports it has loaded. Every second it rotates the current shooter's XuanQiu
 * marker by the elapsed round time. The back button asks the server to remove the spectator from
 * the room.
 */
using UnityEngine;

public class SpectatorGameUI : MonoBehaviour {

	/// <summary>
	/// Public flag; while it is false, Update does not try to fill either player panel.
	/// </summary>
	public bool downLoad = false;

    /// <summary>
    /// Set when the attribute requests go out, so they are sent once per showing; while offline it
    /// stays false and the requests are retried next frame.
    /// </summary>
    private bool roomAttribute;

    private bool initMyDataBool;
	private bool initOtherDataBool;

	private GameObject match;

	/// <summary>
	/// The first OnEnable only sets this flag, so the restart and flag reset run from the second
	/// showing on.
	/// </summary>
	private bool firstStart = false;

	private float strikeTime = 1;

	void Start () {
		
	}
	
	void OnEnable()
    {
		// match is looked up again on every showing because initMyData and initOtherData read it.
		match = gameObject.transform.Find ("GameUI").Find ("Match_Title").gameObject;
		if(firstStart){
			GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().reStart ();
			downLoad = false;
			roomAttribute = false;
			initMyDataBool = false;
			initOtherDataBool = false;
		}else{
			firstStart = true;
		}
	}

	void Update () {
		if(!roomAttribute){
			if(GameStatus.NetWorkStatus()&&GameFactory.GetInstance ().gamePlayModel.loginNetWork){
				roomAttribute = true;
				SmartFox.smartPlayerUserAttribute(GameFactory.GetInstance().mySpectatorsModel.roomNum);
				SmartFox.smartRoomAttribute(GameFactory.GetInstance().mySpectatorsModel.roomNum,"spectator_reconnectInfo");			
			}else{
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame>().cannotConnect();
			}
		}
		if (downLoad) {
			initMyData ();
			initOtherData();
		}

		// The marker refreshes about once per second rather than every frame.
		if (strikeTime <= 0) {
			strikeTime = 1;
			//RotationAmountCount 当前旋转的角度数这个值没同步过来 暂时用时间做宣球选取
			if (GameFactory.GetInstance ().gamePlayModel.changeUserCode.Equals (GameFactory.GetInstance ().spectatorPlayerModel.uid)) {
				// The angle is the fraction of the round used times 360; for example, 15 seconds
				// of a 30-second round gives 180 degrees. Only the player whose uid equals
				// changeUserCode has a marker rotated.
				float angle = GameFactory.GetInstance ().spectatorPlayerModel.roundTime * 360 / GameFactory.GetInstance ().gamePlayModel.roundTime;
				gameObject.transform.Find ("GameUI").Find ("Match_Title").Find ("MyData").Find ("XuanQiu").localEulerAngles = new Vector3 (0, 0, angle);
			}else{
				float angle = GameFactory.GetInstance ().spectatorPlayerModelAnother.roundTime * 360 / GameFactory.GetInstance ().gamePlayModel.roundTime;
				gameObject.transform.Find ("GameUI").Find ("Match_Title").Find ("OtherData").Find ("XuanQiu").localEulerAngles = new Vector3 (0, 0, angle);
			}
		} else {
			strikeTime -= Time.deltaTime;
		}
	}

	public void initMyData(){
		// Each player panel is filled once per showing; the bool guard stops a loaded model from
		// reloading the head every frame.
		if (GameFactory.GetInstance ().spectatorPlayerModel.download&&!initMyDataBool) {
			initMyDataBool = true;
			Transform MyData = match.transform.Find("MyData");
			GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().loadHead (GameFactory.GetInstance ().spectatorPlayerModel, MyData.Find ("Head"));
			MyData.Find ("UserName").GetComponent<UILabel> ().text = GameFactory.GetInstance ().spectatorPlayerModel.playerName;
			// A player with no ball group yet shows the 8-ball sprite.
			if (GameFactory.GetInstance ().spectatorPlayerModel.sort == PoolEightBallSort.Null){
				MyData.Find ("XuanQiu").Find ("Ball_Sort").GetComponent<UISprite> ().spriteName = "ball_8";
			}
			if(GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals(GameFactory.GetInstance().spectatorPlayerModel.uid)){
				MyData.Find ("XuanQiu").localEulerAngles = Vector3.zero;
			}else{
				MyData.Find ("XuanQiu").localEulerAngles = Vector3.zero;
			}
			// The marker starts unrotated whichever player is to shoot, and Update turns it
			// afterwards.
			MyData.Find ("XuanQiu").localEulerAngles = Vector3.zero;
		}
	}
	
	public void initOtherData(){
		// Mirrors initMyData for the second spectated player and writes into the OtherData panel.
		if (GameFactory.GetInstance ().spectatorPlayerModelAnother.download&&!initOtherDataBool) {
			initOtherDataBool = true;
			Transform OtherData= match.transform.Find ("OtherData");
			GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().loadHead (GameFactory.GetInstance ().spectatorPlayerModelAnother, OtherData.Find ("Head"));
			OtherData.Find ("UserName").GetComponent<UILabel> ().text = GameFactory.GetInstance ().spectatorPlayerModelAnother.playerName;
			if (GameFactory.GetInstance ().spectatorPlayerModelAnother.sort == PoolEightBallSort.Null){
				OtherData.Find ("XuanQiu").Find ("Ball_Sort").GetComponent<UISprite> ().spriteName = "ball_8";
			}
			if(GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals(GameFactory.GetInstance().spectatorPlayerModelAnother.uid)){
				OtherData.Find ("XuanQiu").localEulerAngles = Vector3.zero;
			}else{
				OtherData.Find ("XuanQiu").localEulerAngles = Vector3.zero;
			}
			OtherData.Find ("XuanQiu").localEulerAngles = Vector3.zero;
		}
	}

	public void OnActive(GameObject obj){
		switch (obj.name) {
		case "Back_Button":
			// Leaving needs a connection. A wait indicator is shown while the leave request,
			// carrying the room number, goes to the server.
			if(GameStatus.NetWorkStatus()&&GameFactory.GetInstance().gamePlayModel.loginNetWork){
				GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
				SmartFox.smartExtension("spectators_leave_room_events","roomName", GameFactory.GetInstance().mySpectatorsModel.roomNum);
			}else{
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame>().cannotConnect();
			}
			break;
		}
	}
}
