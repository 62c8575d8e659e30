// Stand-in for the Unity engine's math types: vectors, quaternion, colors, rect, bounds, Mathf, Random.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float _x, float _y) => (x, y) = (_x, _y);

    public static Vector2 zero => new(0f, 0f);
    public static Vector2 one => new(1f, 1f);
    public static Vector2 up => new(0f, 1f);
    public static Vector2 right => new(1f, 0f);

    public static Vector2 operator +(Vector2 _a, Vector2 _b) => new(_a.x + _b.x, _a.y + _b.y);
    public static Vector2 operator -(Vector2 _a, Vector2 _b) => new(_a.x - _b.x, _a.y - _b.y);
    public static Vector2 operator *(Vector2 _a, float _d) => new(_a.x * _d, _a.y * _d);
    public static implicit operator Vector3(Vector2 _v) => new Vector3(_v.x, _v.y, 0f);

    public override string ToString() => string.Format("({0:F2}, {1:F2})", x, y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float _x, float _y, float _z) => (x, y, z) = (_x, _y, _z);

    public static Vector3 zero => new(0f, 0f, 0f);
    public static Vector3 one => new(1f, 1f, 1f);
    public static Vector3 up => new(0f, 1f, 0f);
    public static Vector3 down => new(0f, -1f, 0f);
    public static Vector3 left => new(-1f, 0f, 0f);
    public static Vector3 right => new(1f, 0f, 0f);
    public static Vector3 forward => new(0f, 0f, 1f);

    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 _a, Vector3 _b) => new(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
    public static Vector3 operator -(Vector3 _a, Vector3 _b) => new(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
    public static Vector3 operator *(Vector3 _a, float _d) => new(_a.x * _d, _a.y * _d, _a.z * _d);
    public static Vector3 operator *(float _d, Vector3 _a) => _a * _d;
    public static Vector3 operator /(Vector3 _a, float _d) => new(_a.x / _d, _a.y / _d, _a.z / _d);

    public override string ToString() => string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float _x, float _y, float _z, float _w) => (x, y, z, w) = (_x, _y, _z, _w);

    public static Quaternion identity => new(0f, 0f, 0f, 1f);

    // Unity's order: z, then x, then y.
    public static Quaternion Euler(float _x, float _y, float _z) => axis(0f, 1f, 0f, _y) * axis(1f, 0f, 0f, _x) * axis(0f, 0f, 1f, _z);

    public Vector3 eulerAngles
    {
        get
        {
            double sinX = Math.Clamp(2.0 * (w * x - y * z), -1.0, 1.0);
            bool free = Math.Abs(sinX) < 0.9999;
            double ey = free ? Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y)) : Math.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z));
            double ez = free ? Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z)) : 0.0;
            return new Vector3(degrees(Math.Asin(sinX)), degrees(ey), degrees(ez));
        }
    }

    public static Quaternion operator *(Quaternion _a, Quaternion _b) => new(
        _a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
        _a.w * _b.y + _a.y * _b.w + _a.z * _b.x - _a.x * _b.z,
        _a.w * _b.z + _a.z * _b.w + _a.x * _b.y - _a.y * _b.x,
        _a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);

    internal static Quaternion inverse(Quaternion _q) => new(-_q.x, -_q.y, -_q.z, _q.w);

    private static Quaternion axis(float _x, float _y, float _z, float _degrees)
    {
        double half = _degrees * Math.PI / 360.0;
        float sin = (float)Math.Sin(half);
        return new Quaternion(_x * sin, _y * sin, _z * sin, (float)Math.Cos(half));
    }

    private static float degrees(double _radians)
    {
        float result = (float)(_radians * 180.0 / Math.PI);
        return result < 0f ? result + 360f : result;
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float _r, float _g, float _b, float _a) => (r, g, b, a) = (_r, _g, _b, _a);

    public Color(float _r, float _g, float _b) : this(_r, _g, _b, 1f) { }

    public static Color clear => new(0f, 0f, 0f, 0f);
    public static Color white => new(1f, 1f, 1f, 1f);
    public static Color red => new(1f, 0f, 0f, 1f);

    public override string ToString() => string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public struct Color32
{
    public byte r, g, b, a;

    public Color32(byte _r, byte _g, byte _b, byte _a) => (r, g, b, a) = (_r, _g, _b, _a);

    public static implicit operator Color(Color32 _c) => new Color(_c.r / 255f, _c.g / 255f, _c.b / 255f, _c.a / 255f);

    public static implicit operator Color32(Color _c) => new Color32(toByte(_c.r), toByte(_c.g), toByte(_c.b), toByte(_c.a));

    private static byte toByte(float _value) => (byte)Math.Round(Mathf.Clamp01(_value) * 255f);
}

public struct Rect
{
    public float x, y, width, height;

    public Rect(float _x, float _y, float _width, float _height) => (x, y, width, height) = (_x, _y, _width, _height);

    public Vector2 size => new(width, height);
}

public struct Bounds
{
    public Vector3 center, size;

    public Bounds(Vector3 _center, Vector3 _size) => (center, size) = (_center, _size);

    public Vector3 extents => size * 0.5f;
}

public static class Mathf
{
    public const float PI = (float)Math.PI;

    public static float Abs(float _f) => Math.Abs(_f);
    // Zero counts as positive, as in Unity.
    public static float Sign(float _f) => _f >= 0f ? 1f : -1f;
    public static bool Approximately(float _a, float _b) => Math.Abs(_b - _a) < Math.Max(1e-6f * Math.Max(Math.Abs(_a), Math.Abs(_b)), float.Epsilon * 8f);
    public static float Clamp(float _value, float _min, float _max) => _value < _min ? _min : (_value > _max ? _max : _value);
    public static float Clamp01(float _value) => Clamp(_value, 0f, 1f);
    public static float Min(float _a, float _b) => _a < _b ? _a : _b;
    public static float Max(float _a, float _b) => _a > _b ? _a : _b;
    public static int RoundToInt(float _f) => (int)Math.Round(_f);
    public static float Sin(float _f) => (float)Math.Sin(_f);
    public static float Cos(float _f) => (float)Math.Cos(_f);
}

// Seeded with 0, so runs repeat unless the host calls InitState.
public static class Random
{
    private static System.Random generator = new System.Random(0);

    /// <summary>
    /// NextDouble stays below 1.0, so 1 comes up only when the cast to float rounds up, whereas
    /// Unity's Random.value includes both 0 and 1.
    /// </summary>
    public static float value => (float)generator.NextDouble();

    public static void InitState(int _seed) => generator = new System.Random(_seed);

    // An empty range gives min.
    public static int Range(int _min, int _max) => _max <= _min ? _min : generator.Next(_min, _max);

    /// <summary>
    /// Max is reached only through that same float rounding, whereas Unity's float Range includes
    /// max. For example, Range(2f, 4f) with a draw of 0.25 gives 2 + 2 × 0.25 = 2.5.
    /// </summary>
    public static float Range(float _min, float _max) => _min + (_max - _min) * (float)generator.NextDouble();
}
