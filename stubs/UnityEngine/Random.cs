// Stand-in for the Unity engine's Random (UnityEngine), written for this project: one shared, seedable generator backed by System.Random.
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static int _seed = Environment.TickCount;
		private static System.Random _random = new System.Random(_seed);

		// Setting the seed restarts the sequence.
		public static int seed
		{
			get
			{
				return _seed;
			}
			set
			{
				_seed = value;
				_random = new System.Random(value);
			}
		}

		// Uniform in [0, 1], both ends included.
		public static float value => _random.Next(0, 0x1000001) / (float)0x1000000;

		// Uniform in [p_min, p_max], both ends included.
		public static float Range(float p_min, float p_max)
		{
			return p_min + (p_max - p_min) * value;
		}

		// Uniform in [p_min, p_max), p_max excluded; p_min when the range is empty. With p_min > p_max, in (p_max, p_min].
		public static int Range(int p_min, int p_max)
		{
			if (p_min < p_max)
			{
				return _random.Next(p_min, p_max);
			}
			if (p_min == p_max)
			{
				return p_min;
			}
			return _random.Next(p_max + 1, p_min + 1);
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				// Uniform height and angle on the unit sphere (Archimedes).
				float z = Range(-1f, 1f);
				float angle = Range(0f, 2f * Mathf.PI);
				float r = MathF.Sqrt(Math.Max(0f, 1f - z * z));
				return new Vector3(r * MathF.Cos(angle), r * MathF.Sin(angle), z);
			}
		}

		public static Vector3 insideUnitSphere => onUnitSphere * MathF.Cbrt((float)_random.NextDouble());

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = Range(0f, 2f * Mathf.PI);
				float r = MathF.Sqrt((float)_random.NextDouble());
				return new Vector2(r * MathF.Cos(angle), r * MathF.Sin(angle));
			}
		}

		// Uniformly distributed rotation.
		public static Quaternion rotation
		{
			get
			{
				double u1 = _random.NextDouble();
				double u2 = _random.NextDouble() * 2.0 * Math.PI;
				double u3 = _random.NextDouble() * 2.0 * Math.PI;
				double a = Math.Sqrt(1.0 - u1);
				double b = Math.Sqrt(u1);
				return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
			}
		}
	}
}
