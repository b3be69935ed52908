// Stand-in for the Unity engine's Mathf (UnityEngine), written for this project: float math helpers, angles in degrees where Unity uses degrees.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);
		public const float Epsilon = float.Epsilon;

		public static float Sin(float p_f) => MathF.Sin(p_f);
		public static float Cos(float p_f) => MathF.Cos(p_f);
		public static float Tan(float p_f) => MathF.Tan(p_f);
		public static float Sqrt(float p_f) => MathF.Sqrt(p_f);
		public static float Abs(float p_f) => Math.Abs(p_f);
		public static int RoundToInt(float p_f) => (int)MathF.Round(p_f);
		// 1 for zero and positive values, -1 for negative ones.
		public static float Sign(float p_f) => p_f >= 0f ? 1f : -1f;

		public static float Min(float p_a, float p_b) => p_a < p_b ? p_a : p_b;
		public static float Max(float p_a, float p_b) => p_a > p_b ? p_a : p_b;
		public static int Max(int p_a, int p_b) => p_a > p_b ? p_a : p_b;

		public static float Clamp(float p_value, float p_min, float p_max)
		{
			if (p_value < p_min)
			{
				return p_min;
			}
			return p_value > p_max ? p_max : p_value;
		}

		public static int Clamp(int p_value, int p_min, int p_max)
		{
			if (p_value < p_min)
			{
				return p_min;
			}
			return p_value > p_max ? p_max : p_value;
		}

		public static float Clamp01(float p_value)
		{
			return Clamp(p_value, 0f, 1f);
		}

		public static float Lerp(float p_a, float p_b, float p_t)
		{
			return p_a + (p_b - p_a) * Clamp01(p_t);
		}

	}
}
