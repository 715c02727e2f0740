/*
 * Tilts the parent of this trigger object about its z axis so that the cue clears whatever it
 * touches, then lets it tilt back. While any collider not named Trigger stays inside,
 * OnTriggerStay tilts the parent down, clears the shared adjustCue flag and restarts a half-second
 * timer. Once the timer runs out, Update tilts the parent back each frame while adjustCue is set.
 */
using System;
using UnityEngine;

public class CueTrigger : MonoBehaviour
{
	private float tiltStep = 0.3F;
	/// <summary>
	/// This is the number of seconds left before Update may tilt back. Each contact resets it to
	/// 0.5, so tilting back starts only after half a second with no contact.
	/// </summary>
	private float stayTrigger = 0.5F;

	void Update()
	{
		if(stayTrigger >= 0)
		{
			stayTrigger -= Time.deltaTime;
		}
		else
		{
			if(GameFactory.GetInstance().adjustCue)
			{
				gameObject.transform.parent.rotation = Quaternion.Euler(new Vector3(gameObject.transform.rotation.eulerAngles.x, gameObject.transform.rotation.eulerAngles.y, gameObject.transform.rotation.eulerAngles.z+tiltStep));

				// The value 0.018 is the exact y that OnTriggerStay sets, so this equality check
				// undoes only that lift.
				if(gameObject.transform.parent.localPosition.y == 0.018F)
				{
					gameObject.transform.parent.localPosition = Vector3.zero;
				}
			}
		}
	}

	void OnTriggerStay(Collider collider)
	{
		if(!collider.gameObject.name.Equals("Trigger"))
		{
			stayTrigger = 0.5F;
			GameFactory.GetInstance().adjustCue = false;

			// Euler z lies in [0, 360), so 345 or more means a tilt within 15 degrees below level,
			// which gets no lift.
			if(gameObject.transform.parent.rotation.eulerAngles.z >= 345)
			{
				gameObject.transform.parent.rotation = Quaternion.Euler(new Vector3(gameObject.transform.rotation.eulerAngles.x, gameObject.transform.rotation.eulerAngles.y, gameObject.transform.rotation.eulerAngles.z-tiltStep));
			}
			else
			{
				gameObject.transform.parent.localPosition = new Vector3(gameObject.transform.parent.localPosition.x, 0.018F, gameObject.transform.parent.localPosition.z);
				gameObject.transform.parent.rotation = Quaternion.Euler(new Vector3(gameObject.transform.rotation.eulerAngles.x, gameObject.transform.rotation.eulerAngles.y, gameObject.transform.rotation.eulerAngles.z-tiltStep));
			}
		}
	}
}
