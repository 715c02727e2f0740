/*
 * Draws the aiming guide for the cue. A solid line runs from this object to the first thing a
 * 3-unit raycast along direction hits, and a dashed line shows where the shot continues after that
 * contact. On a ball hit, the objEmpty marker moves to the contact point, the target ball's Halo
 * lights, and under the TwentyThreeGame rule its number is published. On a cushion hit, the aim is
 * reflected using a slope m chosen from the cushion's name. The guide is hidden in Match mode,
 * when GameStatus.getLine() returns 0, or while the cue is inactive.
 */
using UnityEngine;

public class Line : MonoBehaviour {
    //直线尺的变换组件
    private Transform goTransform;
    //设置直线尺的实线样式 以及虚线样式
    private LineRenderer lineRenderer;
    private LineRenderer dashLineRenderer;
    //直线尺射线以及碰撞对象
    private Ray ray;
    private RaycastHit hit;
    //直线尺新的朝向
    private Vector3 inDirection;
    /// <summary>
    /// Assigned in Awake, giving other components one shared reference to this guide.
    /// </summary>
    public static Line instance;
    //直线尺转弯的个数
    public int nReflections = 1;
    //直线尺射线的方向
    public Vector3 direction = Vector3.zero;
    /// <summary>
    /// Tracks the solid line's current vertex count, and later tells the dashed branch whether a
    /// contact vertex was added.
    /// </summary>
    private int nPoints;
    private float posX;
    private float posZ;

    //球桌上的所有球
    private GameObject[] ballList;
    //预置体对象
    public GameObject objEmpty;
    //虚线父对象
    public GameObject lookObj;


    /// <summary>
    /// Creates lookObj at a fixed start point at ball height, and finds the child renderers Line
    /// (solid) and Line1 (dashed), which must both exist.
    /// </summary>
    private void Awake() {
        instance = this;
        lookObj = new GameObject("lookObj");
        lookObj.transform.position = new Vector3(0.65f, Config.ballHigh, 0.0f);
        goTransform = GetComponent<Transform>();
        lineRenderer = transform.Find("Line").GetComponent<LineRenderer>();
        dashLineRenderer = transform.Find("Line1").GetComponent<LineRenderer>();
    }

    /// <summary>
    /// The objEmpty marker is instantiated from Resources once and kept inactive; Update only moves
    /// it and toggles it.
    /// </summary>
    void Start () {
        ballList = GameObject.FindGameObjectsWithTag("Ball");
        objEmpty = (GameObject)Instantiate(Resources.Load("Prefabs/Ball/PoolEight/BallEmpty"));
        objEmpty.SetActive(false);
	}
	
