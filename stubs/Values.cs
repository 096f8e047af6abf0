// Stand-in for Unity's value types (Vector3, Vector2, Quaternion, Matrix4x4, Rect, Color), Mathf,
// Random and AnimationCurve: plain code written from the scripts' calls, not the engine's own.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		/// <summary>
		/// Any index other than 0 or 1 gives z here, and the indexer cannot be written. Unity's
		/// Vector3 indexer throws for an index outside 0 to 2 and also has a setter.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && v.x == x && v.y == y && v.z == z;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	// Kept as Euler angles in degrees, turned in Unity's order: about z, then x, then y.
	public struct Quaternion
	{
		internal Vector3 euler;
		public static Quaternion identity => new Quaternion();
		public static Quaternion Euler(Vector3 euler) => new Quaternion { euler = euler };
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Turn(ref v.x, ref v.y, q.euler.z);
			Turn(ref v.y, ref v.z, q.euler.x);
			Turn(ref v.z, ref v.x, q.euler.y);
			return v;
		}
		static void Turn(ref float a, ref float b, float degrees)
		{
			float c = Mathf.Cos(degrees * Mathf.Deg2Rad), s = Mathf.Sin(degrees * Mathf.Deg2Rad);
			(a, b) = (a * c - b * s, a * s + b * c);
		}
	}

	public struct Matrix4x4
	{
		float[] m; // row by row
		public float this[int row, int column] => m == null ? 0 : m[row * 4 + column];
		static Matrix4x4 Of(params float[] m) => new Matrix4x4 { m = m };
		public static Matrix4x4 identity => Of(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
		public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar) =>
			Of(2 / (right - left), 0, 0, -(right + left) / (right - left), 0, 2 / (top - bottom), 0, -(top + bottom) / (top - bottom),
				0, 0, -2 / (zFar - zNear), -(zFar + zNear) / (zFar - zNear), 0, 0, 0, 1);
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 x = q * new Vector3(s.x, 0, 0), y = q * new Vector3(0, s.y, 0), z = q * new Vector3(0, 0, s.z);
			return Of(x.x, y.x, z.x, pos.x, x.y, y.y, z.y, pos.y, x.z, y.z, z.z, pos.z, 0, 0, 0, 1);
		}
		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			var m = new float[16];
			for (int i = 0; i < 16; i++)
				for (int k = 0; k < 4; k++)
					m[i] += a[i / 4, k] * b[k, i % 4];
			return Of(m);
		}
		public Vector3 MultiplyPoint(Vector3 p) => new Vector3(Row(0, p), Row(1, p), Row(2, p));
		float Row(int r, Vector3 p) => this[r, 0] * p.x + this[r, 1] * p.y + this[r, 2] * p.z + this[r, 3];
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		/// <summary>
		/// Channels are compared exactly here. Unity's Color equality treats colours within a tiny
		/// distance of each other as equal.
		/// </summary>
		public static bool operator ==(Color p, Color q) => p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a;
		public static bool operator !=(Color p, Color q) => !(p == q);
		public override bool Equals(object o) => o is Color c && c == this;
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Asin(float f) => (float)Math.Asin(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Abs(float f) => Math.Abs(f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned here, while Unity's float
		/// Range includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * (float)random.NextDouble();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public enum WrapMode { Clamp = 1, PingPong = 4 }

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		readonly Keyframe[] keys;
		public WrapMode preWrapMode = WrapMode.Clamp, postWrapMode = WrapMode.Clamp;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate(float time)
		{
			if (keys.Length == 0)
				return 0;
			Keyframe first = keys[0], last = keys[keys.Length - 1];
			float length = last.time - first.time;
			if (length > 0 && (time < first.time ? preWrapMode : time > last.time ? postWrapMode : WrapMode.Clamp) == WrapMode.PingPong)
			{
				float u = (time - first.time) % (2 * length);
				u = u < 0 ? u + 2 * length : u;
				time = first.time + (u > length ? 2 * length - u : u);
			}
			if (time <= first.time)
				return first.value;
			if (time >= last.time)
				return last.value;
			int i = 1;
			while (keys[i].time < time)
				i++;
			Keyframe a = keys[i - 1], b = keys[i];
			float s = (time - a.time) / (b.time - a.time);
			return a.value + (b.value - a.value) * s * s * (3 - 2 * s);
		}
	}
}
