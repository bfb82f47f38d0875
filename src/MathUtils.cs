using System;
using UnityEngine;

/// <summary>
/// Plane math for the battle: positions are x/y (z is ignored), angles are in degrees.
/// </summary>
public static class MathUtils
{
    public static float Distance(Vector3 a, Vector3 b)
    {
        float dx = a.x - b.x;
        float dy = a.y - b.y;
        return (float)Math.Sqrt(dx * dx + dy * dy);
    }

    public static float Cos(float degree)
    {
        return (float)Math.Cos(degree * Math.PI / 180);
    }

    public static float Sin(float degree)
    {
        return (float)Math.Sin(degree * Math.PI / 180);
    }

    /// <summary>True when p lies inside triangle abc or on its edge, whichever way the corners turn.</summary>
    public static bool IsInTriangle(Vector2 p, Vector3 a, Vector3 b, Vector3 c)
    {
        float d1 = Cross(p, a, b);
        float d2 = Cross(p, b, c);
        float d3 = Cross(p, c, a);
        bool hasNegative = d1 < 0 || d2 < 0 || d3 < 0;
        bool hasPositive = d1 > 0 || d2 > 0 || d3 > 0;
        return !(hasNegative && hasPositive);
    }

    private static float Cross(Vector2 p, Vector3 a, Vector3 b)
    {
        return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
    }

    /// <summary>1 if bit number bit of value is set, else 0.</summary>
    public static int BitTest(uint value, int bit)
    {
        return (int)((value >> bit) & 1);
    }

    public static bool CheckInRect(Vector3 pos, float minX, float minY, float maxX, float maxY)
    {
        return pos.x >= minX && pos.x <= maxX && pos.y >= minY && pos.y <= maxY;
    }
}
