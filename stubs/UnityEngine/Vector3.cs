// Stand-in for the Unity engine's Vector3 (UnityEngine), written for this project: a 3D vector in Unity's left-handed, y-up space.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A value type whose arithmetic works component by component; == compares within a small
	/// tolerance, while Equals and GetHashCode use the exact component values.
	/// </summary>
	public struct Vector3
	{
		public const float kEpsilon = 1E-05f;

		public float x;
		public float y;
		public float z;

		public Vector3(float p_x, float p_y, float p_z)
		{
			x = p_x;
			y = p_y;
			z = p_z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 back => new Vector3(0f, 0f, -1f);

		public float this[int p_index]
		{
			get
			{
				switch (p_index)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
			set
			{
				switch (p_index)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
		}

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public float sqrMagnitude => x * x + y * y + z * z;
		public Vector3 normalized => Normalize(this);

		public void Normalize()
		{
			this = Normalize(this);
		}

		// Vectors shorter than kEpsilon normalize to zero.
		public static Vector3 Normalize(Vector3 p_value)
		{
			float length = p_value.magnitude;
			if (length > kEpsilon)
			{
				return p_value / length;
			}
			return zero;
		}

		public static float Dot(Vector3 p_a, Vector3 p_b) => p_a.x * p_b.x + p_a.y * p_b.y + p_a.z * p_b.z;
		public static Vector3 Scale(Vector3 p_a, Vector3 p_b) => new Vector3(p_a.x * p_b.x, p_a.y * p_b.y, p_a.z * p_b.z);
		public static float Distance(Vector3 p_a, Vector3 p_b) => (p_a - p_b).magnitude;
		public static Vector3 Min(Vector3 p_a, Vector3 p_b) => new Vector3(Math.Min(p_a.x, p_b.x), Math.Min(p_a.y, p_b.y), Math.Min(p_a.z, p_b.z));
		public static Vector3 Max(Vector3 p_a, Vector3 p_b) => new Vector3(Math.Max(p_a.x, p_b.x), Math.Max(p_a.y, p_b.y), Math.Max(p_a.z, p_b.z));

		public static Vector3 Cross(Vector3 p_a, Vector3 p_b)
		{
			return new Vector3(p_a.y * p_b.z - p_a.z * p_b.y, p_a.z * p_b.x - p_a.x * p_b.z, p_a.x * p_b.y - p_a.y * p_b.x);
		}

		// Mirrors p_inDirection about the plane whose normal is p_inNormal.
		public static Vector3 Reflect(Vector3 p_inDirection, Vector3 p_inNormal)
		{
			return p_inDirection - 2f * Dot(p_inNormal, p_inDirection) * p_inNormal;
		}

		// Unsigned angle in degrees, 0..180.
		public static float Angle(Vector3 p_from, Vector3 p_to)
		{
			float dot = Dot(p_from.normalized, p_to.normalized);
			return MathF.Acos(Mathf.Clamp(dot, -1f, 1f)) * Mathf.Rad2Deg;
		}

		public static Vector3 operator +(Vector3 p_a, Vector3 p_b) => new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z);
		public static Vector3 operator -(Vector3 p_a, Vector3 p_b) => new Vector3(p_a.x - p_b.x, p_a.y - p_b.y, p_a.z - p_b.z);
		public static Vector3 operator -(Vector3 p_a) => new Vector3(-p_a.x, -p_a.y, -p_a.z);
		public static Vector3 operator *(Vector3 p_a, float p_d) => new Vector3(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d);
		public static Vector3 operator *(float p_d, Vector3 p_a) => new Vector3(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d);
		public static Vector3 operator /(Vector3 p_a, float p_d) => new Vector3(p_a.x / p_d, p_a.y / p_d, p_a.z / p_d);

		// Approximate equality, as in Unity: the difference must be shorter than about 1e-5.
		public static bool operator ==(Vector3 p_a, Vector3 p_b) => (p_a - p_b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector3 p_a, Vector3 p_b) => !(p_a == p_b);

		public override bool Equals(object p_other)
		{
			if (!(p_other is Vector3))
			{
				return false;
			}
			Vector3 other = (Vector3)p_other;
			return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z);
		}

		public override int GetHashCode() => HashCode.Combine(x, y, z);
	}
}
