/*
 * Ball physics for each fixed step: equal-mass collisions along the line of centres, follow and
 * draw when balls meet, sliding friction until pure rolling, the spin axis, and the tangent of the
 * rounded pocket jaws. Spin is held in degrees per step and converted to speed at the ball's
 * surface through the radius and Config.fixTime, using rollAngle and surface. startAngularSpeed
 * reads the cue ball and strike point from GameFactory and finishes by calling angularRotaton.
 * v1AngularMethod calls the four velocity methods and then rollOut for each ball. The decimal
 * helpers work through System.Decimal only for finite values under 1e20 and use plain float
 * arithmetic otherwise.
 */
using System;
using UnityEngine;

/// <summary>
/// 球的碰撞与旋转公式：等质量球沿连心线的弹性碰撞、袋口弧形库边的切线斜率、加塞与滑动，
/// 以及两端客户端保持一致的十进制运算。
/// 旋转量单位为“度/物理步”：angularVerticalTotal 为实际上下转速，angularVertical 为相对纯滚动的滑动量
/// （滚动角 - 实际转速，0 为纯滚动，正为低杆/定杆，负为高杆），angularHorizontal 为左右塞（正为右塞）。
/// </summary>
public static class Formula
{
    //库边内沿（OnClick.strikeCameraMove 的 x = ±1.3, z = ±0.65）、袋口弧半径、弧心沿库边离洞心的距离
    private const float railX = 1.3f;
    private const float railZ = 0.65f;
    private const float jawRadius = 0.02f;
    private const float cornerJaw = 0.1f;
    private const float middleJaw = 0.065f;
    //加塞：最高点/最低点击球时转速与自然滚动之比的增量，左右塞上限（库边塞公式按 |h|/30 设计）
    private const float topSpin = 1f;
    private const float drawSpin = 2.25f;
    private const float maxSideSpin = 45f;
    private const float gravity = 9.8f;
    //速度保留位数，同 Config.vecScale
    private const int retainDigits = 4;

    /// <summary>
    /// xz 平面上的速率
    /// </summary>
    public static float lineSpeed(Vector3 v)
    {
        return Mathf.Sqrt(v.x * v.x + v.z * v.z);
    }

    //连心线（1 指向 2）上相互接近的相对速度；分开或重合时为 0，不交换
    private static double approach(float v1x, float v1z, float v2x, float v2z, float x1, float x2, float z1, float z2, out double nx, out double nz)
    {
        // n is the unit vector from ball 1 to ball 2. Example: ball 1 at x=0 moving (1,0) and ball
        // 2 resting at x=0.057 give n=(1,0) and p=1.
        double dx = (double)x2 - x1, dz = (double)z2 - z1;
        double d = Math.Sqrt(dx * dx + dz * dz);
        nx = d > 0 ? dx / d : 0;
        nz = d > 0 ? dz / d : 0;
        double p = ((double)v1x - v2x) * nx + ((double)v1z - v2z) * nz;
        // p ≤ 0 means the balls are moving apart, and equal centres give n=0; in both cases p is
        // 0, so callers leave the velocities unchanged.
        return p > 0 ? p : 0;
    }

    /// <summary>
    /// 等质量弹性碰撞：连心线方向分量互换，切向分量不变。v1xx/v1zz 为撞击球碰后速度，v2xx/v2zz 为被撞球
    /// </summary>
    public static float v1xxMethod(float v1x, float v1z, float v2x, float v2z, float x1, float x2, float z1, float z2)
    {
        // Each of the four methods recomputes the same p. In the example above, v1 - p·n stops
        // ball 1 at (0,0), and v2 + p·n gives ball 2 (1,0).
        double nx, nz, p = approach(v1x, v1z, v2x, v2z, x1, x2, z1, z2, out nx, out nz);
        return (float)(v1x - p * nx);
    }

    public static float v1zzMethod(float v1x, float v1z, float v2x, float v2z, float x1, float x2, float z1, float z2)
    {
        double nx, nz, p = approach(v1x, v1z, v2x, v2z, x1, x2, z1, z2, out nx, out nz);
        return (float)(v1z - p * nz);
    }

    public static float v2xxMethod(float v1x, float v1z, float v2x, float v2z, float x1, float x2, float z1, float z2)
    {
        double nx, nz, p = approach(v1x, v1z, v2x, v2z, x1, x2, z1, z2, out nx, out nz);
        return (float)(v2x + p * nx);
    }

