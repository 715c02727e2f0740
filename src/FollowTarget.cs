/*
 * Eases this camera toward the cue's Camera child in LateUpdate, using iTween with durations of 1
 * second after SceneMove or 0.1 second after CueMove. It acts only while the game UI or novice
 * course is shown, the cue is active and no iTween is running here, and only for a Free player or
 * a Batter with cueInitBool set. In ChooseBall mode it trails at x -1.8 and faces ball 0. In
 * StrikeBall mode it uses the strike offset, rising as the cue tips down.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
	public float distanceAway, distanceUp;
	public float smooth;

	private GameObject hovercraft;
	private Transform follow;
	private Transform cueBall;
	private RaycastHit hit;
	private float posTime = 1.0f;
	private float rotTime = 1.0f;
	/// <summary>
	/// DistanceJudgment sets these to -1.2 and 1.28 when a ball lies 0.1 to 0.6 ahead, or to -0.85
	/// and 1.05 when the ray hits no ball.
	/// </summary>
	private float strikeX = -1.75f;
	private float strikeHeight = 1.45f;

	void Start()
	{
		cueBall = GameFactory.GetInstance().ballDic[0].transform;
	}

	void LateUpdate()
	{
		if ((GameFactory.GetInstance().gameUI.activeSelf || GameFactory.GetInstance().noviceCourse.activeSelf) && ((GameFactory.GetInstance().cueInitBool && (GameFactory.GetInstance().playerType == PlayerType.Batter)) || GameFactory.GetInstance().playerType == PlayerType.Free) && GameFactory.GetInstance().cueObj.activeSelf && gameObject.GetComponent<iTween>() == null)
		{
			if (follow == null)
			{
				follow = GameFactory.GetInstance().cueObj.transform.Find("Camera");
			}

			if (GameFactory.GetInstance().playMode == PlayMode.ChooseBall)
			{
				follow.transform.localPosition = new Vector3(-1.8f, follow.transform.localPosition.y, 0f);
				iTween.MoveUpdate(gameObject, follow.transform.position, posTime);
				transform.LookAt(GameFactory.GetInstance().ballDic[0].transform);
			}
			else if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall)
			{
				follow.transform.localPosition = new Vector3(strikeX, follow.transform.localPosition.y, follow.transform.localPosition.z);
				float angle = 0;
				if (GameFactory.GetInstance().cueObj.transform.Find("QiuGan").rotation.eulerAngles.z <= 180)
				{
					angle = 0;
				}
				else
				{
					// Angles above 180 become negative, so 350 becomes -10, while angles up to 180
					// count as level.
					angle = GameFactory.GetInstance().cueObj.transform.Find("QiuGan").rotation.eulerAngles.z - 360;
				}
				if (angle > -5)
				{
					angle = 0;
				}
				else
				{
					// Past 5 degrees down the camera rises 0.01 per degree, for example -10 gives
					// 5, so height is strikeHeight + 0.05.
					angle = Mathf.Abs(angle + 5);
				}
				var height = strikeHeight + angle * 0.01f;
				iTween.MoveUpdate(gameObject, new Vector3(follow.position.x, height, follow.position.z), posTime);
				iTween.RotateUpdate(gameObject, new Vector3(16f, follow.parent.localEulerAngles.y - 270, 0), rotTime);
			}
		}
	}

	void DistanceJudgment()
	{
		if (Physics.Raycast(cueBall.position, GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction, out hit, 1000f, 1 << LayerMask.NameToLayer("Ball")))
		{
			if (hit.distance <= 0.6f && hit.distance >= 0.1f)
			{
				strikeX = -1.2f;
				strikeHeight = 1.28f;
			}
		}
		else
		{
			strikeX = -0.85f;
			strikeHeight = 1.05f;
		}
	}

	public void SceneMove()
	{
		posTime = 1.0f;
		rotTime = 1.0f;
	}

	public void CueMove()
	{
		posTime = 0.1f;
		rotTime = 0.1f;
	}
}
