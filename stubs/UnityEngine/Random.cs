// Stand-in for UnityEngine.Random: one seedable generator; Range over ints excludes max (and accepts min > max), over floats includes max.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random(Environment.TickCount);

        /// <summary>Restarts the sequence from the given seed: the same seed gives the same values.</summary>
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>A float in 0..1, both ends included.</summary>
        public static float value => generator.Next(0, (1 << 24) + 1) / (float)(1 << 24);

        /// <summary>
        /// An int from min up to but not including max. When min &gt; max the range runs the other way, still
        /// without max: Range(-4, -8) gives -4, -5, -6 or -7. Range(n, n) gives n.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
                return minInclusive;
            if (minInclusive < maxExclusive)
                return (int)(minInclusive + generator.NextInt64((long)maxExclusive - minInclusive));
            return (int)(minInclusive - generator.NextInt64((long)minInclusive - maxExclusive));
        }

        /// <summary>A float between min and max, both included; min &gt; max works too.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            float result = minInclusive + (maxInclusive - minInclusive) * t;
            // Keep float rounding from stepping outside the two bounds.
            float lo = Math.Min(minInclusive, maxInclusive), hi = Math.Max(minInclusive, maxInclusive);
            return result < lo ? lo : result > hi ? hi : result;
        }
    }
}
