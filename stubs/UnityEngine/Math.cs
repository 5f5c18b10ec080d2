// Stand-in for the Unity engine (not rebuilt here): vectors, rotations and the math helpers that
// the scripts call, with System.Numerics doing the arithmetic.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        internal N.Vector3 n { get { return new N.Vector3(x, y, z); } }
        internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.n + b.n); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.n - b.n); }
        public static Vector3 operator -(Vector3 a) { return From(-a.n); }
        public static Vector3 operator *(Vector3 a, float d) { return From(a.n * d); }
        public static Vector3 operator *(float d, Vector3 a) { return From(a.n * d); }

        // Turns from a towards b by the share t of the angle between them, and blends their lengths.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            float la = a.n.Length(), lb = b.n.Length();
            if (la < 1e-6f || lb < 1e-6f) return From(N.Vector3.Lerp(a.n, b.n, t));
            N.Vector3 ua = a.n / la, ub = b.n / lb;
            float angle = MathF.Acos(Mathf.Clamp(N.Vector3.Dot(ua, ub), -1, 1));
            if (angle < 1e-4f) return From(N.Vector3.Lerp(a.n, b.n, t));
            N.Vector3 direction = (MathF.Sin((1 - t) * angle) * ua + MathF.Sin(t * angle) * ub) / MathF.Sin(angle);
            return From(direction * Mathf.Lerp(la, lb, t));
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        internal N.Quaternion q;

        Quaternion(N.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

        internal Quaternion inverse { get { return new Quaternion(N.Quaternion.Inverse(q)); } }

        // Degrees, applied about z, then x, then y, as in Unity.
        public static Quaternion Euler(float x, float y, float z)
        {
            const float rad = MathF.PI / 180;
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
        }

        // The rotation whose forward points along direction, with its up as close to up as can be.
        internal static Quaternion Look(Vector3 direction, Vector3 up)
        {
            N.Vector3 f = N.Vector3.Normalize(direction.n);
            N.Vector3 r = N.Vector3.Normalize(N.Vector3.Cross(up.n, f));
            N.Vector3 u = N.Vector3.Cross(f, r);
            N.Matrix4x4 m = new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(m));
        }

        /// <summary>
        /// Normalizes the product, unlike Unity, whose operator returns the plain quaternion
        /// product without rescaling it.
        /// </summary>
        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(N.Quaternion.Normalize(a.q * b.q)); }
        public static Vector3 operator *(Quaternion a, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.n, a.q)); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
        /// <summary>
        /// Math.Clamp throws when min is greater than max, while Unity's Mathf.Clamp does not throw
        /// there.
        /// </summary>
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max itself never comes out here, while Unity's float Range
        /// can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }
}