    public static float v2zzMethod(float v1x, float v1z, float v2x, float v2z, float x1, float x2, float z1, float z2)
    {
        double nx, nz, p = approach(v1x, v1z, v2x, v2z, x1, x2, z1, z2, out nx, out nz);
        return (float)(v2z + p * nz);
    }

    /// <summary>
    /// 带旋转的碰撞：先按弹性碰撞交换速度，旋转不受碰撞影响；随后每个球滑到纯滚动，
    /// 滑动量的 2/7 沿原方向加减（高杆跟进、低杆回拉），两球都改为纯滚动，左右塞保留
    /// </summary>
    public static void v1AngularMethod(float v1x, float v1z, float v2x, float v2z, float x1, float x2, float z1, float z2, BallModel m1, BallModel m2)
    {
        // The new velocities come from the plain collision, and spin only shifts them afterwards
        // in rollOut.
        Vector3 u1 = new Vector3(v1xxMethod(v1x, v1z, v2x, v2z, x1, x2, z1, z2), 0, v1zzMethod(v1x, v1z, v2x, v2z, x1, x2, z1, z2));
        Vector3 u2 = new Vector3(v2xxMethod(v1x, v1z, v2x, v2z, x1, x2, z1, z2), 0, v2zzMethod(v1x, v1z, v2x, v2z, x1, x2, z1, z2));
        m1.lineDirection = rollOut(m1, new Vector3(v1x, 0, v1z), u1);
        m2.lineDirection = rollOut(m2, new Vector3(v2x, 0, v2z), u2);
    }

    private static Vector3 rollOut(BallModel model, Vector3 before, Vector3 after)
    {
        float speed = lineSpeed(before);
        if (speed > 0)
        {
            // surface(angularVertical) is the slip speed. Taking 2/7 of it off along the incoming
            // direction pulls a draw ball (positive) back and pushes a follow ball (negative) on.
            // A ball that was still gets no shift.
            after -= before / speed * (2f / 7f * surface(model.angularVertical));
        }
        // The ball leaves rolling purely. angularHorizontal is not touched, but angularSpeed is
        // set to the rolling rate alone.
        model.angularVertical = 0;
        model.angularVerticalTotal = rollAngle(lineSpeed(after));
        model.angularSpeed = model.angularVerticalTotal;
        return after;
    }

    //纯滚动时每步转过的角度（与 Ball.cs 的写法一致，便于精确比较）
    private static float rollAngle(float speed)
    {
        // With radius 0.0285 and a 0.02 step, 1 m/s is about 2010°/s, or 40.2° per step; surface
        // maps this back to about 1 m/s.
        return speed / (Config.ballDiameter / 2) * 180f / 3.1415926f * Config.fixTime;
    }

    //度/步 → 球面线速度
    private static float surface(float angle)
    {
        return angle * Mathf.PI / 180 / Config.fixTime * (Config.ballDiameter / 2);
    }

    /// <summary>
    /// 出杆加塞：按 GameFactory.rotateBallPos（打点偏离球心，±radius*radiusMultiple）给白球上下转速和左右塞
    /// </summary>
    public static void startAngularSpeed(Vector3 lineDirection)
    {
        BallModel model = GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel;
        Vector3 pos = GameFactory.GetInstance().rotateBallPos;
        float range = Config.radius * Config.radiusMultiple;
        // up is the strike height as a value from -1 to 1, with a range of 120.
        float up = Mathf.Clamp(pos.y / range, -1f, 1f);
        float roll = rollAngle(lineSpeed(lineDirection));
        // Example at 1 m/s (roll ≈ 40.2): pos.y=120 gives a total of 80.4 and angularVertical
        // -40.2 (follow). pos.y=-60 gives a total of about -5.0 and angularVertical about 45.2
        // (draw).
        model.angularVerticalTotal = roll * (1 + up * (up > 0 ? topSpin : drawSpin));
        model.angularVertical = roll - model.angularVerticalTotal;
        model.angularHorizontal = Mathf.Clamp(pos.x / range, -1f, 1f) * maxSideSpin;
        model.angularSpeed = Mathf.Sqrt(model.angularVerticalTotal * model.angularVerticalTotal + model.angularHorizontal * model.angularHorizontal);
        angularRotaton(model, lineDirection, model.angularHorizontal, model.angularVerticalTotal);
    }

