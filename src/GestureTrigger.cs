using UnityEngine;

public class GestureTrigger : MonoBehaviour
{
	private GestureController gestureController;
	void Start()
	{
		gestureController = GestureController.instance;
	}
	/// <summary>
	/// Only while the gesture is underway does touching a ball or the table edge close the hand.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(gestureController.stateGesture == StateGesture.End)
		{
			return;
		}
		else
		{
			if(other.tag == "Ball")
			{
				gestureController.closeHand();
				return;
			}
			else if(other.tag == "TableEdge")
			{
				gestureController.closeHand();
				return;
			}
		}
	}
}
