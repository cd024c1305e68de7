// Engine stand-in: Random, the engine's global random number source, backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static int currentSeed = System.Environment.TickCount;
        private static System.Random rng = new System.Random(currentSeed);

        /// <summary>Setting the seed restarts the sequence, so the same seed gives the same numbers.</summary>
        public static int seed
        {
            get => currentSeed;
            set
            {
                currentSeed = value;
                rng = new System.Random(value);
            }
        }

        /// <summary>A float between min and max.</summary>
        public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();

        /// <summary>An int from min up to but not including max; min when they are equal.</summary>
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return rng.Next(min, max);
            }
            if (min > max)
            {
                return min - rng.Next(0, min - max);
            }
            return min;
        }
    }
}
