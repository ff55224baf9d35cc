// Stand-in for the game engine (UnityEngine): maths (Vector2, Vector3, Quaternion, Mathf, Rect, Color, Random), Ray and Physics.Raycast.
using System;
using System.Globalization;

namespace UnityEngine {

public struct Vector2 {
    public float x;
    public float y;

    public Vector2(float x, float y) {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero { get { return new Vector2(0, 0); } }
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

    public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

    public override string ToString() {
        return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
    }
}

public struct Vector3 {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public Vector3(float x, float y) : this(x, y, 0) {
    }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 up { get { return new Vector3(0, 1, 0); } }
    public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

    public Vector3 normalized {
        get {
            float m = magnitude;
            return m > 1e-5f ? this / m : zero;
        }
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
        t = Mathf.Clamp01(t);
        return a + (b - a) * t;
    }

    public static float Dot(Vector3 a, Vector3 b) {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    public static Vector3 Cross(Vector3 a, Vector3 b) {
        return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static Vector3 Scale(Vector3 a, Vector3 b) {
        return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return Dot(d, d) < 1e-10f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

    public override bool Equals(object other) {
        return other is Vector3 && this == (Vector3)other;
    }

    public override int GetHashCode() {
        return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
    }

    public override string ToString() {
        return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }
}

public struct Quaternion {
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w) {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    static Quaternion AngleAxis(float degrees, float ax, float ay, float az) {
        double h = degrees * Mathf.Deg2Rad / 2;
        float s = (float)Math.Sin(h);
        return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
    }

    // The engine's order: z first, then x, then y.
    public static Quaternion Euler(float x, float y, float z) {
        return AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);
    }

    public static Quaternion Euler(Vector3 euler) {
        return Euler(euler.x, euler.y, euler.z);
    }

    public Vector3 eulerAngles {
        get {
            float m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
            float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
            float m12 = 2 * (y * z - w * x);
            float m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - w * y);
            float sx = Mathf.Clamp(-m12, -1, 1);
            float ex = (float)Math.Asin(sx), ey, ez;
            if (Math.Abs(sx) < 0.99999f) {
                ey = (float)Math.Atan2(m02, m22);
                ez = (float)Math.Atan2(m10, m11);
            } else {
                ey = (float)Math.Atan2(-m20, m00);
                ez = 0;
            }
            return new Vector3(Norm(ex * Mathf.Rad2Deg), Norm(ey * Mathf.Rad2Deg), Norm(ez * Mathf.Rad2Deg));
        }
    }

    static float Norm(float a) {
        a = Mathf.Repeat(a, 360);
        return a >= 359.9995f ? 0 : a;
    }

    public static Quaternion Inverse(Quaternion q) {
        float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
        if (n == 0) return identity;
        return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
    }

    public static Quaternion LookRotation(Vector3 forward) {
        return LookRotation(forward, Vector3.up);
    }

    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
        Vector3 f = forward.normalized;
        if (f == Vector3.zero) return identity;
        Vector3 r = Vector3.Cross(upwards, f);
        if (r.magnitude < 1e-5f) r = Vector3.Cross(Math.Abs(f.y) < 0.9f ? Vector3.up : new Vector3(1, 0, 0), f);
        r = r.normalized;
        Vector3 u = Vector3.Cross(f, r);
        // rotation matrix columns r, u, f
        float m00 = r.x, m01 = u.x, m02 = f.x;
        float m10 = r.y, m11 = u.y, m12 = f.y;
        float m20 = r.z, m21 = u.z, m22 = f.z;
        float tr = m00 + m11 + m22;
        Quaternion q;
        if (tr > 0) {
            float s = (float)Math.Sqrt(tr + 1) * 2;
            q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4);
        } else if (m00 > m11 && m00 > m22) {
            float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2;
            q = new Quaternion(s / 4, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
        } else if (m11 > m22) {
            float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2;
            q = new Quaternion((m01 + m10) / s, s / 4, (m12 + m21) / s, (m02 - m20) / s);
        } else {
            float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2;
            q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, s / 4, (m10 - m01) / s);
        }
        return q;
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
        t = Mathf.Clamp01(t);
        float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        if (dot < 0) {
            dot = -dot;
            b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
        }
        float wa, wb;
        if (dot > 0.9995f) {
            wa = 1 - t;
            wb = t;
        } else {
            double th = Math.Acos(dot), sn = Math.Sin(th);
            wa = (float)(Math.Sin((1 - t) * th) / sn);
            wb = (float)(Math.Sin(t * th) / sn);
        }
        Quaternion q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
        float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
        return new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
        Vector3 u = new Vector3(q.x, q.y, q.z);
        Vector3 t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }

