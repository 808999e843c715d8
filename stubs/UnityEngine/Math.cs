// Stand-in for the Unity engine's value types: vectors, rotations, colours, rectangles and random numbers.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y) : this(x, y, 0) { }

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public void Normalize()
    {
        var length = (float)Math.Sqrt(x * x + y * y + z * z);
        this = length > 1e-5f ? new Vector3(x / length, y / length, z / length) : default;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion identity => default;
    /// <summary>
    /// Unity's eulerAngles gives each angle back within 0 to 360, but here the angles are kept
    /// exactly as passed, so -90 stays -90.
    /// </summary>
    public static Quaternion Euler(Vector3 euler) => new() { eulerAngles = euler };
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color green => new(0, 1, 0);
    public static Color red => new(1, 0, 0);

    public static Color Lerp(Color from, Color to, float t)
    {
        t = Math.Clamp(t, 0, 1);
        return new(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }
}

public static class Mathf
{
    public const float Rad2Deg = (float)(180 / Math.PI);
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
}

// GUI rectangles count from the top-left of the screen.
public struct Rect
{
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    internal bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
}

public static class Random
{
    static readonly System.Random numbers = new();

    // The maximum is excluded.
    public static int Range(int min, int max) => max > min ? numbers.Next(min, max) : min;
}
