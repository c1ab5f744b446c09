// Stand-in for Unity's math types: vectors, quaternions, colours, Mathf, Random,
// AnimationCurve, Rect, Ray and Bounds, as Unity documents them.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);

        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector3 normalized => Normalize(this);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static Vector3 Normalize(Vector3 v) => v.magnitude > 1e-5f ? v / v.magnitude : zero;

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

        public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v + 2w(u x v) + 2u x (u x v), u the vector part
            Vector3 t_U = new Vector3(q.x, q.y, q.z);
            Vector3 t_C = Vector3.Cross(t_U, v);
            return v + t_C * (2 * q.w) + Vector3.Cross(t_U, t_C) * 2;
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 t_A = axis.normalized;
            float t_H = angle * Mathf.Deg2Rad * 0.5f, t_S = MathF.Sin(t_H);
            return new Quaternion(t_A.x * t_S, t_A.y * t_S, t_A.z * t_S, MathF.Cos(t_H));
        }

        // Z first, then X, then Y, about world axes.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 t_E = Angles(this * Vector3.forward, this * Vector3.right, this * Vector3.up);
                return new Vector3(Wrap(t_E.x), Wrap(t_E.y), Wrap(t_E.z));
            }
        }

        // Euler angles (degrees) of the rotation that turns forward, right, up into these.
        private static Vector3 Angles(Vector3 p_F, Vector3 p_R, Vector3 p_U)
        {
            bool t_Pole = MathF.Abs(p_F.y) > 0.99999f;
            return new Vector3(MathF.Atan2(-p_F.y, MathF.Sqrt(p_F.x * p_F.x + p_F.z * p_F.z)),
                t_Pole ? MathF.Atan2(-p_R.z, p_R.x) : MathF.Atan2(p_F.x, p_F.z),
                t_Pole ? 0 : MathF.Atan2(p_R.y, p_U.y)) * Mathf.Rad2Deg;
        }

        private static float Wrap(float p_Deg)
        {
            p_Deg = p_Deg % 360 + 360;
            return p_Deg >= 360 ? p_Deg - 360 : p_Deg;
        }

        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 t_F = forward.normalized, t_R = Vector3.Cross(upwards, t_F).normalized;
            if (t_R.sqrMagnitude == 0)
            {
                // up along forward: use one that is not
                t_R = Vector3.Cross(MathF.Abs(t_F.y) < 0.9f ? Vector3.up : new Vector3(0, 0, -t_F.y), t_F).normalized;
            }
            return t_F.sqrMagnitude == 0 ? identity : Euler(Angles(t_F, t_R, Vector3.Cross(t_F, t_R)));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color yellow => new Color(1, 0.92156863f, 0.015686275f);

        public static Color operator *(Color c, float d) => new Color(c.r * d, c.g * d, c.b * d, c.a * d);

        public static Color Lerp(Color p, Color q, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(p.r + (q.r - p.r) * t, p.g + (q.g - p.g) * t, p.b + (q.b - p.b) * t, p.a + (q.a - p.a) * t);
        }

        public override bool Equals(object other) =>
            other is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);

        public override int GetHashCode() => HashCode.Combine(r, g, b, a);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public const float Deg2Rad = MathF.PI / 180;
        public const float Rad2Deg = 180 / MathF.PI;

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0, 1);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
        public static float Abs(float f) => MathF.Abs(f);
        public static float Min(float a, float b) => a < b ? a : b;
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Log10(float f) => MathF.Log10(f);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Asin(float f) => MathF.Asin(f);

        // 2-D gradient (Perlin) noise: unit gradients hashed from the lattice corners.
        public static float PerlinNoise(float x, float y)
        {
            int t_X = (int)MathF.Floor(x), t_Y = (int)MathF.Floor(y);
            float t_Fx = x - t_X, t_Fy = y - t_Y, t_U = Fade(t_Fx), t_V = Fade(t_Fy);
            float t_A = Lerp(Grad(t_X, t_Y, t_Fx, t_Fy), Grad(t_X + 1, t_Y, t_Fx - 1, t_Fy), t_U);
            float t_B = Lerp(Grad(t_X, t_Y + 1, t_Fx, t_Fy - 1), Grad(t_X + 1, t_Y + 1, t_Fx - 1, t_Fy - 1), t_U);
            // Unity documents that its PerlinNoise may return slightly below 0 or above 1; this
            // stub clamps the result to 0..1.
            return Clamp01(0.5f + Lerp(t_A, t_B, t_V) * 0.7071f);
        }

        private static float Fade(float p_T) => p_T * p_T * p_T * (p_T * (p_T * 6 - 15) + 10);

        private static float Grad(int p_X, int p_Y, float p_Dx, float p_Dy)
        {
            uint t_H = unchecked((uint)p_X * 374761393u + (uint)p_Y * 668265263u);
            t_H = unchecked((t_H ^ (t_H >> 13)) * 1274126177u);
            float t_Angle = (t_H >> 24) * (2 * MathF.PI / 256);
            return MathF.Cos(t_Angle) * p_Dx + MathF.Sin(t_Angle) * p_Dy;
        }
    }

    public static class Random
    {
        private static System.Random s_Rng = new System.Random();

        // 0..1, both ends included
        public static float value => s_Rng.Next(16777217) / 16777216f;

        public static int Range(int min, int max) => max <= min ? min : s_Rng.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 t_P;
                do
                {
                    t_P = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                }
                while (t_P.sqrMagnitude > 1);
                return t_P;
            }
        }

        // uniform over all rotations
        public static Quaternion rotation
        {
            get
            {
                float t_U = value, t_A = value * 2 * MathF.PI, t_B = value * 2 * MathF.PI;
                float t_P = MathF.Sqrt(1 - t_U), t_Q = MathF.Sqrt(t_U);
                return new Quaternion(t_P * MathF.Sin(t_A), t_P * MathF.Cos(t_A), t_Q * MathF.Sin(t_B), t_Q * MathF.Cos(t_B));
            }
        }
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value) => (this.time, this.value) = (time, value);
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys ?? new Keyframe[0];

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

        // Linear between keys, held at the first and last value outside them.
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time < keys[i].time)
                {
                    Keyframe t_A = keys[i - 1], t_B = keys[i];
                    // Unity interpolates between keys with cubic Hermite curves built from each
                    // key's tangents, and Keyframe(time, value) gives zero tangents, so Unity
                    // eases in and out between two such keys; this stub has no tangents and
                    // interpolates linearly. With keys (0,0) and (1,1), time 0.25 gives 0.25 here
                    // but 3·0.25²−2·0.25³ = 0.15625 in Unity.
                    return t_A.value + (t_B.value - t_A.value) * (time - t_A.time) / (t_B.time - t_A.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction.normalized);
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) => (this.center, this.size) = (center, size);

        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        public bool Intersects(Bounds bounds) =>
            min.x <= bounds.max.x && max.x >= bounds.min.x && min.y <= bounds.max.y && max.y >= bounds.min.y
            && min.z <= bounds.max.z && max.z >= bounds.min.z;
    }
}
