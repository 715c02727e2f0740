using UnityEngine;
using System.Collections;

public class NeedMoreSilverUI : MonoBehaviour
{
	void OnEnable(){
		// The notice hides itself after 3 seconds; each enable starts a new timer.
		StartCoroutine(waitShow(3f));
	}

	IEnumerator waitShow(float time){
		yield return new WaitForSeconds(time);
		gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

}
