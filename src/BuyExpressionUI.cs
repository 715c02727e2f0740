/*
 * Confirmation dialog for buying the expression pack, with price and duration taken from
 * gameTypeModelDic["1"]. Buying records the purpose and then asks the server for gold info.
 */
using UnityEngine;

public class BuyExpressionUI : MonoBehaviour
{
	void OnEnable ()
	{
		gameObject.transform.Find ("Label").GetComponent<UILabel> ().text = "消耗" + GameFactory.GetInstance ().gameTypeModelDic ["1"].emo_buy_value + "金币，开通表情包（" + GameFactory.GetInstance ().gameTypeModelDic ["1"].emo_limit_time + "天）\n是否立即开通？";
	}

	public void OnActive (GameObject _obj)
	{
		switch (_obj.name) {
		//立即购买按钮
		case "Buy_Button":
			if (GameStatus.NetWorkStatus () && GameFactory.GetInstance ().gamePlayModel.loginNetWork) {
				// Marks the pending coin request as being for the expression pack before the gold
				// query goes out.
				GameFactory.GetInstance ().gamePlayModel.gameNeedCoin = GameNeedCoin.Expression;
				SmartFox.smartExtension ("get_gold_and_yb_Info", string.Empty, string.Empty);
			} else {
				//有异常时的提示
				GameFactory.GetInstance ().initGameObj.GetComponent<InitGame> ().cannotConnect ();
			}
			break;
		//不了按钮
		case "Back_Button":
			gameObject.SetActive (false);
			break;
		}
	}
}
