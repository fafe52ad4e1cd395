using UnityEngine;

/// <summary>
/// Geometry shared by the bow and the stickman's legs.
/// </summary>
public static class GamePlayProcess
{
    /// <summary>
    /// Mirrors a radian angle across the vertical axis: atan2(sin a, -cos a), which is pi - a
    /// brought into (-pi, pi]. A pull towards the lower left, -3pi/4, gives -pi/4.
    /// </summary>
    public static float CaculateAngle(float angle)
    {
        float mirrored = Mathf.Atan2(Mathf.Sin(angle), -Mathf.Cos(angle));
        // atan2 of (-0, negative) is -pi; the range is (-pi, pi].
        return mirrored <= -Mathf.PI ? Mathf.PI : mirrored;
    }

    /// <summary>
    /// One of the two points where the circle (x1, y1, r1) meets the circle (x2, y2, r2): seen
    /// from the first centre towards the second, isRight picks the point on the right, false the
    /// one on the left. The bow's drawing arm and the legs pass true or false by facing, so the
    /// elbow and the knees bend the right way. Where the circles do not meet it returns the point
    /// on the line of the centres at the chord's distance: with the equal radii the callers pass,
    /// the midpoint.
    /// </summary>
    public static Vector2 FindCircleIntersection(float x1, float y1, float r1, float x2, float y2, float r2, bool isRight)
    {
        float dx = x2 - x1;
        float dy = y2 - y1;
        float d = Mathf.Sqrt(dx * dx + dy * dy);
        // a is the distance from the first centre to the chord, h half the chord's length.
        float a = (r1 * r1 - r2 * r2 + d * d) / (2 * d);
        float h2 = r1 * r1 - a * a;
        float h = 0;
        if (h2 > 0)
        {
            h = Mathf.Sqrt(h2);
        }
        float px = x1 + a * dx / d;
        float py = y1 + a * dy / d;
        if (isRight)
        {
            return new Vector2(px + h * dy / d, py - h * dx / d);
        }
        return new Vector2(px - h * dy / d, py + h * dx / d);
    }
}
