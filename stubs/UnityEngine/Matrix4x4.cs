// Stand-in for the Unity engine's Matrix4x4 (UnityEngine), written for this project: a 4x4 float matrix acting on column vectors, fields mRowColumn.
using System;

namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00;
		public float m10;
		public float m20;
		public float m30;
		public float m01;
		public float m11;
		public float m21;
		public float m31;
		public float m02;
		public float m12;
		public float m22;
		public float m32;
		public float m03;
		public float m13;
		public float m23;
		public float m33;

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 result = new Matrix4x4();
				result.m00 = 1f;
				result.m11 = 1f;
				result.m22 = 1f;
				result.m33 = 1f;
				return result;
			}
		}

		public float this[int p_row, int p_column]
		{
			get
			{
				return this[p_row + p_column * 4];
			}
			set
			{
				this[p_row + p_column * 4] = value;
			}
		}

		// Column-major index: p_index = row + column * 4.
		public float this[int p_index]
		{
			get
			{
				switch (p_index)
				{
					case 0: return m00;
					case 1: return m10;
					case 2: return m20;
					case 3: return m30;
					case 4: return m01;
					case 5: return m11;
					case 6: return m21;
					case 7: return m31;
					case 8: return m02;
					case 9: return m12;
					case 10: return m22;
					case 11: return m32;
					case 12: return m03;
					case 13: return m13;
					case 14: return m23;
					case 15: return m33;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (p_index)
				{
					case 0: m00 = value; break;
					case 1: m10 = value; break;
					case 2: m20 = value; break;
					case 3: m30 = value; break;
					case 4: m01 = value; break;
					case 5: m11 = value; break;
					case 6: m21 = value; break;
					case 7: m31 = value; break;
					case 8: m02 = value; break;
					case 9: m12 = value; break;
					case 10: m22 = value; break;
					case 11: m32 = value; break;
					case 12: m03 = value; break;
					case 13: m13 = value; break;
					case 14: m23 = value; break;
					case 15: m33 = value; break;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		// Affine transform: ignores the bottom row.
		public Vector3 MultiplyPoint3x4(Vector3 p_point)
		{
			return new Vector3(
				m00 * p_point.x + m01 * p_point.y + m02 * p_point.z + m03,
				m10 * p_point.x + m11 * p_point.y + m12 * p_point.z + m13,
				m20 * p_point.x + m21 * p_point.y + m22 * p_point.z + m23);
		}

		// Scales, then rotates, then translates.
		public static Matrix4x4 TRS(Vector3 p_position, Quaternion p_rotation, Vector3 p_scale)
		{
			Matrix4x4 result = Rotate(p_rotation);
			result.m00 *= p_scale.x;
			result.m10 *= p_scale.x;
			result.m20 *= p_scale.x;
			result.m01 *= p_scale.y;
			result.m11 *= p_scale.y;
			result.m21 *= p_scale.y;
			result.m02 *= p_scale.z;
			result.m12 *= p_scale.z;
			result.m22 *= p_scale.z;
			result.m03 = p_position.x;
			result.m13 = p_position.y;
			result.m23 = p_position.z;
			return result;
		}

		public static Matrix4x4 Rotate(Quaternion p_q)
		{
			float x = p_q.x, y = p_q.y, z = p_q.z, w = p_q.w;
			Matrix4x4 result = identity;
			result.m00 = 1f - 2f * (y * y + z * z);
			result.m01 = 2f * (x * y - z * w);
			result.m02 = 2f * (x * z + y * w);
			result.m10 = 2f * (x * y + z * w);
			result.m11 = 1f - 2f * (x * x + z * z);
			result.m12 = 2f * (y * z - x * w);
			result.m20 = 2f * (x * z - y * w);
			result.m21 = 2f * (y * z + x * w);
			result.m22 = 1f - 2f * (x * x + y * y);
			return result;
		}

		public static Matrix4x4 operator *(Matrix4x4 p_a, Matrix4x4 p_b)
		{
			Matrix4x4 result = new Matrix4x4();
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					result[row, column] = p_a[row, 0] * p_b[0, column] + p_a[row, 1] * p_b[1, column] + p_a[row, 2] * p_b[2, column] + p_a[row, 3] * p_b[3, column];
				}
			}
			return result;
		}
	}
}
