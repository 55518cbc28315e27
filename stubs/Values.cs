// Stand-in of the game engine's value types and maths, which are not rebuilt here: only the
// members that the scripts call.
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

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0, 0, 0, 1); }
		}

		// Degrees, turned about z, then x, then y.
		public static Quaternion Euler(Vector3 euler)
		{
			Func<float, float> half = degrees => degrees * MathF.PI / 360;
			return new Quaternion(0, MathF.Sin(half(euler.y)), 0, MathF.Cos(half(euler.y)))
				* new Quaternion(MathF.Sin(half(euler.x)), 0, 0, MathF.Cos(half(euler.x)))
				* new Quaternion(0, 0, MathF.Sin(half(euler.z)), MathF.Cos(half(euler.z)));
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white
		{
			get { return new Color(1, 1, 1, 1); }
		}

		public static Color Lerp(Color from, Color to, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public static class Mathf
	{
		public static bool Approximately(float a, float b)
		{
			return MathF.Abs(b - a) < MathF.Max(1e-6f * MathF.Max(MathF.Abs(a), MathF.Abs(b)), float.Epsilon * 8);
		}

		public static float Clamp01(float value)
		{
			return MathF.Min(MathF.Max(value, 0), 1);
		}

		public static float Sign(float f)
		{
			return f >= 0 ? 1 : -1;
		}
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	// Straight lines between the keys; before the first and after the last the value holds.
	public class AnimationCurve
	{
		readonly Keyframe[] keys;

		/// <summary>
		/// Unity blends between keys with each key's tangents, and this two-argument Keyframe gives
		/// flat tangents there, so Unity's curve eases in and out of every key where this one runs
		/// in straight lines.
		/// </summary>
		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public float Evaluate(float time)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				if (time < keys[i].time)
				{
					float t = Mathf.Clamp01((time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t;
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
