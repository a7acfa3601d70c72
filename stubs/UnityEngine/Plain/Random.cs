// Stand-in for the Unity engine (UnityEngine.dll): Random, seedable (InitState or seed).
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();
        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        // Inclusive of both ends.
        public static float value { get { return (float)(s_Random.Next(0, 16777217) / 16777216.0); } }

        // Inclusive of both ends.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // Exclusive of max; min when the range is empty.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return s_Random.Next(min, max);
        }
    }
}
