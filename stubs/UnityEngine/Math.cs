// Stand-in for Unity's engine (UnityEngine): vectors, rotations, Mathf, Rect and AnimationCurve,
// with only the members that the game's scripts, the host and the other stand-ins call.
using System;

namespace UnityEngine
{
	//------------------------------------------------------------
	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }

		//------------------------------------------------------------
		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	//------------------------------------------------------------
	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		/// <summary>
		/// Any index other than 0 or 1 gives z in this stub, unlike Unity, which throws for an
		/// index outside 0 to 2.
		/// </summary>
		public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		//------------------------------------------------------------
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		//------------------------------------------------------------
		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		//------------------------------------------------------------
		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		//------------------------------------------------------------
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01(t);
		}
	}

	//------------------------------------------------------------
	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		//------------------------------------------------------------
		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		//------------------------------------------------------------
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * Mathf.Deg2Rad * 0.5f;
			Vector3 v = axis.normalized * Mathf.Sin(half);
			return new Quaternion(v.x, v.y, v.z, Mathf.Cos(half));
		}

		//------------------------------------------------------------
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 from = fromDirection.normalized;
			Vector3 to = toDirection.normalized;
			float dot = Vector3.Dot(from, to);
			if(dot < -0.99999f)
			{
				Vector3 axis = Vector3.Cross(Vector3.right, from);
				if(axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, from);
				return AngleAxis(180.0f, axis);
			}
			Vector3 c = Vector3.Cross(from, to);
			float n = Mathf.Sqrt(c.sqrMagnitude + (1 + dot) * (1 + dot));
			return new Quaternion(c.x / n, c.y / n, c.z / n, (1 + dot) / n);
		}

		//------------------------------------------------------------
		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		//------------------------------------------------------------
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		//------------------------------------------------------------
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2.0f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	//------------------------------------------------------------
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Epsilon = float.Epsilon;
		public const float Deg2Rad = PI / 180.0f;
		public const float Rad2Deg = 180.0f / PI;

		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Clamp01(float value) { return Math.Clamp(value, 0.0f, 1.0f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float InverseLerp(float a, float b, float value) { return a != b ? Clamp01((value - a) / (b - a)) : 0.0f; }
	}

	//------------------------------------------------------------
	public struct Rect
	{
		public float x, y, width, height;

		//------------------------------------------------------------
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		//------------------------------------------------------------
		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	//------------------------------------------------------------
	public struct Keyframe
	{
		public float time, value;

		//------------------------------------------------------------
		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	//------------------------------------------------------------
	// Straight lines between the keys, held flat outside them
	public class AnimationCurve
	{
		Keyframe[] mKeys;

		//------------------------------------------------------------
		public AnimationCurve(params Keyframe[] keys)
		{
			mKeys = keys;
		}

		//------------------------------------------------------------
		public float Evaluate(float time)
		{
			// Unity shapes each span between keys with the keys' tangents, so a curve that bends
			// between two keys in Unity reads here as its straight chord.
			if(time <= mKeys[0].time) return mKeys[0].value;
			for(int i = 1; i < mKeys.Length; i++)
			{
				if(time <= mKeys[i].time)
				{
					return Mathf.Lerp(mKeys[i - 1].value, mKeys[i].value, Mathf.InverseLerp(mKeys[i - 1].time, mKeys[i].time, time));
				}
			}
			return mKeys[mKeys.Length - 1].value;
		}
	}
}