    /// <summary>
    /// 滑动阶段：台面滑动摩擦使球速减、转速向滚动靠拢（滑动量每步减 3.5μg·dt），到纯滚动时 angularVertical 归 0
    /// </summary>
    public static void dragAngularSpeed(BallModel model)
    {
        float speed = lineSpeed(model.lineDirection);
        Vector3 dir = speed > 0 ? new Vector3(model.lineDirection.x / speed, 0, model.lineDirection.z / speed) : Vector3.zero;
        float spin = surface(model.angularVerticalTotal);
        float slip = speed - spin;
        // step is 0.2×9.8×0.02 = 0.0392 m/s. Sliding lowers the speed by one step and raises the
        // spin's surface speed by 2.5 steps, so the slip closes by 3.5 steps.
        float step = Config.slideTableFriction * gravity * Config.fixTime;
        bool rolling = Mathf.Abs(slip) <= 3.5f * step;
        if (rolling)
        {
            // Once within one step of rolling, both values take the 5:2 weighted mean.
            speed = spin = (5 * speed + 2 * spin) / 7;
        }
        else
        {
            float s = slip > 0 ? 1 : -1;
            // Example: a stun shot at 1 m/s with no spin has slip 1, so the speed becomes 0.9608
            // and the spin 0.098.
            speed -= s * step;
            spin += s * 2.5f * step;
        }
        // Strong draw can push the speed below zero. Flipping direction, speed and spin together
        // sends the ball back with the same slip relation.
        if (speed < 0)
        {
            dir = -dir;
            speed = -speed;
            spin = -spin;
        }
        model.lineDirection = dir * speed;
        model.angularVerticalTotal = rolling ? rollAngle(speed) : rollAngle(spin);
        // While sliding, this holds the rolling angle minus the actual rate, with the same sign as
        // in startAngularSpeed.
        model.angularVertical = rolling ? 0 : rollAngle(speed) - model.angularVerticalTotal;
        model.angularSpeed = Mathf.Sqrt(model.angularVerticalTotal * model.angularVerticalTotal + model.angularHorizontal * model.angularHorizontal);
    }

    /// <summary>
    /// 转轴：前进方向的水平垂线（同 Ball.power）按上下转速，加上竖直轴按左右塞，合成后归一
    /// </summary>
    public static void angularRotaton(BallModel model, Vector3 lineDirection, float angularHorizontal, float angularVerticalTotal)
    {
        float len = lineSpeed(lineDirection);
        // The horizontal perpendicular is scaled by the vertical rate; for example, moving +x
        // gives (0, 0, -total). With no motion and no spin, angularRotate keeps its previous
        // value.
        Vector3 axis = len > 0 ? new Vector3(lineDirection.z / len, 0, -lineDirection.x / len) * angularVerticalTotal : Vector3.zero;
        axis.y = angularHorizontal;
        if (axis.x != 0 || axis.y != 0 || axis.z != 0)
        {
            model.angularRotate = axis.normalized;
        }
    }

