using UnityEngine;

/// <summary>
/// time is never reset, so after two seconds intoGameUI is called every frame while this object is
/// active.
/// </summary>
public class GameModeShow : MonoBehaviour {

	private float time = 2;

	void OnEnable(){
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
