/*
 * Places a hand pose near the cue ball as a hint for the shot being aimed. ChooseGesture casts a
 * ray from the cue ball against the aim direction. It picks one of the child poses from what the
 * ray hits first and how far away that is. It then cancels the pose if an object ball sits in the
 * wedge by the cue, or if the detection point lies near a table edge; otherwise it starts showHand
 * to slide the hand into place. closeHand undoes all of this, and Update calls it every frame
 * while the factory's isReadHit flag is false. stateGesture is Underway from ChooseGesture until
 * showHand finishes or closeHand runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GestureController : MonoBehaviour
{
    RaycastHit hit;
    /// <summary>
    /// Every Ball-layer hit along the aim ray, so ChooseGesture can look past the nearest hit for a
    /// ball in the 0.2 to 0.4 band.
    /// </summary>
    RaycastHit[] hitballList;
    GameObject cueBall;
    Gesture gestureType;
    float ballDistance;
    /// <summary>
    /// Child objects of this transform in hierarchy order; a pose's index is its child index, and
    /// indices 0 to 3 are read, so four children are needed.
    /// </summary>
    List<GameObject> gestureList = new List<GameObject>();
    GameObject billiardTable;
    /// <summary>
    /// Sibling named DetectionPoint under the parent; IsTriggerTable tests its position against the
    /// edge rectangles.
    /// </summary>
    Transform detectionPoint;
    /// <summary>
    /// Children of SceneModel/BilliardEdge in hierarchy order; IsTriggerTable reads indices 0 to 3.
    /// </summary>
    List<Transform> billiardEdgeList = new List<Transform>();
    /// <summary>
    /// Set in Awake to the last GestureController that awoke, so other code can reach it without a
    /// lookup.
    /// </summary>
    public static GestureController instance;
    public StateGesture stateGesture;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Parks the hand at its rest offset; closeHand returns it to the same local position.
        transform.localPosition = new Vector3(-0.7f, 0, 0);
        cueBall = GameFactory.GetInstance().ballDic[0];
        stateGesture = StateGesture.End;
        // Each child becomes a pose: it gets a GestureTrigger, is added to gestureList and starts
        // hidden.
        foreach (Transform item in this.transform)
        {
            item.gameObject.AddComponent<GestureTrigger>();
            gestureList.Add(item.gameObject);
            item.gameObject.SetActive(false);
        }
        detectionPoint = transform.parent.Find("DetectionPoint");
        billiardTable = GameObject.Find("SceneModel");
        foreach (Transform item in billiardTable.transform.Find("BilliardEdge"))
        {
            billiardEdgeList.Add(item);
        }
    }

    void Update()
    {
        SectorDetector.GetInstance().IsMeetBallRectangle(detectionPoint, billiardEdgeList[0], 0.8f, 0.15f);
        // Whenever isReadHit is false the hand is hidden and reset every frame, which also stops
        // any showHand still running.
        if (!GameFactory.GetInstance().isReadHit)
        {
            closeHand();
        }
    }

    public void ChooseGesture()
    {
        // Stays Underway if one of the returns below leaves without showing or closing the hand.
        stateGesture = StateGesture.Underway;
        // Collected before the single raycast below so the 0.2 to 0.4 band is checked against
        // every ball on the line, not only the first.
        hitballList = Physics.RaycastAll(cueBall.transform.position, -GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction + Vector3.zero, 1000, 1 << LayerMask.NameToLayer("Ball") );
        // Nearest hit among balls, ball triggers and pocket triggers; if nothing lies within 1000
        // units the method ends with no hand.
        if (Physics.Raycast(cueBall.transform.position, -GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction + Vector3.zero,
            out hit, 1000, 1 << LayerMask.NameToLayer("Ball") | 1 << LayerMask.NameToLayer("BallTrigger") | 1 << LayerMask.NameToLayer("PocketTrigger")))
        {
            if (hit.transform.parent != null)
            {
                // A cushion, pocket or table hit chooses by distance: under 0.15 gives pose 3,
                // 0.15 to 0.55 pose 2, farther pose 0; any other object under a parent shows no hand.
                if (hit.transform.parent.name == "EdgeTrigger" || hit.transform.name == "Pocket" || hit.transform.parent.name == "EightTable")
                {
                    if (Vector3.Distance(hit.point, cueBall.transform.position) < 0.55f)
                    {
                        if (Vector3.Distance(hit.point, cueBall.transform.position) > 0.15f)
                        {
                            gestureList[2].SetActive(true);
                            gestureType = Gesture.Gesture_2;
                        }
                        else
                        {
                            gestureList[3].SetActive(true);
                            gestureType = Gesture.Gesture_3;
                        }

                    }
                    else
                    {
                        gestureList[0].SetActive(true);
                        gestureType = Gesture.Gesture_0;
                    }
                }
                else
                {
                    return;
                }

            }
            else if (Vector3.Distance(hit.point, cueBall.transform.position) < 0.45f)
            {
                // A first hit with no parent is handled as a ball. Example: nearest at 0.1 and no
                // other ball between 0.2 and 0.4 gives pose 1; nearest at 0.3, or nearest at 0.1
                // with a second ball at 0.35, shows nothing.
                ballDistance = Vector3.Distance(hit.point, cueBall.transform.position);
                if (ballDistance < 0.2f || ballDistance > 0.4f)
                {
                    foreach (RaycastHit itemHit in hitballList)
                    {
                        if (Vector3.Distance(itemHit.point, cueBall.transform.position) > 0.2f &&
                            Vector3.Distance(itemHit.point, cueBall.transform.position) < 0.4f)
                        {
                            return;
                        }
                    }
                    gestureList[1].SetActive(true);
                    gestureType = Gesture.Gesture_1;
                }
                else
                {
                    return;
                }
            }
            else
            {
                // A first hit without a parent at 0.45 or farther gives pose 0.
                gestureList[0].SetActive(true);
                gestureType = Gesture.Gesture_0;
            }


            // The pose is already active here. An object ball inside SectorDetector's triangle
            // from the Cue transform (0.5 along its negative local x, 20 degrees wide) that is
            // more than 0.22 from the cue ball hides it again through closeHand.
            foreach (KeyValuePair<int, GameObject> item in GameFactory.GetInstance().ballDic)
            {
                if (item.Key != 0)
                {
                    if (SectorDetector.GetInstance().isMeetBallTriangle(item.Value.transform,
                    transform.parent.Find("Cue"), -0.5f, -20) && Vector3.Distance(item.Value.transform.position, cueBall.transform.position) > 0.22f)
                    {
                        closeHand();
                        return;
                    }
                }
            }
            // Poses 0 and 1 are also cancelled when the detection point lies in one of the edge
            // rectangles.
            if (!IsTriggerTable())
            {
                StartCoroutine(showHand(hit));

            }
            else
            {
                closeHand();
            }
        }

    }

    IEnumerator showHand(RaycastHit _hit)
    {
        Transform cuePos = transform.parent.Find("Cue");
        float stopDistance = 0;
        // A pocket target lets poses 2 and 3 travel all the way to the hit point; any other target
        // stops them 0.1 short.
        if (_hit.transform.name != "Pocket") 
        {
            stopDistance = 0.1f;
        }
        // Each frame the hand moves at 1 unit per second: toward the cue ball for poses 0 and 1
        // until within 0.3, or toward the stored hit point for poses 2 and 3. Example: starting
        // 0.9 from the cue ball at 60 fps, reaching 0.3 takes about 36 frames.
        switch (gestureType)
        {
            case Gesture.Gesture_0:
                while (Vector3.Distance(this.transform.position, cueBall.transform.position) > 0.3f)
                {
                    transform.position = Vector3.MoveTowards(this.transform.position, cueBall.transform.position, 1 * Time.deltaTime);
                    yield return 0;

                }
                break;
            case Gesture.Gesture_1:
                while (Vector3.Distance(this.transform.position, cueBall.transform.position) > 0.3f)
                {
                    transform.position = Vector3.MoveTowards(this.transform.position, cueBall.transform.position, 1 * Time.deltaTime);
                    yield return 0;
                }
                break;
            case Gesture.Gesture_2:
                while (Vector3.Distance(this.transform.position, hit.point) > stopDistance)
                {
                    transform.position = Vector3.MoveTowards(this.transform.position, hit.point, 1 * Time.deltaTime);
                    yield return 0;
                }
                break;
            case Gesture.Gesture_3:
                while (Vector3.Distance(this.transform.position, hit.point) > stopDistance)
                {
                    transform.position = Vector3.MoveTowards(this.transform.position, hit.point, 1 * Time.deltaTime);
                    yield return 0;
                }
                break;
        }
        // Reached only when the loop finishes; closeHand stops the coroutine before it gets here.
        stateGesture = StateGesture.End;
    }

    public void closeHand()
    {
        // Stops showHand first so it cannot keep moving the hand after the reset below.
        StopAllCoroutines();
        stateGesture = StateGesture.End;
        gameObject.transform.localPosition = new Vector3(-0.7f, 0, 0);
        foreach (GameObject item in gestureList)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// Poses 2 and 3 are never blocked. For the others, edges 0 and 1 give rectangles 1.6 wide and
    /// 0.15 deep on opposite sides of their edge transforms, and edges 2 and 3 give rectangles 0.12
    /// wide and 2.8 long.
    /// </summary>
    bool IsTriggerTable()
    {
        if (gestureType == Gesture.Gesture_2 || gestureType == Gesture.Gesture_3)
        {
            return false;
        }
        if (SectorDetector.GetInstance().IsMeetBallRectangle(detectionPoint, billiardEdgeList[0], 0.8f, 0.15f) ||
            SectorDetector.GetInstance().IsMeetBallRectangle(detectionPoint, billiardEdgeList[1], 0.8f, -0.15f) ||
            SectorDetector.GetInstance().IsMeetBallRectangle(detectionPoint, billiardEdgeList[2], -0.06f, 2.8f) ||
            SectorDetector.GetInstance().IsMeetBallRectangle(detectionPoint, billiardEdgeList[3], -0.06f, 2.8f))
        {
            return true;
        }

        return false;
    }
}
