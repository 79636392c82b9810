// Stands in for the Unity engine: its value types, maths and attributes, computed through System.Numerics.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// == here compares the fields exactly; Unity's Vector3 == counts vectors within about 1e-5 of
    /// each other as equal.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        internal Numerics.Vector3 n => new Numerics.Vector3(x, y, z);
        internal static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public float magnitude => n.Length();
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.n + b.n);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.n - b.n);
        public static Vector3 operator *(Vector3 a, float d) => From(a.n * d);
        public static Vector3 operator /(Vector3 a, float d) => From(a.n / d);
    }

    public struct Quaternion
    {
        internal Numerics.Quaternion q;
        internal Quaternion(Numerics.Quaternion q) { this.q = q; }

        internal static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);
        internal Quaternion inverse => new Quaternion(Numerics.Quaternion.Inverse(q));

        // Unity's order: z, then x, then y, in degrees
        internal static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion r, Vector3 v) => Vector3.From(Numerics.Vector3.Transform(v.n, r.q));
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color blue => new Color(0, 0, 1, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public record struct Rect(float x, float y, float width, float height);

    public static class Mathf
    {
        internal const float Deg2Rad = MathF.PI / 180;

        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum KeyCode { None, Space = 32 }

    public class SerializeField : Attribute { }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// min and max are dropped; Unity's attribute keeps them in public min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
