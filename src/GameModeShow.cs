using UnityEngine;

/// <summary>
/// Enters the game UI two seconds after each showing.
/// </summary>
public class GameModeShow : MonoBehaviour {

	private float time = 2;

	void OnEnable(){
		time = 2;
	}

	void Start () {
	
	}
	
	void Update () {
		if (time > 0) {
			time -= Time.deltaTime;
		} else {
			GameFactory.GetInstance ().initGameObj.GetComponent<InitGame>().intoGameUI();
		}
	}
}
