// Stand-in for the Unity engine's Mathf (UnityEngine), written for this project: float math helpers, angles in degrees where Unity uses degrees.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);
		public const float Epsilon = float.Epsilon;

		public static float Sin(float p_f) => MathF.Sin(p_f);
		public static float Cos(float p_f) => MathF.Cos(p_f);
		public static float Tan(float p_f) => MathF.Tan(p_f);
		public static float Atan2(float p_y, float p_x) => MathF.Atan2(p_y, p_x);
		public static float Sqrt(float p_f) => MathF.Sqrt(p_f);
		public static float Abs(float p_f) => Math.Abs(p_f);
		public static int Abs(int p_value) => Math.Abs(p_value);
		public static int RoundToInt(float p_f) => (int)MathF.Round(p_f);
		// 1 for zero and positive values, -1 for negative ones.
		public static float Sign(float p_f) => p_f >= 0f ? 1f : -1f;

		public static float Min(float p_a, float p_b) => p_a < p_b ? p_a : p_b;
		public static int Min(int p_a, int p_b) => p_a < p_b ? p_a : p_b;
		public static float Max(float p_a, float p_b) => p_a > p_b ? p_a : p_b;
		public static int Max(int p_a, int p_b) => p_a > p_b ? p_a : p_b;

		public static float Min(params float[] p_values)
		{
			if (p_values.Length == 0)
			{
				return 0f;
			}
			float result = p_values[0];
			for (int i = 1; i < p_values.Length; i++)
			{
				if (p_values[i] < result)
				{
					result = p_values[i];
				}
			}
			return result;
		}

		public static int Min(params int[] p_values)
		{
			if (p_values.Length == 0)
			{
				return 0;
			}
			int result = p_values[0];
			for (int i = 1; i < p_values.Length; i++)
			{
				if (p_values[i] < result)
				{
					result = p_values[i];
				}
			}
			return result;
		}

		public static float Max(params float[] p_values)
		{
			if (p_values.Length == 0)
			{
				return 0f;
			}
			float result = p_values[0];
			for (int i = 1; i < p_values.Length; i++)
			{
				if (p_values[i] > result)
				{
					result = p_values[i];
				}
			}
			return result;
		}

		public static int Max(params int[] p_values)
		{
			if (p_values.Length == 0)
			{
				return 0;
			}
			int result = p_values[0];
			for (int i = 1; i < p_values.Length; i++)
			{
				if (p_values[i] > result)
				{
					result = p_values[i];
				}
			}
			return result;
		}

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

		// Critically damped spring toward p_target; p_currentVelocity carries state between calls.
		public static float SmoothDamp(float p_current, float p_target, ref float p_currentVelocity, float p_smoothTime, float p_maxSpeed, float p_deltaTime)
		{
			float smoothTime = Math.Max(0.0001f, p_smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * p_deltaTime;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float maxChange = p_maxSpeed * smoothTime;
			float change = Clamp(p_current - p_target, -maxChange, maxChange);
			float goal = p_current - change;
			float temp = (p_currentVelocity + omega * change) * p_deltaTime;
			p_currentVelocity = (p_currentVelocity - omega * temp) * decay;
			float result = goal + (change + temp) * decay;
			// Never overshoot the original target.
			if ((p_target - p_current > 0f) == (result > p_target))
			{
				result = p_target;
				p_currentVelocity = 0f;
			}
			return result;
		}

	}
}
