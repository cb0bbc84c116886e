// Stands in for Unity's engine (UnityEngine), which can't be had here: vectors, rotations, colours, maths.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Math.Clamp(t, 0, 1); return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 one = new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public override string ToString() { return "(" + x.ToString("0.#") + ", " + y.ToString("0.#") + ", " + z.ToString("0.#") + ")"; }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Stores Euler angles as given, never kept to 0–360 as Unity's eulerAngles is, so 24 turns
        /// of 15 read 360, not 0.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
    }

    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }

        public static Color black = new Color(0, 0, 0), blue = new Color(0, 0, 1), cyan = new Color(0, 1, 1), green = new Color(0, 1, 0);
        public static Color magenta = new Color(1, 0, 1), red = new Color(1, 0, 0), white = new Color(1, 1, 1), yellow = new Color(1, 0.92f, 0.016f);
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is ignored here, while Unity shows it in the inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
    }
}
