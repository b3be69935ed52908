// Stand-in for the Unity engine's Vector2 (UnityEngine), written for this project: a 2D vector, with Unity's implicit conversions to and from Vector3.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public const float kEpsilon = 1E-05f;

		public float x;
		public float y;

		public Vector2(float p_x, float p_y)
		{
			x = p_x;
			y = p_y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);

		public float this[int p_index]
		{
			get
			{
				switch (p_index)
				{
					case 0: return x;
					case 1: return y;
					default: throw new IndexOutOfRangeException("Invalid Vector2 index!");
				}
			}
			set
			{
				switch (p_index)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector2 index!");
				}
			}
		}

		public float magnitude => MathF.Sqrt(x * x + y * y);
		public float sqrMagnitude => x * x + y * y;

		// Vectors shorter than kEpsilon normalize to zero.
		public Vector2 normalized
		{
			get
			{
				float length = magnitude;
				if (length > kEpsilon)
				{
					return this / length;
				}
				return zero;
			}
		}

		public void Normalize()
		{
			this = normalized;
		}

		public static Vector2 operator +(Vector2 p_a, Vector2 p_b) => new Vector2(p_a.x + p_b.x, p_a.y + p_b.y);
		public static Vector2 operator -(Vector2 p_a, Vector2 p_b) => new Vector2(p_a.x - p_b.x, p_a.y - p_b.y);
		public static Vector2 operator -(Vector2 p_a) => new Vector2(-p_a.x, -p_a.y);
		public static Vector2 operator *(Vector2 p_a, float p_d) => new Vector2(p_a.x * p_d, p_a.y * p_d);
		public static Vector2 operator *(float p_d, Vector2 p_a) => new Vector2(p_a.x * p_d, p_a.y * p_d);
		public static Vector2 operator /(Vector2 p_a, float p_d) => new Vector2(p_a.x / p_d, p_a.y / p_d);

		// Approximate equality, as in Unity: the difference must be shorter than about 1e-5.
		public static bool operator ==(Vector2 p_a, Vector2 p_b) => (p_a - p_b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector2 p_a, Vector2 p_b) => !(p_a == p_b);

		// Drops z.
		public static implicit operator Vector2(Vector3 p_v) => new Vector2(p_v.x, p_v.y);

		// Sets z to 0.
		public static implicit operator Vector3(Vector2 p_v) => new Vector3(p_v.x, p_v.y, 0f);

		public override bool Equals(object p_other)
		{
			if (!(p_other is Vector2))
			{
				return false;
			}
			Vector2 other = (Vector2)p_other;
			return x.Equals(other.x) && y.Equals(other.y);
		}

		public override int GetHashCode() => HashCode.Combine(x, y);

		public override string ToString() => ToString("F1");

		public string ToString(string p_format)
		{
			return "(" + x.ToString(p_format, CultureInfo.InvariantCulture) + ", " + y.ToString(p_format, CultureInfo.InvariantCulture) + ")";
		}
	}
}
