// Stand-in for Unity 5 (engine): UnityEngine.Random, called members only. Seeded from the env var
// GAME_RANDOM_SEED when set, else from the clock, like a device.
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static System.Random s_random = CreateRandom();

		private static System.Random CreateRandom()
		{
			string strSeed = Environment.GetEnvironmentVariable("GAME_RANDOM_SEED");
			int nSeed;
			if (!string.IsNullOrEmpty(strSeed) && int.TryParse(strSeed, out nSeed))
				return new System.Random(nSeed);
			return new System.Random();
		}

		internal static void ResetSeed()
		{
			s_random = CreateRandom();
		}

		// [0, 1] inclusive.
		public static float value
		{
			get { return (float)(s_random.Next(0, 16777217) / 16777216.0); }
		}

		// min inclusive, max inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min inclusive, max exclusive; returns min when max <= min + 0.
		public static int Range(int min, int max)
		{
			if (max == min)
				return min;
			if (max > min)
				return min + (int)(s_random.NextDouble() * ((long)max - min));
			return min - (int)(s_random.NextDouble() * ((long)min - max));
		}
	}
}
