/*
 * Offers two point-in-shape tests on the table plane: one against a thin triangle fanned out from
 * a transform, one against a rectangle laid out from a transform's rotation. Both build their
 * corners in world space and then compare only x and z, ignoring height. One shared instance is
 * created on the first GetInstance call.
 */
using UnityEngine;
/// <summary>
/// 探测玩家输入的方向是否接触桌面正方形或包含球的三角形的探测类
/// </summary>
public class SectorDetector {

    private static SectorDetector instance;
    public SectorDetector() { }
    public static SectorDetector GetInstance()
    {
        if (instance==null)
        {
            instance = new SectorDetector();
        }
        return instance;
    }
    /// <summary>
    /// 是否接触三角形
    /// </summary>
    /// <param name="_target">物体</param>
    /// <param name="_own">本体</param>
    /// <param name="_distance">前进距离</param>
    /// <param name="_angle">旋转角度</param>
    public bool isMeetBallTriangle(Transform _target,Transform _own,float _distance,float _angle)
    {
        // The apex is _own. The other two corners lie _distance along _own's local x axis, one at
        // its current yaw and one at yaw minus _angle; -0.5 and -20 put them 0.5 along negative x,
        // 20 degrees apart.
        Vector3 originDirection = new Vector3(1, 0, 0);
        Quaternion rotationStr = _own.rotation;
        Vector3 v2 = _own.position + rotationStr * originDirection * _distance;
        Quaternion rotationEnd = Quaternion.Euler(_own.rotation.eulerAngles.x, _own.rotation.eulerAngles.y-_angle, _own.rotation.eulerAngles.z);
        Vector3 v3 = _own.position + rotationEnd * originDirection * _distance;
        if (IsINTriangle(_target.position,_own.position,v3,v2))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Shoelace formula for the area of a triangle from three xz points, made non-negative.
    /// </summary>
    private float TriangleArea(float v0x, float v0y, float v1x, float v1y, float v2x, float v2y)
    {
        return Mathf.Abs((v0x * v1y + v1x * v2y + v2x * v0y - v1x * v0y - v2x * v1y - v0x * v2y) / 2);
    }
    private bool IsINTriangle(Vector3 point, Vector3 v0,  Vector3 v1,  Vector3 v2)
    {
        float x = point.x;
        float y = point.z;
        float x0 = v0.x;
        float y0 = v0.z;
        float x1 = v1.x;
        float y1 = v1.z;
        float x2 = v2.x;
        float y2 = v2.z;
        // The point is inside when its three sub-triangles add up to the whole area, within 0.01.
        // Example: corners (0,0), (1,0) and (0,1) have area 0.5; the point (0.2,0.2) gives 0.1 +
        // 0.1 + 0.3 = 0.5, so it is inside.
        float s = TriangleArea(x0, y0, x1, y1, x2, y2);
        float s1 = TriangleArea(x0, y0, x1, y1, x, y) + TriangleArea(x0, y0, x, y, x2, y2) + TriangleArea(x, y, x1, y1, x2, y2);
        if (Mathf.Abs(s - s1)<=0.01f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否接触矩形
    /// </summary>
    /// <param name="_target">物体</param>
    /// <param name="_own">本体</param>
    /// <param name="_aboutDis">左右距离</param>
    /// <param name="_endDis">前方距离</param>
    public bool IsMeetBallRectangle(Transform _target, Transform _own, float _aboutDis, float _endDis)
    {
        // Corners lie _aboutDis to either side along _own's local x, then _endDis along its local
        // forward. A negative _endDis lays the rectangle behind _own, and a negative _aboutDis
        // only swaps the two sides.
        Quaternion rot = _own.rotation;
        Vector3 leftShort = _own.position + rot * Vector3.left * _aboutDis;
        Vector3 rightShort = _own.position + rot * Vector3.right * _aboutDis;
        Vector3 leftEnd = leftShort + rot * Vector3.forward * _endDis;
        Vector3 rightEnd = rightShort + rot * Vector3.forward * _endDis;
        Vector3 target = _target.position;
        if (IsINRect(target,leftEnd,rightEnd,rightShort,leftShort))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Two-dimensional cross product of (p1 - p0) and (p2 - p0); its sign tells which side of the
    /// line through p0 and p2 the point p1 is on, and zero means on it.
    /// </summary>
    private float Multiply(float p1x, float p1y, float p2x, float p2y, float p0x, float p0y)
    {
        return ((p1x - p0x) * (p2y - p0y) - (p2x - p0x) * (p1y - p0y));
    }
    private bool IsINRect(Vector3 point, Vector3 v0, Vector3 v1, Vector3 v2,Vector3 v3)
    {
        float x = point.x;
        float y = point.z;
        float x0 = v0.x;
        float y0 = v0.z;
        float x1 = v1.x;
        float y1 = v1.z;
        float x2 = v2.x;
        float y2 = v2.z;
        float x3 = v3.x;
        float y3 = v3.z;
        // Inside, borders included, when the point is between edges v0-v1 and v3-v2 and also
        // between edges v3-v0 and v2-v1. Each pair gives opposite signs or zero, for either
        // winding of the corners.
        if ((Multiply(x, y, x0, y0, x1, y1) * Multiply(x, y, x3, y3, x2, y2) <= 0) && (Multiply(x, y, x3, y3, x0, y0) * Multiply(x, y, x2, y2, x1, y1) <= 0))
        {
            return true;
        }
        return false;
    }
}
