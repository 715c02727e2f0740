using UnityEngine;

/// <summary>
/// Cue purchase and binding are handed off to the Android activity, so these buttons only work on
/// Android.
/// </summary>
public class BuyCueUI : MonoBehaviour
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
		//游戏购买球杆按钮
		case "BuyCue_Button":
			// Both buttons fetch the current Unity activity and call a method by name on it; the
			// names must match the Java side.
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call ("buyCueToApp");
			break;
		//游戏绑定球杆按钮
		case "BangDingCue_Button":
			AndroidJavaClass jc1 = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject> ("currentActivity");
			jo1.Call ("bangDingCueToApp");
			break;
		//返回按钮
		case "Back_Button":
			gameObject.SetActive (false);
			break;
		}
	}
}
