// Tests of Formula (src/Formula.cs): ball-ball collisions, spin at collision, pocket-jaw arc slope.
using UnityEngine;
using Xunit;

public class FormulaTests
{
    const float Tol = 1e-4f;

    // post-collision (v1, v2) for balls at (x1, z1), (x2, z2)
    static (Vector3, Vector3) Hit(float v1x, float v1z, float v2x, float v2z, float x1, float z1, float x2, float z2)
    {
        return (new Vector3(Formula.v1xxMethod(v1x, v1z, v2x, v2z, x1, x2, z1, z2), 0, Formula.v1zzMethod(v1x, v1z, v2x, v2z, x1, x2, z1, z2)),
                new Vector3(Formula.v2xxMethod(v1x, v1z, v2x, v2z, x1, x2, z1, z2), 0, Formula.v2zzMethod(v1x, v1z, v2x, v2z, x1, x2, z1, z2)));
    }

    [Fact]
    public void HeadOnHitStopsStrikerAndPassesItsSpeed()
    {
        var (a, b) = Hit(2f, 0, 0, 0, 0, 0, Config.ballDiameter, 0);
        Assert.Equal(0f, a.x, Tol);
        Assert.Equal(0f, a.z, Tol);
        Assert.Equal(2f, b.x, Tol);
        Assert.Equal(0f, b.z, Tol);
    }

    [Fact]
    public void GlancingHitSplitsAtRightAnglesAndKeepsMomentum()
    {
        // line of centres at 30° to the path
        float d = Config.ballDiameter;
        var (a, b) = Hit(1.5f, 0, 0, 0, 0, 0, d * Mathf.Cos(0.5236f), d * Mathf.Sin(0.5236f));
        Assert.Equal(0f, Vector3.Dot(a, b), Tol);
        Assert.Equal(1.5f, a.x + b.x, Tol);
        Assert.Equal(0f, a.z + b.z, Tol);
        Assert.Equal(1.5f * 1.5f, a.x * a.x + a.z * a.z + b.x * b.x + b.z * b.z, Tol);
        Assert.True(b.z > 0 && a.z < 0);
    }

    [Fact]
    public void BallsAtRestStayAtRest()
    {
        var (a, b) = Hit(0, 0, 0, 0, 0, 0, Config.ballDiameter, 0);
        Assert.Equal(Vector3.zero, a);
        Assert.Equal(Vector3.zero, b);
        // separating balls do not exchange
        (a, b) = Hit(-1f, 0, 0, 0, 0, 0, Config.ballDiameter, 0);
        Assert.Equal(-1f, a.x, Tol);
        Assert.Equal(0f, b.x, Tol);
    }

    [Fact]
    public void SpinAtCollisionFollowsOrDraws()
    {
        // no spin: same as the plain collision
        var m1 = new BallModel { lineDirection = new Vector3(2f, 0, 0) };
        var m2 = new BallModel();
        Formula.v1AngularMethod(2f, 0, 0, 0, 0, Config.ballDiameter, 0, 0, m1, m2);
        Assert.Equal(0f, m1.lineDirection.x, Tol);
        Assert.Equal(2f, m2.lineDirection.x, Tol);

        // back spin (positive slip) pulls the striker back, top spin carries it on
        m1 = new BallModel { angularVertical = 20f };
        m2 = new BallModel();
        Formula.v1AngularMethod(2f, 0, 0, 0, 0, Config.ballDiameter, 0, 0, m1, m2);
        Assert.True(m1.lineDirection.x < 0);
        Assert.Equal(2f, m2.lineDirection.x, Tol);
        Assert.Equal(0f, m1.angularVertical);

        m1 = new BallModel { angularVertical = -20f };
        Formula.v1AngularMethod(2f, 0, 0, 0, 0, Config.ballDiameter, 0, 0, m1, new BallModel());
        Assert.True(m1.lineDirection.x > 0);
    }

    [Fact]
    public void SlidingBallSettlesIntoRolling()
    {
        // stun shot: no rotation at the start
        var m = new BallModel { lineDirection = new Vector3(2f, 0, 0) };
        m.angularVertical = 2f / (Config.ballDiameter / 2) * 180f / 3.1415926f * Config.fixTime;
        for (int i = 0; i < 200 && m.angularVertical != 0; i++)
            Formula.dragAngularSpeed(m);
        Assert.Equal(0f, m.angularVertical);
        Assert.Equal(2f * 5 / 7, m.lineDirection.x, 0.05f);
    }

    [Fact]
    public void JawArcSlope()
    {
        // LeftTop corner pocket, jaw at the +z end of the top rail (x = 1.3): arc centre (1.32, 0.57)
        float cx = 1.32f, cz = 0.57f, r = 0.02f + Config.ballDiameter / 2;
        // ball coming straight at the centre from 45° toward the pocket: tangent slope 1
        float m = Formula.arcCollidePoint(cx - 0.1f, cz + 0.1f, 1f, -1f, TableEdgeType.ArcTopLeft);
        Assert.Equal(1f, m, 1e-3f);
        // already overlapping: the contact point is found back along the path
        m = Formula.arcCollidePoint(cx - r * 0.5f, cz + r * 0.5f, 1f, -1f, TableEdgeType.ArcTopLeft);
        Assert.Equal(1f, m, 1e-3f);
        // on the straight part of the rail: the straight-rail value
        Assert.Equal(float.PositiveInfinity, Formula.arcCollidePoint(1.2715f, 0.3f, 1f, 0, TableEdgeType.ArcTopLeft));
    }
}
