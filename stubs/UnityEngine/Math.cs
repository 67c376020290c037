// Stand-in for the Unity engine: vectors, turns about the vertical axis, colours and numbers.
using System;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new Vector3(0, 1, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();
    internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

    public void Set(float newX, float newY, float newZ) => (x, y, z) = (newX, newY, newZ);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

// Only turns about the vertical axis; the default faces +z.
public struct Quaternion
{
    float yaw;

    /// <summary>
    /// Only the horizontal direction counts here and the y of forward is dropped, unlike Unity,
    /// which also pitches the rotation.
    /// </summary>
    public static Quaternion LookRotation(Vector3 forward) =>
        new Quaternion { yaw = (float)Math.Atan2(forward.x, forward.z) };

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        float sin = (float)Math.Sin(q.yaw), cos = (float)Math.Cos(q.yaw);
        return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

    public static Color clear => default;
    public static Color white => new Color(1, 1, 1, 1);
    public static Color red => new Color(1, 0, 0, 1);
    public static Color black => new Color(0, 0, 0, 1);

    public static Color Lerp(Color a, Color b, float t)
    {
        t = Math.Clamp(t, 0f, 1f);
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
}

public static class Mathf
{
    public const float Infinity = float.PositiveInfinity;
    public static float Round(float f) => (float)Math.Round(f);
}

public static class Random
{
    static readonly System.Random random = new System.Random();
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}
