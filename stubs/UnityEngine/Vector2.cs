// Stand-in for the Unity engine's Vector2 (UnityEngine), written for this project: a 2D vector, with Unity's implicit conversion from Vector3.

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float p_x, float p_y)
		{
			x = p_x;
			y = p_y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);

		public static Vector2 operator +(Vector2 p_a, Vector2 p_b) => new Vector2(p_a.x + p_b.x, p_a.y + p_b.y);
		public static Vector2 operator -(Vector2 p_a, Vector2 p_b) => new Vector2(p_a.x - p_b.x, p_a.y - p_b.y);
		public static Vector2 operator *(Vector2 p_a, float p_d) => new Vector2(p_a.x * p_d, p_a.y * p_d);

		// Drops z.
		public static implicit operator Vector2(Vector3 p_v) => new Vector2(p_v.x, p_v.y);
	}
}
