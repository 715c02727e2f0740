/*
 * Waiting room before a match with the opponent held in playerModelAnother. OnEnable fills in both
 * heads and names and sets the prompt from the opponent's online status. For the room owner only,
 * it also shows Agree and Refuse and asks the server whether the opponent is online; otherOnLine
 * applies the online answer. Update animates one to three dots on Point_Label while showPoint is
 * set, and closes the panel once gameoverUI is up. Agree and Refuse send the choice as the user
 * variable "operation".
 */
using UnityEngine;

public class JoinMemoryRoomUI : MonoBehaviour
{

	/// <summary>
	/// Countdown to the next dot step, in seconds. It is not reset on enable, so the animation
	/// resumes where it stopped.
	/// </summary>
	float time = 0.5f;
	/// <summary>
	/// Which dot pattern is shown next: 1, 2 or 3 dots.
	/// </summary>
	int index = 1;
	/// <summary>
	/// When false, Update blanks Point_Label's own text each frame; the prompt sits on its child
	/// Label and stays visible.
	/// </summary>
	bool showPoint = true;

	// Use this for initialization
	void Start ()
	{
	
	}

	//当面板激活时，初始化面板的细节
	void OnEnable ()
	{
		// When offline or not logged in, nothing here runs, so the panel keeps whatever it showed
		// last.
		if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel != null && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
	
			//初始化自己头像
			gameObject.transform.Find ("MyHead").Find ("Name_Label").GetComponent<UILabel> ().text = GameFactory.GetInstance ().playerModel.playerName;
			// playerSex 0 loads the woman texture and 1 the man texture; any other value keeps the
			// current texture.
			if (GameFactory.GetInstance ().playerModel.playerSex == 0) {
				gameObject.transform.Find ("MyHead").GetComponent<UITexture> ().mainTexture = Resources.Load<Texture> ("Textures/woman");				
			} else if (GameFactory.GetInstance ().playerModel.playerSex == 1) {
				gameObject.transform.Find ("MyHead").GetComponent<UITexture> ().mainTexture = Resources.Load<Texture> ("Textures/man");				
			}
			//加载头像
			AsyncImageDownload.Instance.SetAsyncImage (GameFactory.GetInstance ().playerModel.playerPhoto, gameObject.transform.Find ("MyHead").GetComponent<UITexture> ());
	
			//初始化对手头像
			gameObject.transform.Find ("OtherHead").Find ("Name_Label").GetComponent<UILabel> ().text = GameFactory.GetInstance ().playerModelAnother.playerName;
			if (GameFactory.GetInstance ().playerModelAnother.playerSex == 0) {
				gameObject.transform.Find ("OtherHead").GetComponent<UITexture> ().mainTexture = Resources.Load<Texture> ("Textures/woman");				
			} else if (GameFactory.GetInstance ().playerModelAnother.playerSex == 1) {
				gameObject.transform.Find ("OtherHead").GetComponent<UITexture> ().mainTexture = Resources.Load<Texture> ("Textures/man");	
			}
			// The default picture is set first, then the opponent's photo is requested for the
			// same UITexture.
			AsyncImageDownload.Instance.SetAsyncImage (GameFactory.GetInstance ().playerModelAnother.playerPhoto, gameObject.transform.Find ("OtherHead").GetComponent<UITexture> ());
	
			// Dots are on by default; only an online opponent seen by the owner turns them off.
			showPoint = true;
			//如果对方在线
			if (GameFactory.GetInstance ().playerModelAnother.onLine_status.Equals ("1")) {
				gameObject.transform.Find ("OtherHead").Find ("Sprite").gameObject.SetActive (false);
				if (GameFactory.GetInstance ().playerModel.ownerBool) {
					gameObject.transform.Find ("Point_Label").Find ("Label").GetComponent<UILabel> ().text = "快点接受挑战吧!";
					showPoint = false;
				} else {
					gameObject.transform.Find ("Point_Label").Find ("Label").GetComponent<UILabel> ().text = "等待房主同意";
				}
			} else {
				gameObject.transform.Find ("OtherHead").Find ("Sprite").gameObject.SetActive (true);
				gameObject.transform.Find ("Point_Label").Find ("Label").GetComponent<UILabel> ().text = "对手正在上线";
			}
	
			//如果房主是自己
			if (GameFactory.GetInstance ().playerModel.ownerBool) {
				//显示操作对战的按钮
				gameObject.transform.Find ("Agree_Button").gameObject.SetActive (true);
				gameObject.transform.Find ("Refuse_Button").gameObject.SetActive (true);
	
				//发送对方是否离线的请求
				SmartFox.smartExtension ("get_whether_online_events", "by_user_name", GameFactory.GetInstance ().playerModelAnother.uid);
			} else {
				gameObject.transform.Find ("Agree_Button").gameObject.SetActive (false);
				gameObject.transform.Find ("Refuse_Button").gameObject.SetActive (false);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// Checked every frame so the waiting room closes as soon as the game-over screen appears.
		if (GameFactory.GetInstance ().gameoverUI.activeSelf) {
			gameObject.SetActive (false);
		}
		if (showPoint) {
			if (time > 0) {
				time -= Time.deltaTime;
			} else {
				// Trace from index 1: after 0.5 s the text is ".", then "..", then "...", then
				// back to ".".
				if (index == 1) {
					gameObject.transform.Find ("Point_Label").GetComponent<UILabel> ().text = ".";
					index = 2;
				} else if (index == 2) {
					gameObject.transform.Find ("Point_Label").GetComponent<UILabel> ().text = "..";
					index = 3;
				} else if (index == 3) {
					gameObject.transform.Find ("Point_Label").GetComponent<UILabel> ().text = "...";
					index = 1;
				}
				time = 0.5f;
			}
		} else {
			gameObject.transform.Find ("Point_Label").GetComponent<UILabel> ().text = string.Empty;
		}
	}

	/// <summary>
	/// /行为响应总接口
	/// </summary>
	/// <param name="obj">物体</param>
	void OnActive (GameObject obj)
	{
		switch (obj.name) {
		//同意对局按钮
		case "Agree_Button":
			if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showWaitSmartCallBack ();
				//注意是在等待界面响应同意对战
				SmartFox.addUserVariable ("operation", "1");
			} else {
				//有异常时的提示
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cannotConnect ();
			}
			break;
		//拒绝对局按钮
		case "Refuse_Button":
			if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().showWaitSmartCallBack ();
				//注意是在等待界面响应拒绝对战
				SmartFox.addUserVariable ("operation", "0");
			} else {
				//有异常时的提示
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cannotConnect ();
			}
			break;
		}
	}

	/// <summary>
	/// Called on the owner (who alone asks) when the opponent is online: hides the offline mark and
	/// prompts him to accept, as OnEnable does.
	/// </summary>
	public void otherOnLine(){
		gameObject.transform.Find ("OtherHead").Find ("Sprite").gameObject.SetActive (false);
		gameObject.transform.Find ("Point_Label").Find ("Label").GetComponent<UILabel> ().text = "快点接受挑战吧!";
		showPoint = false;
	}
}
