/*
 * A drag-controlled picker that chooses one of seventeen spots on a round pad: a centre and eight
 * directions on each of two rings. UIActive opens it for Rotate_Button when the play mode is
 * StrikeBall or ChooseBall and jiasaiBool is set, and it remembers the pointer position as the
 * centre. While the left button stays down, Update turns the pointer offset into a knob position
 * clamped to a circle and calls movePoint. movePoint picks a sector, lights its highlight child
 * and writes a preset offset to GameFactory.rotateBallPos. Releasing the button hides the picker
 * with a shrinking animation, while smallRotateObj's knob mirrors the last position every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateBall : MonoBehaviour
{

    /// <summary>
    /// Awake stores the component here; a later Awake of another RotateBall replaces it.
    /// </summary>
    public static RotateBall instance;
    /// <summary>
    /// True from the Rotate_Button press until the left button is released; Update moves the knob
    /// only while it is set, and UIActive will not reopen the picker while it is set.
    /// </summary>
    private bool showRotate = false;

    public GameObject smallRotateObj;
    public GameObject rotateObj;
    public GameObject blackBottom;
    float mousePosX;
    float mousePosY;
    /// <summary>
    /// Pointer position at the moment the picker opened; drag offsets are measured from it.
    /// </summary>
    float mousePosInitX;
    float mousePosInitY;
    /// <summary>
    /// Highlight child that is currently lit; movePoint hides it when a different sector is entered
    /// and then replaces it.
    /// </summary>
    GameObject beforeShader;
    /// <summary>
    /// Last knob offset, already multiplied by Config.radiusMultiple; it is not reset on release,
    /// so the small view keeps showing it.
    /// </summary>
    public Vector3 rotateBall;
    /// <summary>
    /// k holds the knob's slope y/x. Slopes at or above k1 or at or below k4 form the up/down band,
    /// k2 to k1 the rising diagonal, k3 to k2 the near-horizontal band and k4 to k3 the falling
    /// diagonal; the sign of x or y then picks the side.
    /// </summary>
    float k;
    float k1 = 2.4142f;
    float k2 = 0.4142f;
    float k3 = -0.4142f;
    float k4 = -2.4142f;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // beforeShader must point at a real child before movePoint runs, because movePoint calls
        // SetActive on it; the centre highlight is used to start.
        beforeShader = rotateObj.transform.Find("Choose_Centeer").gameObject;
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            if (showRotate)
            {
                // Offsets are measured from the opening press and divided by 1.5, so a pointer 90
                // pixels right of it gives mousePosX 60.
                mousePosX = Input.mousePosition.x - mousePosInitX;
                mousePosY = Input.mousePosition.y - mousePosInitY;
                mousePosX /= 1.5f;
                mousePosY /= 1.5f;
                // Inside the circle the scaled offset is used as is; outside it, the branches
                // below move it onto the rim along the same direction.
                if (mousePosX * mousePosX + mousePosY * mousePosY <= Config.radius * Config.radius)
                {
                    rotateBall = new Vector3(mousePosX * Config.radiusMultiple, mousePosY * Config.radiusMultiple, 0);
                    rotateObj.transform.Find("Sprite").localPosition = rotateBall;

                }
                else
                {
					
                    // On the vertical axis the slope would divide by zero, so the rim point is set
                    // directly to the top or bottom by the sign of y.
                    if (mousePosX == 0)
                    {
                        if (mousePosY > 0)
                        {
                            rotateBall = new Vector3(0, Config.radius * Config.radiusMultiple, 0);
                        }
                        else
                        {
                            rotateBall = new Vector3(0, -Config.radius * Config.radiusMultiple, 0);
                        }
                        rotateObj.transform.Find("Sprite").localPosition = rotateBall;

                    }
                    else
                    {
                        // With y at zero the rim point is the left or right end of the circle,
                        // chosen by the sign of x.
                        if (mousePosY == 0)
                        {
                            if (mousePosX > 0)
                            {
                                rotateBall = new Vector3(Config.radius * Config.radiusMultiple, 0, 0);
                            }
                            else
                            {
                                rotateBall = new Vector3(-Config.radius * Config.radiusMultiple, 0, 0);
                            }
                            rotateObj.transform.Find("Sprite").localPosition = rotateBall;
                        }
                        else
                        {
							// Both terms are divided by the same squared length, which cancels
							// out, so slope is just mousePosY / mousePosX.
							float slope = (mousePosY/((mousePosX * mousePosX)+(mousePosY * mousePosY)))/(mousePosX/((mousePosX * mousePosX)+(mousePosY * mousePosY)));
							// This places the point on the circle along that slope: x = r /
							// sqrt(1 + k²). For example, with r = 10 and k = 1, x = 7.07 and y =
							// 7.07.
							float rimX = Mathf.Sqrt((Config.radius * Config.radius)/(1+(slope * slope)));
							float rimY = slope * rimX;
							// The square root always yields a positive rimX, and rimY takes the
							// slope's sign, so each is flipped to match the pointer's quadrant:
							// pointer (-30, -40) with radius 10 gives slope 1.333, rimX 6 and rimY
							// 8, which become (-6, -8).
							if (mousePosX * rimX < 0) {
								rimX = -rimX;
							}
							if (mousePosY * rimY < 0) {
								rimY = -rimY;
							}
							rotateBall=new Vector3(rimX * Config.radiusMultiple, rimY * Config.radiusMultiple, 0);
							rotateObj.transform.Find("Sprite").localPosition = rotateBall;
                        }


                    }



                }

                // movePoint runs on every frame of the drag, but it writes rotateBallPos only when
                // it lights a sector that was not lit.
                movePoint();

            }
        }
        // Runs on every left-button release, whether or not the picker was opened: it hides the
        // current highlight, starts the shrink and hides blackBottom.
        if (Input.GetMouseButtonUp(0))
        {
            showRotate = false;
            // Hiding the highlight here means the first sector reached in the next drag is found
            // inactive, so movePoint lights it and writes rotateBallPos again, even when it is the
            // same sector as before.
            beforeShader.SetActive(false);
            StartCoroutine(ShowAndClose(false));
            blackBottom.SetActive(false);
        }

        // Dividing by radiusMultiple gives the small view the clamped, scaled offset; this runs
        // every frame, whether the picker is open or closed.
        smallRotateObj.transform.Find("Sprite").localPosition = rotateBall / Config.radiusMultiple;
    }


    /// <summary>
    /// Opens by activating rotateObj and growing it in ten steps 0.02 seconds apart, or closes by
    /// shrinking it the same way and deactivating it only at the end, so the shrink stays visible.
    /// </summary>
    IEnumerator ShowAndClose(bool _isShow)
    {
        if (_isShow)
        {
            rotateObj.SetActive(_isShow);

            // Ten float steps of 0.1 pass 1, so the loop stops at 0.9; the full scale is set after it.
            for (float i = 0.0f; i <= 1; i += 0.1f)
            {
                rotateObj.transform.localScale = new Vector3(i, i, i);
                yield return new WaitForSeconds(0.02f);
            }
            rotateObj.transform.localScale = Vector3.one;
        }
        else
        {
            for (float i = 1; i >= 0; i -= 0.1f)
            {
                rotateObj.transform.localScale = new Vector3(i, i, i);
                yield return new WaitForSeconds(0.02f);
            }
            rotateObj.SetActive(_isShow);
        }
    }

    void UIActive(GameObject obj)
    {
        // Only an object named Rotate_Button is handled; any other name does nothing.
        switch (obj.name)
        {
            case "Rotate_Button":
                if (!showRotate)
                {
                    // The picker opens only in these two play modes and only while jiasaiBool is
                    // set; otherwise the press is ignored.
                    if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall || GameFactory.GetInstance().playMode == PlayMode.ChooseBall)
                    {
                        if (GameFactory.GetInstance().gamePlayModel.jiasaiBool)
                        {
                            showRotate = true;
                            StopAllCoroutines();   // a close still shrinking would hide the picker
                            StartCoroutine(ShowAndClose(true));
                            blackBottom.SetActive(true);
                            // Recording the pointer here makes the press point the picker's centre
                            // for the whole drag.
                            mousePosInitX = Input.mousePosition.x;
                            mousePosInitY = Input.mousePosition.y;
                        }
                    }
                }
                break;
        }

    }

    // 求面积
    private float TriangleArea(float v0x, float v0y, float v1x, float v1y, float v2x, float v2y)
    {
        // Shoelace formula, half the absolute cross sum of the three corners: for (0,0), (4,0),
        // (0,3) the sum is 12, giving an area of 6.
        return Mathf.Abs((v0x * v1y + v1x * v2y + v2x * v0y - v1x * v0y - v2x * v1y - v0x * v2y) / 2);
    }

    //判断点是否位于三角形内部，使用之前求三角形的面积的方法
    private bool IsINTriangle(Vector2 point, Vector2 v0, Vector2 v1, Vector2 v2)
    {
        float px = point.x;
        float py = point.y;
        float v0x = v0.x;
        float v0y = v0.y;
        float v1x = v1.x;
        float v1y = v1.y;
        float v2x = v2.x;
        float v2y = v2.y;
        // Splitting the triangle at the point gives three sub-triangles whose areas add up to the
        // whole only when the point lies inside or on an edge; for (1,1) in the triangle above
        // they are 2, 1.5 and 2.5, totalling 6, while a point outside gives a larger sum.
        float big_area = TriangleArea(v0x, v0y, v1x, v1y, v2x, v2y);
        float small_area = TriangleArea(v0x, v0y, v1x, v1y, px, py) + TriangleArea(v0x, v0y, px, py, v2x, v2y) + TriangleArea(px, py, v1x, v1y, v2x, v2y);
        // The 0.01 tolerance absorbs float rounding in the summed areas.
        if (Mathf.Abs(big_area - small_area) <= 0.01f)
            return true;
        return false;
    }

    void movePoint()
    {
        // With x at zero the slope is positive or negative infinity and lands in the up/down band;
        // with both at zero it is NaN, but the centre branch is taken and it does not read k.
        k = rotateBall.y / rotateBall.x;
        // Squared lengths avoid a square root: up to 2500 (radius 50) is the centre, up to 11025
        // (radius 105) the inner ring, and beyond that the outer ring, all in rotateBall's
        // multiplied units.
        if (rotateBall.x * rotateBall.x + rotateBall.y * rotateBall.y <= 2500)
        {
            // Every sector uses this pattern: hide the old highlight if it is another child; if
            // the target is not lit, light it, remember it and publish its offset. rotateBallPos
            // therefore changes only on entering a sector, and the centre publishes zero.
            if (rotateObj.transform.Find("Choose_Centeer").gameObject != beforeShader)
            {
                beforeShader.SetActive(false);
            }
            if (!rotateObj.transform.Find("Choose_Centeer").gameObject.activeSelf)
            {
                rotateObj.transform.Find("Choose_Centeer").gameObject.SetActive(true);
                beforeShader = rotateObj.transform.Find("Choose_Centeer").gameObject;
                GameFactory.GetInstance().rotateBallPos = Vector3.zero;
            }

        }
        else if (rotateBall.x * rotateBall.x + rotateBall.y * rotateBall.y > 2500 && rotateBall.x * rotateBall.x + rotateBall.y * rotateBall.y <= 11025)
        {
            // Branch order settles exact boundaries: a slope equal to k1 is taken here before the
            // diagonal test sees it.
            if (k >= k1 || k <= k4)
            {
                if (rotateBall.y > 0)
                {
                    if (rotateObj.transform.Find("Choose_Up_Down").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_Up_Down").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_Up_Down").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_Up_Down").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(0, 80f, 0);
                    }

                }
                else
                {
                    if (rotateObj.transform.Find("Choose_Down_Down").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_Down_Down").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_Down_Down").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_Down_Down").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(0, -80f, 0);
                    }

                }
            }
            else if (k >= k2 && k <= k1)
            {

                // In this band a positive slope with negative x means negative y, so the sign of x
                // alone splits it into upper right and lower left; knob (60, 80) has squared
                // length 10000 and slope 1.33, giving Choose_RightUp_Down and offset (55, 55).
                if (rotateBall.x > 0)
                {
                    if (rotateObj.transform.Find("Choose_RightUp_Down").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_RightUp_Down").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_RightUp_Down").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_RightUp_Down").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(55f, 55f, 0);
                    }

                }
                else
                {
                    if (rotateObj.transform.Find("Choose_LeftDown_Down").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_LeftDown_Down").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_LeftDown_Down").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_LeftDown_Down").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(-55f, -55f, 0);
                    }

                }



            }
            else if (k >= k3 && k <= k2)
            {

                // Knob (-100, 10) has squared length 10100 and slope -0.1, giving Choose_Left_Down
                // and offset (-80, 0).
                if (rotateBall.x > 0)
                {
                    if (rotateObj.transform.Find("Choose_Right_Down").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_Right_Down").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_Right_Down").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_Right_Down").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(80f, 0, 0);
                    }

                }
                else
                {
                    if (rotateObj.transform.Find("Choose_Left_Down").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_Left_Down").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_Left_Down").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_Left_Down").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(-80f, 0, 0);
                    }

                }


            }
            else if (k >= k4 && k <= k3)
            {
                // A negative slope pairs positive x with negative y, so the sign of x splits this
                // band into lower right and upper left.
                if (rotateBall.x > 0)
                {
                    if (rotateObj.transform.Find("Choose_RightDown_Down").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_RightDown_Down").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_RightDown_Down").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_RightDown_Down").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(55f, -55f, 0);
                    }

                }
                else
                {
                    if (rotateObj.transform.Find("Choose_LeftUp_Down").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_LeftUp_Down").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_LeftUp_Down").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_LeftUp_Down").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(-55f, 55f, 0);
                    }

                }

            }
        }
        else if (rotateBall.x * rotateBall.x + rotateBall.y * rotateBall.y > 11025)
        {
            // The outer ring repeats the inner ring's bands with larger offsets: 110 on the axes
            // and 95 per component on the diagonals, against 80 and 55 inside.
            if (k >= k1 || k <= k4)
            {
                if (rotateBall.y > 0)
                {
                    if (rotateObj.transform.Find("Choose_Up_Up").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_Up_Up").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_Up_Up").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_Up_Up").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(0, 110f, 0);
                    }

                }
                else
                {
                    if (rotateObj.transform.Find("Choose_Down_Up").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_Down_Up").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_Down_Up").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_Down_Up").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(0, -110f, 0);
                    }

                }
            }
            else if (k >= k2 && k <= k1)
            {

                // Knob (100, 100) has squared length 20000 and slope 1, giving Choose_RightUp_Up
                // and offset (95, 95).
                if (rotateBall.x > 0)
                {
                    if (rotateObj.transform.Find("Choose_RightUp_Up").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_RightUp_Up").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_RightUp_Up").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_RightUp_Up").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(95f, 95f, 0);
                    }

                }
                else
                {
                    if (rotateObj.transform.Find("Choose_LeftDown_Up").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_LeftDown_Up").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_LeftDown_Up").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_LeftDown_Up").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(-95f, -95f, 0);
                    }

                }



            }
            else if (k >= k3 && k <= k2)
            {

                if (rotateBall.x > 0)
                {
                    if (rotateObj.transform.Find("Choose_Right_Up").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_Right_Up").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_Right_Up").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_Right_Up").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(110f, 0, 0);
                    }

                }
                else
                {
                    if (rotateObj.transform.Find("Choose_Left_Up").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_Left_Up").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_Left_Up").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_Left_Up").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(-110f, 0, 0);
                    }

                }


            }
            else if (k >= k4 && k <= k3)
            {
                // Knob (100, -100) has slope -1, which lies between k4 and k3, and positive x,
                // giving Choose_RightDown_Up and offset (95, -95).
                if (rotateBall.x > 0)
                {
                    if (rotateObj.transform.Find("Choose_RightDown_Up").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_RightDown_Up").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_RightDown_Up").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_RightDown_Up").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(95f, -95f, 0);
                    }

                }
                else
                {
                    if (rotateObj.transform.Find("Choose_LeftUp_Up").gameObject != beforeShader)
                    {
                        beforeShader.SetActive(false);
                    }
                    if (!rotateObj.transform.Find("Choose_LeftUp_Up").gameObject.activeSelf)
                    {
                        rotateObj.transform.Find("Choose_LeftUp_Up").gameObject.SetActive(true);
                        beforeShader = rotateObj.transform.Find("Choose_LeftUp_Up").gameObject;
                        GameFactory.GetInstance().rotateBallPos = new Vector3(-95f, 95f, 0);
                    }

                }

            }
        }
    }


}
