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

	}
}
