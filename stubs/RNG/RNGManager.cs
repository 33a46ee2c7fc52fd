// Stand-in for the RNG kit (pseudo-random generators): the Mersenne Twister (MT19937) written out, seeded from the clock.
using System;

public enum pRNGs
{
    RngMersenneTwister
}

public static class RNGManager
{
    private static readonly MersenneTwister s_mersenneTwister =
        new MersenneTwister((uint)Environment.TickCount ^ (uint)DateTime.UtcNow.Ticks);

    // A number in [min, max); min when max <= min.
    public static uint getRandomRange(pRNGs rng, uint min, uint max)
    {
        if (max <= min)
        {
            return min;
        }
        MersenneTwister generator = Generator(rng);
        ulong range = (ulong)max - min;
        // Reject the top values that would favour small results.
        ulong limit = (1UL << 32) / range * range;
        ulong r;
        do
        {
            r = generator.Next();
        }
        while (r >= limit);
        return (uint)(min + r % range);
    }

    public static void Seed(pRNGs rng, uint seed)
    {
        Generator(rng).Seed(seed);
    }

    private static MersenneTwister Generator(pRNGs rng)
    {
        return s_mersenneTwister;
    }

    private sealed class MersenneTwister
    {
        private const int N = 624;
        private const int M = 397;
        private const uint MatrixA = 0x9908B0DFu;
        private const uint UpperMask = 0x80000000u;
        private const uint LowerMask = 0x7FFFFFFFu;

        private readonly uint[] m_state = new uint[N];
        private int m_index;

        public MersenneTwister(uint seed)
        {
            Seed(seed);
        }

        public void Seed(uint seed)
        {
            m_state[0] = seed;
            for (int i = 1; i < N; i++)
            {
                uint prev = m_state[i - 1];
                m_state[i] = unchecked(1812433253u * (prev ^ (prev >> 30)) + (uint)i);
            }
            m_index = N;
        }

        public uint Next()
        {
            if (m_index >= N)
            {
                Twist();
            }
            uint y = m_state[m_index++];
            y ^= y >> 11;
            y ^= (y << 7) & 0x9D2C5680u;
            y ^= (y << 15) & 0xEFC60000u;
            y ^= y >> 18;
            return y;
        }

        private void Twist()
        {
            for (int i = 0; i < N; i++)
            {
                uint y = (m_state[i] & UpperMask) | (m_state[(i + 1) % N] & LowerMask);
                uint next = m_state[(i + M) % N] ^ (y >> 1);
                if ((y & 1u) != 0)
                {
                    next ^= MatrixA;
                }
                m_state[i] = next;
            }
            m_index = 0;
        }
    }
}
