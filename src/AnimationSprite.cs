/*
 * Steps a UISprite through every sprite in its atlas, in atlas order, showing one name every
 * `time` seconds. Playback runs forward or, with `back`, in reverse, and either loops or stops.
 * Update drives it each frame from the `isPlay` flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationSprite : MonoBehaviour {
	public bool isPlay;
	public bool isLoop;
	public bool back;
	
	public float time = 0.1f;
	float nextFire;
	
	UISprite sprite;
	int i;
	
	/// <summary>
	/// Filled once in Start from the atlas, so every sprite in the atlas becomes a frame.
	/// </summary>
	List<string> spriteName = new List<string>();
	
	[HideInInspector]
	public bool isPlaying;
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<UISprite>();
		foreach (string element in sprite.atlas.GetListOfSprites()){
			spriteName.Add(element);
		}
	}
	
	// Update is called once per frame
	void Update () {
		IsPlay(isPlay);
	}
	
	void IsPlay(bool _isPlay)
	{

		// Until a frame has been shown, the index is reset each frame to the first frame, or to
		// the last when reversed.
		if (!isPlaying)
		{

			if (back)
			{
				i = spriteName.Count - 1;
			} else 
			{
				i = 0;
			}
		}
		if (_isPlay)
		{
			if (!back)
			{
				if (i < spriteName.Count)
				{
					isPlaying = true;
					// With time 0.1, a frame shown at 2.00s lets the next one show only after
					// 2.10s.
					if(Time.time > nextFire){
						nextFire = Time.time + time;
						sprite.spriteName = spriteName[i];
						i++;
					}
				}  else if (isLoop)
				{
					// isPlaying stays true here, so the reset above is skipped and the next pass
					// starts straight from frame 0.
					isPlay = true;
					i = 0;
				} else 
				{
					isPlay = false;
					isPlaying = false;
				}
			} else 
			{
				if (i >= 0)
				{
					isPlaying = true;
					if(Time.time > nextFire){
						nextFire = Time.time + time;
						sprite.spriteName = spriteName[i];
						i--;
					}
				} else if (isLoop)
				{
					isPlay = true;
					i = spriteName.Count - 1;
				} else 
				{
					isPlay = false;
					isPlaying = false;
				}
			}
		}
	}
}
