// Working replacement for the studio framework's math helpers (com.aquiris.math.XMath), written from
// this project's callers.
using UnityEngine;

namespace com.aquiris.math
{
	public static class XMath
	{
		// Distance on the ground plane: y is ignored.
		public static float XZDistance(Vector3 p_a, Vector3 p_b)
		{
			float dx = p_a.x - p_b.x;
			float dz = p_a.z - p_b.z;
			return Mathf.Sqrt(dx * dx + dz * dz);
		}

		public static Vector3 XZPosition(Vector3 p_vector)
		{
			return new Vector3(p_vector.x, 0f, p_vector.z);
		}

		// Distance from p_point to the infinite line through p_linePoint along p_lineDirection.
		// src/CubeField.cs passes the field's centre and its transform.right, a direction rather than a
		// second point, so the third argument is read as a direction (of any length).
		public static float PointLineDistance(Vector3 p_point, Vector3 p_linePoint, Vector3 p_lineDirection)
		{
			Vector3 offset = p_point - p_linePoint;
			float lengthSqr = p_lineDirection.sqrMagnitude;
			if (lengthSqr <= 0f)
			{
				return offset.magnitude;
			}
			Vector3 along = p_lineDirection * (Vector3.Dot(offset, p_lineDirection) / lengthSqr);
			return (offset - along).magnitude;
		}
	}
}
