/*
 * Fills the win screen each time it is enabled. If the network is up and the player is logged in,
 * it sends two server calls. It shows both players' heads and names, a tip, achievement badges,
 * and reward panels chosen by match type. OnActive handles the Flaunt, Follow and Back buttons.
 * Flaunt captures the screen in a coroutine and swaps to the share panel. Update hides the Follow
 * button once the shared model raises its followSuccess flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SuccessUI : MonoBehaviour {
	// The label's own tip, put back after a win by disconnect has replaced it.
	string tips;

	void Awake() {
		// Awake runs before the first OnEnable, so this captures the label's text before OnEnable
		// can rewrite it.
		tips = gameObject.transform.Find("Tips_Label").GetComponent<UILabel>().text;
	}

	// Use this for initialization
	void OnEnable() {
		if(GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork){
			SmartFox.smartExtension("if_reveal_result", "type", "1");
		}
		if(GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork){
			SmartFox.smartFollow(GameFactory.GetInstance().playerModelAnother.uid, "0");
		}


		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead(GameFactory.GetInstance().playerModel, gameObject.transform.Find("MyHead"));
		gameObject.transform.Find("MyHead").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().playerModel.playerName;
		GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead(GameFactory.GetInstance().playerModelAnother, gameObject.transform.Find("OtherHead"));
		gameObject.transform.Find("OtherHead").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().playerModelAnother.playerName;

		// OnEnable runs on every showing, so the else branch is what clears a disconnect message
		// left over from an earlier game.
		if(GameFactory.GetInstance().playerModel.whether_online_status.Equals("1") || GameFactory.GetInstance().playerModel.whether_online_status.Equals("2")){
			gameObject.transform.Find("Tips_Label").GetComponent<UILabel>().text = "对手已断线,系统判定你获得胜利.";
		} else {
			gameObject.transform.Find("Tips_Label").GetComponent<UILabel>().text = tips;
		}


		// Both badges share the ZhaJieQing panel. If zhaqing is "1" and jieqing is "0", the panel
		// shows the zhaqing text. If both are non-"0", the jieqing text written second wins.
		if(!GameFactory.GetInstance().playerModel.zhaqing_GameOver.Equals("0")){
			gameObject.transform.Find("ZhaJieQing").gameObject.SetActive(true);
			gameObject.transform.Find("ZhaJieQing").Find("Label").GetComponent<UILabel>().text = StringConfig.zhaqing;
		} else {
			gameObject.transform.Find("ZhaJieQing").gameObject.SetActive(false);
		}

		if(!GameFactory.GetInstance().playerModel.jieqing_GameOver.Equals("0")){
			gameObject.transform.Find("ZhaJieQing").gameObject.SetActive(true);
			gameObject.transform.Find("ZhaJieQing").Find("Label").GetComponent<UILabel>().text = StringConfig.jieqing;
		} else if(GameFactory.GetInstance().playerModel.zhaqing_GameOver.Equals("0")){
			gameObject.transform.Find("ZhaJieQing").gameObject.SetActive(false);
		}

		if(!GameFactory.GetInstance().playerModel.three_win_streak_GameOver.Equals("0")){
			gameObject.transform.Find("Three_Win").gameObject.SetActive(true);
		} else {
			gameObject.transform.Find("Three_Win").gameObject.SetActive(false);
		}
		
		// Only these three match types get reward panels. lastHistory picks the history view,
		// which hides gold and points. friend_pk hides both plus the LogSP tip. Any other match
		// type leaves the panels as they were last set.
		if(GameFactory.GetInstance().gamePlayModel.matchType == MatchType.integral_room || GameFactory.GetInstance().gamePlayModel.matchType == MatchType.twentyThree || GameFactory.GetInstance().gamePlayModel.matchType == MatchType.hb_room){
			if(!GameFactory.GetInstance().gamePlayModel.lastHistory){
				gameover();
			} else {
				gameoverHistory();
			}
		} else if(GameFactory.GetInstance().gamePlayModel.matchType == MatchType.friend_pk){
			gameObject.transform.Find("Gold_Bg").gameObject.SetActive(false);
			gameObject.transform.Find("JiFen_Bg").gameObject.SetActive(false);
			gameObject.transform.Find("LogSP_Tips_Label").gameObject.SetActive(false);
		}
		
		GameFactory.GetInstance().gameoverUI.GetComponent<GameOverUI>().gameoverCloseOtherUI();
		// The Follow button is shown again on every enable; Update hides it after a follow
		// succeeds.
		gameObject.transform.Find("Follow_Button").gameObject.SetActive(true);
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is cleared as soon as it is read, so each success hides the button only once.
		if(GameFactory.GetInstance().gamePlayModel.followSuccess){
			GameFactory.GetInstance().gamePlayModel.followSuccess = false;
			gameObject.transform.Find("Follow_Button").gameObject.SetActive(false);
		}
	}
	
	public void OnActive(GameObject obj){
		// Dispatches on the clicked object's name; unmatched names do nothing.
		switch (obj.name){
			case "Flaunt_Button":
				CaptureScreenshot(new Rect(Screen.width * 0, Screen.height * 0 , Screen.width * 1, Screen.height * 1));
				break;
			case "Follow_Button":
				if(GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork){
					SmartFox.smartFollow(GameFactory.GetInstance().playerModelAnother.uid, "1");
				} else {
					// With no network or no login, no follow request is sent and the connection
					// notice is shown instead.
					GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
				}
				break;
			case "Back_Button":
				GameFactory.GetInstance().homePageUI.SetActive(true);
				GameFactory.GetInstance().gameoverUI.SetActive(false);
				break;
		}
	}

	void CaptureScreenshot(Rect rect){
		// The texture is only allocated here at the rect's size; the pixels are read later, in the
		// coroutine.
		Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		StartCoroutine(SaveImage(screenShot, rect));
	}

	IEnumerator SaveImage(Texture2D screenShot, Rect rect){
		// ReadPixels must wait for end of frame so the screen holds the fully rendered frame when
		// it is copied.
		yield return new WaitForEndOfFrame();
		
		screenShot.ReadPixels(rect, 0, 0);
		screenShot.Apply();
		
		byte[] bytes = screenShot.EncodeToJPG();
		// Each capture overwrites the same file, in the app's writable folder (dataPath is the
		// read-only package on Android); path and texture are kept on GameFactory for the share panel.
		GameFactory.GetInstance().filename =  Application.persistentDataPath+"/Screenshot.jpg";
		System.IO.File.WriteAllBytes(GameFactory.GetInstance().filename, bytes);
		GameFactory.GetInstance().screenshotTexture = screenShot;
		
		GameFactory.GetInstance().gameoverUI.transform.Find("ShareMatch").gameObject.SetActive(true);
		GameFactory.GetInstance().gameoverUI.transform.Find("GameoverBg").gameObject.SetActive(false);
		// Disabling this panel means the next time it is shown, OnEnable runs again and rebuilds
		// the screen.
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shows only the reward panels that fit the match type. For hb_room it shows the red-packet
	/// amount, so random_hb 5 reads "+5". For points rooms the reward comes from
	/// gameTypeModelDic["1"].
	/// </summary>
	public void gameover(){
		if(GameFactory.GetInstance().gamePlayModel.matchType == MatchType.hb_room){
			gameObject.transform.Find("Gold_Bg").gameObject.SetActive(false);
			gameObject.transform.Find("JiFen_Bg").gameObject.SetActive(false);
			gameObject.transform.Find("HongBao_Bg").gameObject.SetActive(true);
			gameObject.transform.Find("HongBao_Bg").Find("Add_Label").GetComponent<UILabel>().text = "+" + GameFactory.GetInstance().gamePlayModel.random_hb;

		} else if(GameFactory.GetInstance().gamePlayModel.matchType == MatchType.integral_room || GameFactory.GetInstance().gamePlayModel.matchType == MatchType.twentyThree){
			gameObject.transform.Find("HongBao_Bg").gameObject.SetActive(false);
			// A join_expend_type of "2" gives a free gold award, and only when eightBallEnter is
			// set; otherwise both panels are hidden.
			if(GameFactory.GetInstance().gamePlayModel.join_expend_type.Equals("2")){
				if(GameFactory.GetInstance().gamePlayModel.eightBallEnter){
					gameObject.transform.Find("Gold_Bg").gameObject.SetActive(true);
					gameObject.transform.Find("Gold_Bg").Find("Add_Label").GetComponent<UILabel>().text = "+" + GameFactory.GetInstance().gameTypeModelDic["1"].tournament_free_integral_award_value;
					gameObject.transform.Find("JiFen_Bg").gameObject.SetActive(false);
				} else {
					gameObject.transform.Find("Gold_Bg").gameObject.SetActive(false);
					gameObject.transform.Find("JiFen_Bg").gameObject.SetActive(false);
				}
			} else if(GameFactory.GetInstance().gamePlayModel.join_expend_type.Equals("1")){
				gameObject.transform.Find("Gold_Bg").gameObject.SetActive(true);
				gameObject.transform.Find("JiFen_Bg").gameObject.SetActive(true);
				gameObject.transform.Find("Gold_Bg").Find("Add_Label").GetComponent<UILabel>().text = "+" + GameFactory.GetInstance().gameTypeModelDic["1"].tournament_gold_integral_award_gold_value;
				gameObject.transform.Find("JiFen_Bg").Find("Add_Label").GetComponent<UILabel>().text = "+" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_award_gold;
			}
		}
	}
	
	/// <summary>
	/// Hides the gold and points panels, leaving the red-packet panel untouched.
	/// </summary>
	public void gameoverHistory(){
		gameObject.transform.Find("Gold_Bg").gameObject.SetActive(false);
		gameObject.transform.Find("JiFen_Bg").gameObject.SetActive(false);
	}
}
