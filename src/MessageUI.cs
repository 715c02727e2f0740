/*
 * Refreshes the player's summary panel every frame. It shows the gold and silver counts, the
 * entry-cost labels of the gold, silver and HB game buttons, and the VIP badge.
 */
using UnityEngine;

public class MessageUI : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		gameObject.transform.Find("Gold").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().playerModel.gold + "";
		gameObject.transform.Find("Silver").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().playerModel.silver + "";
		// Cost labels wait until game-type data has arrived. Once any entry exists, key "1" must
		// be present, or the lookup throws.
		if(GameFactory.GetInstance().gameTypeModelDic.Count > 0){
			gameObject.transform.Find("GoldGame_Button").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["1"].expendGold + StringConfig.gold_minimum;
			gameObject.transform.Find("SilverGame_Button").Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["1"].expendSilver+ StringConfig.silver_minimum;
			gameObject.transform.Find("HBGame_Button").Find("Label").GetComponent<UILabel>().text = StringConfig.HBMode+GameFactory.GetInstance().gameTypeModelDic["1"].expend_gold_hb+ StringConfig.gold;
			gameObject.transform.Find("HBGame_Button").Find("Money_Label").GetComponent<UILabel>().text = GameFactory.GetInstance().gameTypeModelDic["1"].award_RMB_hb;
		}

		// Only the exact string "1" shows the VIP badge; any other value hides it.
		if(GameFactory.GetInstance().playerModel.if_vip.Equals("1")){
			gameObject.transform.Find("Head").Find("VIP_Bg").gameObject.SetActive(true);
		}else{
			gameObject.transform.Find("Head").Find("VIP_Bg").gameObject.SetActive(false);
		}
	}
}
