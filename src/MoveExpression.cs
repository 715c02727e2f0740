/*
 * Turns horizontal swipes over the expression list into page changes, and slides Globe.listPanel
 * toward the chosen page each frame. MoveMouse records the press point and, on release, checks
 * whether the press started inside the list band. OnPress then moves Globe.listCurrentIndex within
 * 0 to listCount.
 */
using UnityEngine;

public class MoveExpression : MonoBehaviour
{

    private bool isSwiped;
    private bool isRight = false;
    private bool isLeft = false;
    private Vector3 lastMousePos = Vector3.zero;
    private Vector3 nowMousePos = Vector3.zero;

    void OnPress()
    {
        // isSwiped is set only by a swipe longer than 20 pixels, so a tap in the band leaves the
        // page unchanged.
        if (isSwiped)
        {
            // A left swipe moves to the next page and a right swipe to the previous one, each
            // clamped: with listCount 2 the index stays within 0 to 2.
            if (Globe.listCurrentIndex < Globe.listCount)
            {
                if (isLeft == true)
                {
                    Globe.listCurrentIndex++;
                }
            }
            if (Globe.listCurrentIndex > 0)
            {
                if (isRight == true)
                {
                    Globe.listCurrentIndex--;
                }
            }
            this.isSwiped = false;
            this.isLeft = false;
            this.isRight = false;
        }
    }

    void MoveMouse()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastMousePos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            nowMousePos = Input.mousePosition;
            // Only the press position decides the band. With Screen.height 1255, the band runs
            // from 100 to about 228.6 pixels above the bottom. Presses starting above it close
            // both expression panels, and presses below it are ignored.
            if (lastMousePos.y > Screen.height / 12.55f && lastMousePos.y < Screen.height / 5.49f)
            {
                if ((nowMousePos.x - lastMousePos.x) > 20)
                {
                    isRight = true;
                    isSwiped = true;
                }
                else if ((nowMousePos.x - lastMousePos.x) < -20)
                {
                    isLeft = true;
                    isSwiped = true;
                }
                this.OnPress();
            }
            else if (!(lastMousePos.y < Screen.height / 12.55f))
            {
                GameFactory.GetInstance().gameUI.GetComponent<GameUI>().expression.SetActive(false);
                GameFactory.GetInstance().gameUI.GetComponent<GameUI>().expression_AR.SetActive(false);
            }
        }

    }


    void Update()
    {
        MoveMouse();
        // Each frame covers a fraction of the remaining distance toward x = -(index × listOffset),
        // which is -1520 for index 2 with an offset of 760.
        Globe.listPanel.transform.localPosition = Vector3.Lerp(
        Globe.listPanel.transform.localPosition,
            new Vector3(-(Globe.listCurrentIndex * Globe.listOffset), 80, 0),
           Time.deltaTime * 5
        );
    }
}
