// Stand-in for the engine's Random (UnityEngine): a seedable, deterministic xorshift128 generator.
using System;
using System.Runtime.Serialization;

namespace UnityEngine
{
    public static class Random
    {
        [Serializable]
        [DataContract]
        public struct State
        {
            [DataMember] internal uint s0;
            [DataMember] internal uint s1;
            [DataMember] internal uint s2;
            [DataMember] internal uint s3;
        }

        // Fixed start so that a run is repeatable until the game seeds it.
        private const int DefaultSeed = 0x5EED;
        /// <summary>
        /// Unity seeds its generator from an arbitrary value such as the clock when it starts, so
        /// its sequence changes from run to run, unlike this stub.
        /// </summary>
        private static State current = Seeded(DefaultSeed);

        private static State Seeded(int seed)
        {
            State s;
            s.s0 = (uint)seed;
            s.s1 = s.s0 * 1812433253u + 1u;
            s.s2 = s.s1 * 1812433253u + 1u;
            s.s3 = s.s2 * 1812433253u + 1u;
            return s;
        }

        public static void InitState(int seed)
        {
            current = Seeded(seed);
        }

        public static State state
        {
            get { return current; }
            set { current = value; }
        }

        private static uint NextUInt()
        {
            uint t = current.s0 ^ (current.s0 << 11);
            current.s0 = current.s1;
            current.s1 = current.s2;
            current.s2 = current.s3;
            current.s3 = current.s3 ^ (current.s3 >> 19) ^ t ^ (t >> 8);
            return current.s3;
        }

        // Uniform in [0, 1], both ends included.
        public static float value
        {
            get { return (NextUInt() & 0x7FFFFFu) / 8388607f; }
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            float t = value;
            return min * (1f - t) + max * t;
        }

        // min included, max excluded; returns min when they are equal.
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            if (min < max)
            {
                ulong span = (ulong)((long)max - min);
                return (int)(min + (long)(NextUInt() % span));
            }
            ulong backSpan = (ulong)((long)min - max);
            return (int)(min - (long)(NextUInt() % backSpan));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = value * Mathf.PI * 2f;
                float radius = (float)Math.Sqrt(value);
                return new Vector2((float)Math.Cos(angle) * radius, (float)Math.Sin(angle) * radius);
            }
        }
    }
}
