using System;

/// <summary>
/// WELL512 의사 난수 (Panneton, L'Ecuyer, Matsumoto): 16 words of state, seeded once through a
/// SplitMix32 mix from GAME_RANDOM_SEED when set (as UnityEngine.Random here), else from the clock.
/// Next(max) gives 0 .. max-1.
/// </summary>
public static class Well512
{
	private static readonly uint[] state = new uint[16];
	private static uint index = 0;
	private static readonly object sync = new object();

	static Well512()
	{
		uint seed = (uint)Environment.TickCount ^ (uint)DateTime.UtcNow.Ticks;
		int nSeed;
		if (int.TryParse(Environment.GetEnvironmentVariable("GAME_RANDOM_SEED"), out nSeed))
			seed = (uint)nSeed;
		Seed(seed);
	}

	private static void Seed(uint seed)
	{
		index = 0;
		for (int i = 0; i < 16; i++)
		{
			// SplitMix32 로 상태를 채운다 (모두 0 이 되지 않게).
			seed += 0x9E3779B9u;
			uint z = seed;
			z = (z ^ (z >> 16)) * 0x85EBCA6Bu;
			z = (z ^ (z >> 13)) * 0xC2B2AE35u;
			state[i] = z ^ (z >> 16);
		}
	}

	private static uint NextUInt()
	{
		lock (sync)
		{
			uint a, b, c, d;
			a = state[index];
			c = state[(index + 13) & 15];
			b = a ^ c ^ (a << 16) ^ (c << 15);
			c = state[(index + 9) & 15];
			c ^= (c >> 11);
			a = state[index] = b ^ c;
			d = a ^ ((a << 5) & 0xDA442D24u);
			index = (index + 15) & 15;
			a = state[index];
			state[index] = a ^ b ^ d ^ (a << 2) ^ (b << 18) ^ (c << 28);
			return state[index];
		}
	}

	/// <summary>
	/// 0 이상 nMax 미만 (nMax 가 0 이면 0).
	/// </summary>
	public static uint Next(uint nMax)
	{
		if (nMax == 0)
			return 0;
		return NextUInt() % nMax;
	}
}