    /// <summary>
    /// 袋口弧形库边在碰撞点的切线斜率 dz/dx。弧心在库边内沿外 jawRadius、沿库边离洞心 cornerJaw/middleJaw；
    /// 碰撞点取球心沿 (vx, vz) 的直线第一次距弧心 jawRadius + 球半径 处；落在直库段时返回直库的值
    /// （沿 z 的库 PositiveInfinity，沿 x 的库 0）
    /// </summary>
    public static float arcCollidePoint(float x, float z, float vx, float vz, TableEdgeType tableEdgeType)
    {
        //hx,hz 洞心；alongX 弧所在库沿 x（长库）；side 弧心相对洞心沿库边的方向（直库段在这一侧）
        float hx = 0, hz = 0, w = cornerJaw, side = 1;
        bool alongX = true;
        switch (tableEdgeType)
        {
            case TableEdgeType.ArcTopLeft: hx = Config.leftTopHoleX; hz = Config.leftTopHoleZ; alongX = false; side = -1; break;
            case TableEdgeType.ArcTopRight: hx = Config.RightTopHoleX; hz = Config.RightTopHoleZ; alongX = false; break;
            case TableEdgeType.ArcBottomLeft: hx = Config.leftBottomHoleX; hz = Config.leftBottomHoleZ; alongX = false; side = -1; break;
            case TableEdgeType.ArcBottomRight: hx = Config.RightBottomHoleX; hz = Config.RightBottomHoleZ; alongX = false; break;
            case TableEdgeType.ArcLeftTopTop: hx = Config.leftTopHoleX; hz = Config.leftTopHoleZ; side = -1; break;
            case TableEdgeType.ArcLeftTopBottom: hx = Config.leftCenterHoleX; hz = Config.leftCenterHoleZ; w = middleJaw; break;
            case TableEdgeType.ArcLeftBottomTop: hx = Config.leftCenterHoleX; hz = Config.leftCenterHoleZ; w = middleJaw; side = -1; break;
            case TableEdgeType.ArcLeftBottomBottom: hx = Config.leftBottomHoleX; hz = Config.leftBottomHoleZ; break;
            case TableEdgeType.ArcRightTopTop: hx = Config.RightTopHoleX; hz = Config.RightTopHoleZ; side = -1; break;
            case TableEdgeType.ArcRightTopBottom: hx = Config.RightCenterHoleX; hz = Config.RightCenterHoleZ; w = middleJaw; break;
            case TableEdgeType.ArcRightBottomTop: hx = Config.RightCenterHoleX; hz = Config.RightCenterHoleZ; w = middleJaw; side = -1; break;
            case TableEdgeType.ArcRightBottomBottom: hx = Config.RightBottomHoleX; hz = Config.RightBottomHoleZ; break;
        }
        // On a long rail the arc centre sits w from the hole along x and 0.02 outside the cushion
        // in z; on a short rail the axes swap.
        float cx = alongX ? hx + side * w : (hx < 0 ? -1 : 1) * (railX + jawRadius);
        float cz = alongX ? (hz < 0 ? -1 : 1) * (railZ + jawRadius) : hz + side * w;
        float dx = x - cx, dz = z - cz;
        float r = jawRadius + Config.ballDiameter / 2;
        float vv = vx * vx + vz * vz, dv = dx * vx + dz * vz;
        float disc = dv * dv - vv * (dx * dx + dz * dz - r * r);
        // This takes the smaller root of |d + s·v| = r, the first touch along the path, which is
        // negative if the ball is already within r. A miss or a still ball keeps the current
        // offset.
        if (vv > 0 && disc >= 0)
        {
            float s = (-dv - Mathf.Sqrt(disc)) / vv;
            dx += s * vx;
            dz += s * vz;
        }
        if ((alongX ? dx : dz) * side > 0)
        {
            return alongX ? 0 : float.PositiveInfinity;
        }
        if (dz == 0)
        {
            return float.PositiveInfinity;
        }
        // The tangent is perpendicular to (dx, dz). Example for ArcLeftTopTop: centre (1.22,
        // 0.67), r=0.0485; a ball at (1.24, 0.60) moving (0,1) gives s≈0.0258, offset (0.02,
        // -0.0442) and slope ≈0.453.
        return -dx / dz;
    }

    /// <summary>
    /// 速度保留 retainDigits 位小数（十进制四舍五入），两端每步从同样的数开始
    /// </summary>
    public static float retainDecimal(float f)
    {
        // Midpoints round away from zero, so a value that converts to 0.12345 becomes 0.1235.
        return exact(f) ? (float)decimal.Round((decimal)f, retainDigits, MidpointRounding.AwayFromZero) : f;
    }

    public static float decimalAdd(float a, float b)
    {
        return exact(a) && exact(b) ? (float)((decimal)a + (decimal)b) : a + b;
    }

    public static float decimalSub(float a, float b)
    {
        return exact(a) && exact(b) ? (float)((decimal)a - (decimal)b) : a - b;
    }

    public static float decimalDivide(float a, float b)
    {
        float q = a / b;
        // The float quotient comes first, so a divisor near zero or an oversized result falls back
        // to it.
        return exact(a) && exact(q) && Math.Abs(b) > 1e-20f ? (float)((decimal)a / (decimal)b) : q;
    }

    public static float doubleAdd(float a, float b)
    {
        return (float)((double)a + b);
    }

    public static float doubleSub(float a, float b)
    {
        return (float)((double)a - b);
    }

    //decimal 能表示的有限值（NaN、无穷按 float 运算）
    private static bool exact(float f)
    {
        // NaN fails this comparison, so NaN and infinities use float arithmetic.
        return Math.Abs(f) < 1e20f;
    }
}
