using UnityEngine;

/// <summary>
/// Geometry for the rope's corner wrapping (RopeMover, NodeList) and the shape corner normals
/// (Triangulator).
/// </summary>
public static class GameMath
{
    /// <summary>
    /// The unit normal of the line a→b on the side away from c. Example: a=(0,0), b=(1,0) and
    /// c=(0,1) give (0,-1). When c lies on the line, the left-hand normal of a→b is returned.
    /// </summary>
    public static Vector2 GetNormal(Vector2 a, Vector2 b, Vector2 c)
    {
        var dir = b - a;
        var normal = new Vector2(-dir.y, dir.x).normalized;
        return Vector2.Dot(normal, c - a) > 0f ? -normal : normal;
    }

    /// <summary>
    /// Turns a wrap normal to the side of the corner's outward surface normal when the two point
    /// apart, so a rope lying along a surface is wrapped from the outside.
    /// </summary>
    public static Vector2 FixNormal(Vector2 normal, Vector2 surfaceNormal)
    {
        return Vector2.Dot(normal, surfaceNormal) < 0f ? -normal : normal;
    }

    /// <summary>
    /// True when p is inside the triangle or on its edges, for either winding.
    /// </summary>
    public static bool DoesTriangleContains(Vector2 t1, Vector2 t2, Vector2 t3, Vector2 p)
    {
        var d1 = Cross(t2 - t1, p - t1);
        var d2 = Cross(t3 - t2, p - t2);
        var d3 = Cross(t1 - t3, p - t3);
        var hasNegative = d1 < 0f || d2 < 0f || d3 < 0f;
        var hasPositive = d1 > 0f || d2 > 0f || d3 > 0f;
        return !(hasNegative && hasPositive);
    }

    /// <summary>
    /// The unsigned angle in degrees (0 to 180) between t1→t2 and t1→p.
    /// </summary>
    public static float AngleBetweenLineAndPoint(Vector2 t1, Vector2 t2, Vector2 p)
    {
        return Mathf.Abs(Vector2.SignedAngle(t2 - t1, p - t1));
    }

    private static float Cross(Vector2 a, Vector2 b)
    {
        return a.x * b.y - a.y * b.x;
    }
}