	void Update () {
        //设置辅助线UI和直线UI的初始状态
        if (GameFactory.GetInstance().playerType == PlayerType.Match || GameStatus.getLine() == 0)
        {
            lineRenderer.enabled = false;
            dashLineRenderer.enabled = false;
            GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Choose_Ball").gameObject.SetActive(false);
            return;
        }
         //球杆消失时 将直线尺 虚线样式 以及选择在队落袋等的UI设置初始状态
         if (GameFactory.GetInstance().cueObj != null && !GameFactory.GetInstance().cueObj.activeSelf)
        {
            lineRenderer.enabled = false;
            dashLineRenderer.enabled = false;
            if (objEmpty.activeSelf)
            {
                objEmpty.SetActive(false);
            }
            GameFactory.GetInstance().selectBallNum = -1;
            GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Choose_Ball").gameObject.SetActive(false);
            return;
        }
        lineRenderer.enabled = true;
        dashLineRenderer.enabled = true;
        //定义直线尺的射线
        ray = new Ray(goTransform.position, direction);
        // This first cast only moves lookObj and, under the TwentyThreeGame rule, chooses the
        // ball; the drawing loop below repeats the same cast.
        if (Physics.Raycast(ray.origin, direction, out hit, 3.0f))
        {
            lookObj.transform.position = hit.point;
            if (GameFactory.GetInstance().gamePlayModel.gameRule == GameRule.TwentyThreeGame) {
                if (hit.collider.tag.Equals("BallTrigger"))
                {
                    // The Ball component and its number come from the collider's parent, and the
                    // sprite name is built as ball_ plus that number.
                    GameFactory.GetInstance().selectBallNum = hit.collider.gameObject.transform.parent.GetComponent<Ball>().ballModel.ballNum;
                    GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Choose_Ball").gameObject.SetActive(true);
                    GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Choose_Ball").GetComponent<UISprite>().spriteName = "ball_" + hit.collider.gameObject.transform.parent.GetComponent<Ball>().ballModel.ballNum;
                }
                else {
                    GameFactory.GetInstance().selectBallNum = -1;
                    GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Choose_Ball").gameObject.SetActive(false);
                }
            }
        }
        else {
            GameFactory.GetInstance().selectBallNum = -1;
            GameFactory.GetInstance().gameUI.transform.Find("GameUI").Find("Choose_Ball").gameObject.SetActive(false);
        }
        nPoints = nReflections;
        //设置直线尺 实线父级坐标
        lineRenderer.SetVertexCount(nPoints);
        lineRenderer.SetPosition(0, goTransform.position);
        for (int i = 0; i <= nReflections; i++) {
            if (i == 0)
            {
                //球杆发射方向的射线检测
                //如果检测到了并且满足检测的精度
                if (Physics.Raycast(ray.origin, direction, out hit, 3.0f))
                {
                    // ballLight tracks the highlighted ball. When none is set, a hit ball is
                    // adopted. When the hit object differs, the old Halo is hidden and the new
                    // object is adopted only if it is a ball; otherwise ballLight keeps the old
                    // ball with its Halo off.
                    if (GameFactory.GetInstance().ballLight == null)
                    {
                        //检测到标签为球
                        if (hit.collider.tag.Equals("BallTrigger"))
                        {
                            //设定 光球 为检测到的球
                            GameFactory.GetInstance().ballLight = hit.collider.gameObject.transform.parent.gameObject;
                        }
                    }
                    else if (GameFactory.GetInstance().ballLight != hit.collider.gameObject.transform.parent.gameObject)
                    {
                        if (GameFactory.GetInstance().ballLight.transform.Find("Halo").gameObject.activeSelf)
                        {
                            GameFactory.GetInstance().ballLight.transform.Find("Halo").gameObject.SetActive(false);
                        }
                        if (hit.collider.tag.Equals("BallTrigger"))
                        {
                            GameFactory.GetInstance().ballLight = hit.collider.gameObject.transform.parent.gameObject;
                        }
                    }
                    // Vector from this object to the cue's Cue child; it serves as the incoming
                    // direction in both the ball and cushion cases.
                    inDirection = GameFactory.GetInstance().cueObj.transform.Find("Cue").position - transform.position;
                    //碰撞到的射击对象为 球  
                    if (hit.collider.tag.Equals("BallTrigger"))
                    {
                        objEmpty.SetActive(true);
                        objEmpty.transform.position = new Vector3(hit.point.x, Config.ballHigh, hit.point.z);

                        // Both Formula calls take the aim vector's x and z, the marker position
                        // and the hit ball's centre.
                        float md = Formula.v1xxMethod(inDirection.x, inDirection.z, 0, 0, objEmpty.transform.position.x, hit.transform.position.x, objEmpty.transform.position.z, hit.transform.position.z);
                        float mk = Formula.v1zzMethod(inDirection.x, inDirection.z, 0, 0, objEmpty.transform.position.x, hit.transform.position.x, objEmpty.transform.position.z, hit.transform.position.z);

                        // md and mk give the direction the cue ball leaves in after the contact;
                        // scaling by 5 extends the dashed line well past the ball.
                        inDirection = new Vector3(hit.point.x + md * 5, Config.ballHigh, hit.point.z + mk * 5);
                        if (GameFactory.GetInstance().ballLight != null &&
                            !GameFactory.GetInstance().ballLight.transform.Find("Halo").gameObject.activeSelf)
                        {
                            GameFactory.GetInstance().ballLight.transform.Find("Halo").gameObject.SetActive(true);
                        }
                    }
                    else if (hit.collider.tag.Equals("TableEdge"))
                    {
                        // Straight cushions get a fixed slope: 0 for TopCenter and BottomCenter,
                        // and negative infinity for the four side centres. A name that matches
                        // nothing leaves m at 0 and is treated like a top or bottom cushion.
                        objEmpty.SetActive(false);
                        float m = 0;
                        Vector3 v = Vector3.zero;
                        float indirectionX = 0;
                        float indirectionZ = 0;
                        if (hit.collider.gameObject.name.Equals("TopCenter"))
                        {
                            m = 0;
                            indirectionX = 0;
                            indirectionZ = -1.0f;
                        }
                        else if (hit.collider.gameObject.name.Equals("LeftTopCenter"))
                        {
                            m = float.NegativeInfinity;
                            indirectionX = -1.0f;
                            indirectionZ = 0;
                        }
                        else if (hit.collider.gameObject.name.Equals("LeftBottomCenter"))
                        {
                            m = float.NegativeInfinity;
                            indirectionX = -1.0f;
                            indirectionZ = 0;
                        }
                        else if (hit.collider.gameObject.name.Equals("RightTopCenter"))
                        {
                            m = float.NegativeInfinity;
                            indirectionX = 1.0f;
                            indirectionZ = 0;
                        }
                        else if (hit.collider.gameObject.name.Equals("RightBottomCenter"))
                        {
                            m = float.NegativeInfinity;
                            indirectionX = 1.0f;
                            indirectionZ = 0;
                        }
                        else if (hit.collider.gameObject.name.Equals("BottomCenter"))
                        {
                            m = 0;
                            indirectionX = 0;
                            indirectionZ = 1;
                        }
                        // Curved cushion pieces take their slope from Formula.arcCollidePoint,
                        // which receives the hit point, the aim vector and the arc type listed for
                        // each name.
                        if (hit.collider.gameObject.name.Equals("TopLeft"))
                        {
                            m = Formula.arcCollidePoint(hit.point.x, hit.point.z, inDirection.x, inDirection.z, TableEdgeType.ArcTopRight);
                        }
                        else if (hit.collider.gameObject.name.Equals("TopRight"))
                        {
                            m = Formula.arcCollidePoint(hit.point.x, hit.point.z, inDirection.x, inDirection.z, TableEdgeType.ArcTopLeft);
                        }
                        else if (hit.collider.gameObject.name.Equals("LeftTopLeft"))
                        {
                            m = Formula.arcCollidePoint(hit.point.x, hit.point.z, inDirection.x, inDirection.z, TableEdgeType.ArcLeftTopBottom);
                        }
                        else if (hit.collider.gameObject.name.Equals("LeftTopRight"))
                        {
                            m = Formula.arcCollidePoint(hit.point.x, hit.point.z, inDirection.x, inDirection.z, TableEdgeType.ArcLeftTopTop);
                        }
                        else if (hit.collider.gameObject.name.Equals("LeftBottomLeft"))
                        {
                            m = Formula.arcCollidePoint(hit.point.x, hit.point.z, inDirection.x, inDirection.z, TableEdgeType.ArcLeftBottomBottom);
                        }
                        else if (hit.collider.gameObject.name.Equals("LeftBottomRight"))
                        {
                            m = Formula.arcCollidePoint(hit.point.x, hit.point.z, inDirection.x, inDirection.z, TableEdgeType.ArcLeftBottomTop);
                        }
                        else if (hit.collider.gameObject.name.Equals("RightTopLeft"))
                        {
                            m = Formula.arcCollidePoint(hit.point.x, hit.point.z, inDirection.x, inDirection.z, TableEdgeType.ArcRightTopTop);
                        }
                        else if (hit.collider.gameObject.name.Equals("RightTopRight"))
                        {
                            m = Formula.arcCollidePoint(hit.point.x, hit.point.z, inDirection.x, inDirection.z, TableEdgeType.ArcRightTopBottom);
                        }
                        else if (hit.collider.gameObject.name.Equals("RightBottomLeft"))
                        {
                            m = Formula.arcCollidePoint(hit.point.x, hit.point.z, inDirection.x, inDirection.z, TableEdgeType.ArcRightBottomTop);
                        }
                        else if (hit.collider.gameObject.name.Equals("RightBottomRight"))
                        {
                            m = Formula.arcCollidePoint(hit.point.x, hit.point.z, inDirection.x, inDirection.z, TableEdgeType.ArcRightBottomBottom);
                        }
                        else if (hit.collider.gameObject.name.Equals("BottomLeft"))
                        {
                            m = Formula.arcCollidePoint(hit.point.x, hit.point.z, inDirection.x, inDirection.z, TableEdgeType.ArcBottomLeft);
                        }
                        else if (hit.collider.gameObject.name.Equals("BottomRight"))
                        {
                            m = Formula.arcCollidePoint(hit.point.x, hit.point.z, inDirection.x, inDirection.z, TableEdgeType.ArcBottomRight);
                        }

                        float x = 0.0f;
                        float z = 0.0f;
                        // For negative infinity, x is kept and z negated; for 0, x is negated and
                        // z kept. Both results are scaled by Config.e1.
                        if (m == float.NegativeInfinity)
                        {
                            x = Config.e1 * inDirection.x;
                            z = Config.e1 * -inDirection.z;
                        }
                        else if (m == 0)
                        {
                            x = Config.e1 * -inDirection.x;
                            z = Config.e1 * inDirection.z;
                        }
                        else
                        {
                            // With c = m/√(1+m²) and s = 1/√(1+m²), c² + s² = 1. The aim is
                            // rotated into the cushion's frame, its second component is negated,
                            // both are scaled by e1, and the result is rotated back. For example,
                            // m = 1 gives c = s ≈ 0.7071, and an aim of (1, 0) becomes (0, e1).
                            float mcosfu = m / Mathf.Sqrt(1 + m * m);
                            float msinfu = 1 / Mathf.Sqrt(1 + m * m);
                            float vcosfv = inDirection.x * msinfu + inDirection.z * mcosfu;
                            float vsinfv = inDirection.z * msinfu - inDirection.x * mcosfu;
                            float vx1 = Config.e1 * vcosfv;
                            float vy1 = -Config.e1 * vsinfv;
                            x = vx1 * msinfu - vy1 * mcosfu;
                            z = vx1 * mcosfu + vy1 * msinfu;
                        }

                        // The dashed line's end point lies three reflected-vector lengths past the
                        // contact.
                        inDirection = new Vector3(hit.point.x + x * 3, Config.ballHigh, hit.point.z + z * 3);
                        // A cushion hit drops the highlight, so no ball keeps its Halo.
                        if (GameFactory.GetInstance().ballLight != null)
                        {
                            if (GameFactory.GetInstance().ballLight.transform.Find("Halo").gameObject.activeSelf)
                            {
                                GameFactory.GetInstance().ballLight.transform.Find("Halo").gameObject.SetActive(false);
                            }
                            GameFactory.GetInstance().ballLight = null;
                        }
                    }
                    // Only with a single reflection does the vertex count grow to 2 here; vertex 1
                    // is then set to the contact point.
                    if (nReflections == 1)
                    {
                        lineRenderer.SetVertexCount(nPoints += 1);
                    }
                    lineRenderer.SetPosition(i + 1, hit.point);
                }
                else
                {
                    // With no hit within 3 units, the solid line keeps only its origin vertex, and
                    // the marker and highlight are cleared.
                    if (objEmpty.activeSelf)
                    {
                        objEmpty.SetActive(false);
                    }
                    if (GameFactory.GetInstance().ballLight != null)
                    {
                        if (GameFactory.GetInstance().ballLight.transform.Find("Halo").gameObject.activeSelf)
                        {
                            GameFactory.GetInstance().ballLight.transform.Find("Halo").gameObject.SetActive(false);
                        }
                        GameFactory.GetInstance().ballLight = null;
                    }
                }
            }
            else 
            {
                // Every later iteration repeats the first cast and draws the dashed segment from
                // the contact to the inDirection end point, unless the ray ends on a Hole or
                // Pocket.
                if (Physics.Raycast(ray.origin, direction, out hit, 3.0f))
                {
                    if (!hit.collider.tag.Equals("Hole") && !hit.collider.tag.Equals("Pocket"))
                    {
                        // nPoints > 1 holds only when the first iteration added the contact
                        // vertex.
                        if (nPoints > 1)
                        {
                            dashLineRenderer.enabled = true;
                            // Setting one vertex and then two rebuilds the dashed line with
                            // exactly the contact point and the end point.
                            dashLineRenderer.SetVertexCount(1);
                            dashLineRenderer.SetPosition(0, hit.point);
                            dashLineRenderer.SetVertexCount(2);
                            dashLineRenderer.SetPosition(1, new Vector3(inDirection.x, Config.ballHigh, inDirection.z));
                        }
                    }
                    else {
                        dashLineRenderer.enabled = false;
                    }
                }
                else {
                    dashLineRenderer.enabled = false;
                }
            }
        }
    }
}
