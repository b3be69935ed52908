// Stand-in for the Unity engine's Matrix4x4 (UnityEngine), written for this project: a 4x4 float matrix acting on column vectors, fields mRowColumn.
using System;
using System.Globalization;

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

		public static Matrix4x4 zero => new Matrix4x4();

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

		public bool isIdentity => this == identity;

		public Matrix4x4 transpose
		{
			get
			{
				Matrix4x4 result = new Matrix4x4();
				for (int row = 0; row < 4; row++)
				{
					for (int column = 0; column < 4; column++)
					{
						result[row, column] = this[column, row];
					}
				}
				return result;
			}
		}

		public float determinant
		{
			get
			{
				double[] m = ToArray(this);
				double[] cofactors = Cofactors(m);
				return (float)(m[0] * cofactors[0] + m[4] * cofactors[4] + m[8] * cofactors[8] + m[12] * cofactors[12]);
			}
		}

		// The zero matrix when this one is singular.
		public Matrix4x4 inverse
		{
			get
			{
				double[] m = ToArray(this);
				double[] cofactors = Cofactors(m);
				double det = m[0] * cofactors[0] + m[4] * cofactors[4] + m[8] * cofactors[8] + m[12] * cofactors[12];
				if (det == 0.0)
				{
					return zero;
				}
				Matrix4x4 result = new Matrix4x4();
				for (int row = 0; row < 4; row++)
				{
					for (int column = 0; column < 4; column++)
					{
						// Inverse = transposed cofactor matrix / determinant.
						result[row, column] = (float)(cofactors[column + row * 4] / det);
					}
				}
				return result;
			}
		}

		// Full projective transform: divides by the resulting w.
		public Vector3 MultiplyPoint(Vector3 p_point)
		{
			float px = m00 * p_point.x + m01 * p_point.y + m02 * p_point.z + m03;
			float py = m10 * p_point.x + m11 * p_point.y + m12 * p_point.z + m13;
			float pz = m20 * p_point.x + m21 * p_point.y + m22 * p_point.z + m23;
			float pw = m30 * p_point.x + m31 * p_point.y + m32 * p_point.z + m33;
			return new Vector3(px / pw, py / pw, pz / pw);
		}

		// Affine transform: ignores the bottom row.
		public Vector3 MultiplyPoint3x4(Vector3 p_point)
		{
			return new Vector3(
				m00 * p_point.x + m01 * p_point.y + m02 * p_point.z + m03,
				m10 * p_point.x + m11 * p_point.y + m12 * p_point.z + m13,
				m20 * p_point.x + m21 * p_point.y + m22 * p_point.z + m23);
		}

		// Direction transform: ignores translation.
		public Vector3 MultiplyVector(Vector3 p_vector)
		{
			return new Vector3(
				m00 * p_vector.x + m01 * p_vector.y + m02 * p_vector.z,
				m10 * p_vector.x + m11 * p_vector.y + m12 * p_vector.z,
				m20 * p_vector.x + m21 * p_vector.y + m22 * p_vector.z);
		}

		public void SetTRS(Vector3 p_position, Quaternion p_rotation, Vector3 p_scale)
		{
			this = TRS(p_position, p_rotation, p_scale);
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

		public static bool operator ==(Matrix4x4 p_a, Matrix4x4 p_b)
		{
			for (int i = 0; i < 16; i++)
			{
				if (p_a[i] != p_b[i])
				{
					return false;
				}
			}
			return true;
		}

		public static bool operator !=(Matrix4x4 p_a, Matrix4x4 p_b) => !(p_a == p_b);

		public override bool Equals(object p_other) => p_other is Matrix4x4 && this == (Matrix4x4)p_other;

		public override int GetHashCode()
		{
			HashCode hash = new HashCode();
			for (int i = 0; i < 16; i++)
			{
				hash.Add(this[i]);
			}
			return hash.ToHashCode();
		}

		// Four rows of tab-separated values.
		public override string ToString()
		{
			string result = "";
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					result += this[row, column].ToString("F5", CultureInfo.InvariantCulture) + (column < 3 ? "\t" : "\n");
				}
			}
			return result;
		}

		private static double[] ToArray(Matrix4x4 p_m)
		{
			double[] result = new double[16];
			for (int i = 0; i < 16; i++)
			{
				result[i] = p_m[i];
			}
			return result;
		}

		// Cofactor of each entry, same column-major layout as the input.
		private static double[] Cofactors(double[] p_m)
		{
			double[] result = new double[16];
			double[] minor = new double[9];
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					int k = 0;
					for (int c = 0; c < 4; c++)
					{
						if (c == column)
						{
							continue;
						}
						for (int r = 0; r < 4; r++)
						{
							if (r == row)
							{
								continue;
							}
							minor[k++] = p_m[r + c * 4];
						}
					}
					double det3 = minor[0] * (minor[4] * minor[8] - minor[7] * minor[5])
						- minor[3] * (minor[1] * minor[8] - minor[7] * minor[2])
						+ minor[6] * (minor[1] * minor[5] - minor[4] * minor[2]);
					result[row + column * 4] = ((row + column) % 2 == 0) ? det3 : -det3;
				}
			}
			return result;
		}
	}
}
