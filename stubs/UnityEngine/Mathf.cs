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
		public static float Asin(float p_f) => MathF.Asin(p_f);
		public static float Acos(float p_f) => MathF.Acos(p_f);
		public static float Atan(float p_f) => MathF.Atan(p_f);
		public static float Atan2(float p_y, float p_x) => MathF.Atan2(p_y, p_x);
		public static float Sqrt(float p_f) => MathF.Sqrt(p_f);
		public static float Abs(float p_f) => Math.Abs(p_f);
		public static int Abs(int p_value) => Math.Abs(p_value);
		public static float Pow(float p_f, float p_p) => MathF.Pow(p_f, p_p);
		public static float Exp(float p_power) => MathF.Exp(p_power);
		public static float Log(float p_f) => MathF.Log(p_f);
		public static float Log(float p_f, float p_p) => MathF.Log(p_f, p_p);
		public static float Log10(float p_f) => MathF.Log10(p_f);
		public static float Ceil(float p_f) => MathF.Ceiling(p_f);
		public static float Floor(float p_f) => MathF.Floor(p_f);
		// Rounds half to even, as System.Math.Round does.
		public static float Round(float p_f) => MathF.Round(p_f);
		public static int CeilToInt(float p_f) => (int)MathF.Ceiling(p_f);
		public static int FloorToInt(float p_f) => (int)MathF.Floor(p_f);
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

		public static float LerpUnclamped(float p_a, float p_b, float p_t)
		{
			return p_a + (p_b - p_a) * p_t;
		}

		public static float InverseLerp(float p_a, float p_b, float p_value)
		{
			if (p_a == p_b)
			{
				return 0f;
			}
			return Clamp01((p_value - p_a) / (p_b - p_a));
		}

		public static float SmoothStep(float p_from, float p_to, float p_t)
		{
			float t = Clamp01(p_t);
			t = t * t * (3f - 2f * t);
			return p_from + (p_to - p_from) * t;
		}

		public static float MoveTowards(float p_current, float p_target, float p_maxDelta)
		{
			if (Math.Abs(p_target - p_current) <= p_maxDelta)
			{
				return p_target;
			}
			return p_current + Sign(p_target - p_current) * p_maxDelta;
		}

		// Wraps p_t into [0, p_length).
		public static float Repeat(float p_t, float p_length)
		{
			return Clamp(p_t - MathF.Floor(p_t / p_length) * p_length, 0f, p_length);
		}

		// Goes 0 -> p_length -> 0 as p_t grows by 2 * p_length.
		public static float PingPong(float p_t, float p_length)
		{
			float t = Repeat(p_t, p_length * 2f);
			return p_length - Math.Abs(t - p_length);
		}

		// Shortest signed difference from p_current to p_target, in degrees within (-180, 180].
		public static float DeltaAngle(float p_current, float p_target)
		{
			float delta = Repeat(p_target - p_current, 360f);
			if (delta > 180f)
			{
				delta -= 360f;
			}
			return delta;
		}

		public static float LerpAngle(float p_a, float p_b, float p_t)
		{
			return p_a + DeltaAngle(p_a, p_b) * Clamp01(p_t);
		}

		public static float MoveTowardsAngle(float p_current, float p_target, float p_maxDelta)
		{
			float delta = DeltaAngle(p_current, p_target);
			if (-p_maxDelta < delta && delta < p_maxDelta)
			{
				return p_target;
			}
			return MoveTowards(p_current, p_current + delta, p_maxDelta);
		}

		public static bool Approximately(float p_a, float p_b)
		{
			float scale = Math.Max(Math.Abs(p_a), Math.Abs(p_b));
			return Math.Abs(p_b - p_a) < Math.Max(1E-06f * scale, Epsilon * 8f);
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

		public static float SmoothDampAngle(float p_current, float p_target, ref float p_currentVelocity, float p_smoothTime, float p_maxSpeed, float p_deltaTime)
		{
			float target = p_current + DeltaAngle(p_current, p_target);
			return SmoothDamp(p_current, target, ref p_currentVelocity, p_smoothTime, p_maxSpeed, p_deltaTime);
		}

		public static bool IsPowerOfTwo(int p_value)
		{
			return p_value > 0 && (p_value & (p_value - 1)) == 0;
		}

		public static int NextPowerOfTwo(int p_value)
		{
			int result = 1;
			while (result < p_value)
			{
				result <<= 1;
			}
			return result;
		}
	}
}
