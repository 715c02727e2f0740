using UnityEngine;

public class PauseUI : MonoBehaviour {

    private bool isPause = false;

    /// <summary>
    /// The pause flag is cleared every time this screen is shown.
    /// </summary>
    void OnEnable()
    {
        isPause = false;
    }

	// Use this for initialization
	void Start() {
    }
	
	// Update is called once per frame
	void Update() {
    }
}
