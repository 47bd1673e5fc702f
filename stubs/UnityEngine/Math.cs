// The engine's stand-in (see README): vectors, rotations, rectangles, colours and random numbers,
// written from what src/ calls.
using System;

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

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		internal Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
		internal float this[int axis] { get => axis == 0 ? x : axis == 1 ? y : z; set { if(axis == 0) x = value; else if(axis == 1) y = value; else z = value; } }

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		/// <summary>Turns a toward b by the share t of the angle between them, with the length in between.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float angle = MathF.Acos(Math.Clamp(Dot(a.normalized, b.normalized), -1, 1));
			float length = a.magnitude + (b.magnitude - a.magnitude) * t;
			if(angle < 1e-5f)
				return (a + (b - a) * t).normalized * length;
			float s = MathF.Sin(angle);
			return (a.normalized * (MathF.Sin((1 - t) * angle) / s) + b.normalized * (MathF.Sin(t * angle) / s)) * length;
		}

		internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	}

	public struct Vector2
	{
		public float x, y;

		internal Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0, 0);
	}

	/// <summary>A rotation; angles are in degrees, turned about Z, then X, then Y, as in the engine.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		internal Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		internal static Quaternion identity => new Quaternion(0, 0, 0, 1);

		internal static Quaternion Multiply(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		internal static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		internal static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			var r = Multiply(Multiply(q, new Quaternion(v.x, v.y, v.z, 0)), Inverse(q));
			return new Vector3(r.x, r.y, r.z);
		}

		static Quaternion AngleAxis(float degrees, float ax, float ay, float az)
		{
			float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
		}

		internal static Quaternion Euler(Vector3 angles)
			=> Multiply(Multiply(AngleAxis(angles.y, 0, 1, 0), AngleAxis(angles.x, 1, 0, 0)), AngleAxis(angles.z, 0, 0, 1));

		internal Vector3 Angles()
		{
			Vector3 f = Rotate(this, new Vector3(0, 0, 1)), r = Rotate(this, new Vector3(1, 0, 0)), u = Rotate(this, new Vector3(0, 1, 0));
			return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
		}

		static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;

		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = forward.normalized;
			return Euler(new Vector3(Degrees(MathF.Asin(-f.y)), Degrees(MathF.Atan2(f.x, f.z)), 0));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if(dot < 0)
			{
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			float wa = 1 - t, wb = t;
			if(dot < 0.9995f)
			{
				float angle = MathF.Acos(dot), s = MathF.Sin(angle);
				wa = MathF.Sin((1 - t) * angle) / s;
				wb = MathF.Sin(t * angle) / s;
			}
			var q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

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

		internal bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public struct Color
	{
		/// <summary>
		/// There is no alpha channel here, unlike Unity's Color, whose constants such as red carry
		/// an alpha of 1.
		/// </summary>
		public float r, g, b;

		internal Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
	}

	/// <summary>Seeded anew with each start, so that every run repeats exactly.</summary>
	public static class Random
	{
		/// <summary>
		/// A fixed seed of 1 gives the same sequence on every run, unlike Unity, whose generator
		/// starts from a different seed each launch.
		/// </summary>
		internal static System.Random numbers = new System.Random(1);

		/// <summary>The whole-number form leaves out max.</summary>
		public static int Range(int min, int max) => min < max ? numbers.Next(min, max) : min;
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, whereas Unity's float Range
		/// is inclusive and can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)numbers.NextDouble() * (max - min);
	}
}