    public override string ToString() {
        return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
    }
}

public static class Mathf {
    public const float PI = (float)Math.PI;
    public const float Deg2Rad = PI / 180f;
    public const float Rad2Deg = 180f / PI;

    public static float Abs(float f) { return Math.Abs(f); }
    public static float Sin(float f) { return (float)Math.Sin(f); }
    public static float Cos(float f) { return (float)Math.Cos(f); }
    public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    public static float Min(float a, float b) { return a < b ? a : b; }
    public static int Min(int a, int b) { return a < b ? a : b; }
    public static float Max(float a, float b) { return a > b ? a : b; }
    public static int Max(int a, int b) { return a > b ? a : b; }
    public static float Floor(float f) { return (float)Math.Floor(f); }

    public static float Clamp(float value, float min, float max) {
        return value < min ? min : value > max ? max : value;
    }

    public static int Clamp(int value, int min, int max) {
        return value < min ? min : value > max ? max : value;
    }

    public static float Clamp01(float value) {
        return Clamp(value, 0, 1);
    }

    public static float Lerp(float a, float b, float t) {
        return a + (b - a) * Clamp01(t);
    }

    public static float Repeat(float t, float length) {
        return Clamp(t - (float)Math.Floor(t / length) * length, 0, length);
    }

    public static float DeltaAngle(float current, float target) {
        float delta = Repeat(target - current, 360);
        if (delta > 180) delta -= 360;
        return delta;
    }

    public static float LerpAngle(float a, float b, float t) {
        return a + DeltaAngle(a, b) * Clamp01(t);
    }

    public static float MoveTowards(float current, float target, float maxDelta) {
        if (Math.Abs(target - current) <= maxDelta) return target;
        return current + Math.Sign(target - current) * maxDelta;
    }

    public static float MoveTowardsAngle(float current, float target, float maxDelta) {
        float delta = DeltaAngle(current, target);
        if (-maxDelta < delta && delta < maxDelta) return target;
        return MoveTowards(current, current + delta, maxDelta);
    }

    public static float SmoothStep(float from, float to, float t) {
        t = Clamp01(t);
        t = -2f * t * t * t + 3f * t * t;
        return to * t + from * (1 - t);
    }
}

public struct Rect {
    public float x;
    public float y;
    public float width;
    public float height;

    public Rect(float x, float y, float width, float height) {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public bool Contains(Vector2 point) {
        return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public override string ToString() {
        return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }
}

public struct Color {
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a) {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public Color(float r, float g, float b) : this(r, g, b, 1) {
    }

    public static Color black { get { return new Color(0, 0, 0, 1); } }
    public static Color white { get { return new Color(1, 1, 1, 1); } }

    public override string ToString() {
        return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }
}

public static class Random {
    internal const int Seed = 12345;
    /// <summary>
    /// A fixed seed, so every run draws the same sequence; Unity's generator gets a new seed each
    /// run.
    /// </summary>
    internal static System.Random rng = new System.Random(Seed);

    public static int Range(int min, int max) {
        return max <= min ? min : rng.Next(min, max);
    }

    /// <summary>
    /// Picks from 1,000,001 evenly spaced values with both ends included, so Range(0, 2) moves in
    /// steps of 0.000002; Unity's float draw is finer-grained.
    /// </summary>
    public static float Range(float min, float max) {
        return min + (float)(rng.Next(0, 1000001) / 1000000.0) * (max - min);
    }
}

public struct Ray {
    public Vector3 origin;
    public Vector3 direction;

    public Ray(Vector3 origin, Vector3 direction) {
        this.origin = origin;
        this.direction = direction.normalized;
    }
}

public struct RaycastHit {
    public Vector3 point;
    public Collider collider;
}

public static class Physics {
    /// <summary>
    /// Ignores the ray: it hits the object Runtime.over names, if that object can still be found,
    /// and reports that object's position as the hit point; Unity casts the ray against colliders
    /// and reports the surface point where it meets one.
    /// </summary>
    public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
        hitInfo = new RaycastHit();
        if (Runtime.over == null) return false;
        GameObject go = Runtime.FindLive(Runtime.over);
        if (go == null) return false;
        // Adds a Collider to an object that has none, so a hit never lacks one; Unity can only hit
        // objects that already carry a collider.
        hitInfo.collider = go.GetComponent<Collider>() ?? go.AddComponent<Collider>();
        hitInfo.point = go.transform.position;
        return true;
    }
}

}
