// Stand-in for the Unity engine's Quaternion (UnityEngine), written for this project: rotations in Unity's left-handed, y-up space, Euler angles in degrees applied Z, then X, then Y.
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float p_x, float p_y, float p_z, float p_w)
		{
			x = p_x;
			y = p_y;
			z = p_z;
			w = p_w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		// Angles in degrees, each within [0, 360), such that Euler(eulerAngles) gives this rotation back.
		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = Normalized(this);
				double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
				// Rotation matrix entries of q = qy * qx * qz: m12 = -sin(ax), m02 / m22 give ay, m10 / m11 give az.
				double m12 = 2.0 * (qy * qz - qx * qw);
				double sinX = Math.Clamp(-m12, -1.0, 1.0);
				double ax = Math.Asin(sinX);
				double ay;
				double az;
				if (Math.Abs(sinX) < 0.9999995)
				{
					double m02 = 2.0 * (qx * qz + qy * qw);
					double m22 = 1.0 - 2.0 * (qx * qx + qy * qy);
					double m10 = 2.0 * (qx * qy + qz * qw);
					double m11 = 1.0 - 2.0 * (qx * qx + qz * qz);
					ay = Math.Atan2(m02, m22);
					az = Math.Atan2(m10, m11);
				}
				else
				{
					// Gimbal lock: only y and z combined are known, so z is taken as 0.
					double m00 = 1.0 - 2.0 * (qy * qy + qz * qz);
					double m20 = 2.0 * (qx * qz - qy * qw);
					ay = Math.Atan2(-m20, m00);
					az = 0.0;
				}
				return new Vector3(WrapDegrees(ax), WrapDegrees(ay), WrapDegrees(az));
			}
		}

		public static float Dot(Quaternion p_a, Quaternion p_b) => p_a.x * p_b.x + p_a.y * p_b.y + p_a.z * p_b.z + p_a.w * p_b.w;

		// Rotation of p_angle degrees about p_axis; a positive angle about +y turns +z toward +x.
		public static Quaternion AngleAxis(float p_angle, Vector3 p_axis)
		{
			Vector3 axis = p_axis.normalized;
			if (axis.sqrMagnitude == 0f)
			{
				return identity;
			}
			double half = p_angle * (Math.PI / 360.0);
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		// Rotates about z first, then x, then y.
		public static Quaternion Euler(float p_x, float p_y, float p_z)
		{
			double hx = p_x * (Math.PI / 360.0);
			double hy = p_y * (Math.PI / 360.0);
			double hz = p_z * (Math.PI / 360.0);
			double sx = Math.Sin(hx), cx = Math.Cos(hx);
			double sy = Math.Sin(hy), cy = Math.Cos(hy);
			double sz = Math.Sin(hz), cz = Math.Cos(hz);
			// Expanded product qy * qx * qz.
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 p_euler) => Euler(p_euler.x, p_euler.y, p_euler.z);

		public static Quaternion LookRotation(Vector3 p_forward) => LookRotation(p_forward, Vector3.up);

		// Rotation whose +z points along p_forward and whose +y leans toward p_up.
		public static Quaternion LookRotation(Vector3 p_forward, Vector3 p_up)
		{
			Vector3 forward = p_forward.normalized;
			if (forward.sqrMagnitude == 0f)
			{
				return identity;
			}
			Vector3 right = Vector3.Cross(p_up, forward);
			if (right.sqrMagnitude < 1E-12f)
			{
				// p_up is zero or parallel to p_forward: no roll can be chosen from it.
				return FromToRotation(Vector3.forward, forward);
			}
			right = right.normalized;
			Vector3 up = Vector3.Cross(forward, right);
			return FromBasis(right, up, forward);
		}

		// Shortest rotation turning p_fromDirection onto p_toDirection.
		public static Quaternion FromToRotation(Vector3 p_fromDirection, Vector3 p_toDirection)
		{
			Vector3 from = p_fromDirection.normalized;
			Vector3 to = p_toDirection.normalized;
			if (from.sqrMagnitude == 0f || to.sqrMagnitude == 0f)
			{
				return identity;
			}
			float dot = Vector3.Dot(from, to);
			if (dot < -0.999999f)
			{
				// Opposite directions: half a turn about any axis perpendicular to from.
				Vector3 axis = Vector3.Cross(Vector3.right, from);
				if (axis.sqrMagnitude < 1E-06f)
				{
					axis = Vector3.Cross(Vector3.up, from);
				}
				return AngleAxis(180f, axis);
			}
			Vector3 cross = Vector3.Cross(from, to);
			return Normalized(new Quaternion(cross.x, cross.y, cross.z, 1f + dot));
		}

		public static Quaternion Inverse(Quaternion p_rotation)
		{
			float sqrLength = Dot(p_rotation, p_rotation);
			if (sqrLength == 0f)
			{
				return identity;
			}
			return new Quaternion(-p_rotation.x / sqrLength, -p_rotation.y / sqrLength, -p_rotation.z / sqrLength, p_rotation.w / sqrLength);
		}

		// Spherical interpolation along the shorter arc, p_t clamped to [0, 1].
		public static Quaternion Slerp(Quaternion p_a, Quaternion p_b, float p_t) => SlerpUnclamped(p_a, p_b, Mathf.Clamp01(p_t));

		public static Quaternion SlerpUnclamped(Quaternion p_a, Quaternion p_b, float p_t)
		{
			double dot = Dot(p_a, p_b);
			Quaternion b = p_b;
			if (dot < 0.0)
			{
				dot = -dot;
				b = new Quaternion(-p_b.x, -p_b.y, -p_b.z, -p_b.w);
			}
			double wa;
			double wb;
			if (dot > 0.9995)
			{
				wa = 1.0 - p_t;
				wb = p_t;
			}
			else
			{
				double theta = Math.Acos(dot);
				double sinTheta = Math.Sin(theta);
				wa = Math.Sin((1.0 - p_t) * theta) / sinTheta;
				wb = Math.Sin(p_t * theta) / sinTheta;
			}
			return Normalized(new Quaternion(
				(float)(wa * p_a.x + wb * b.x),
				(float)(wa * p_a.y + wb * b.y),
				(float)(wa * p_a.z + wb * b.z),
				(float)(wa * p_a.w + wb * b.w)));
		}

		// Normalized linear interpolation along the shorter arc, p_t clamped to [0, 1].
		public static Quaternion Lerp(Quaternion p_a, Quaternion p_b, float p_t)
		{
			float t = Mathf.Clamp01(p_t);
			float sign = Dot(p_a, p_b) < 0f ? -1f : 1f;
			float wa = 1f - t;
			float wb = t * sign;
			return Normalized(new Quaternion(wa * p_a.x + wb * p_b.x, wa * p_a.y + wb * p_b.y, wa * p_a.z + wb * p_b.z, wa * p_a.w + wb * p_b.w));
		}

		// Applies p_b first, then p_a.
		public static Quaternion operator *(Quaternion p_a, Quaternion p_b)
		{
			return new Quaternion(
				p_a.w * p_b.x + p_a.x * p_b.w + p_a.y * p_b.z - p_a.z * p_b.y,
				p_a.w * p_b.y + p_a.y * p_b.w + p_a.z * p_b.x - p_a.x * p_b.z,
				p_a.w * p_b.z + p_a.z * p_b.w + p_a.x * p_b.y - p_a.y * p_b.x,
				p_a.w * p_b.w - p_a.x * p_b.x - p_a.y * p_b.y - p_a.z * p_b.z);
		}

		public static Vector3 operator *(Quaternion p_rotation, Vector3 p_point)
		{
			// v' = v + 2w(u x v) + 2u x (u x v), with u the vector part.
			Vector3 u = new Vector3(p_rotation.x, p_rotation.y, p_rotation.z);
			Vector3 t = 2f * Vector3.Cross(u, p_point);
			return p_point + p_rotation.w * t + Vector3.Cross(u, t);
		}

		private static Quaternion Normalized(Quaternion p_q)
		{
			float length = MathF.Sqrt(Dot(p_q, p_q));
			if (length < Mathf.Epsilon)
			{
				return identity;
			}
			return new Quaternion(p_q.x / length, p_q.y / length, p_q.z / length, p_q.w / length);
		}

		private static float WrapDegrees(double p_radians)
		{
			double degrees = p_radians * (180.0 / Math.PI);
			degrees %= 360.0;
			if (degrees < 0.0)
			{
				degrees += 360.0;
			}
			float result = (float)degrees;
			return result >= 360f ? 0f : result;
		}

		// Rotation whose matrix has the given orthonormal columns (images of +x, +y, +z).
		internal static Quaternion FromBasis(Vector3 p_right, Vector3 p_up, Vector3 p_forward)
		{
			double m00 = p_right.x, m10 = p_right.y, m20 = p_right.z;
			double m01 = p_up.x, m11 = p_up.y, m21 = p_up.z;
			double m02 = p_forward.x, m12 = p_forward.y, m22 = p_forward.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0.0)
			{
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			}
			else
			{
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			return Normalized(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
		}
	}
}
