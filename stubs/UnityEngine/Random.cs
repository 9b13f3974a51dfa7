// Stand-in for Unity's Random (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public static class Random
    {
        static int seedValue = System.Environment.TickCount;
        static System.Random rng = new System.Random(seedValue);

        // Setting the seed restarts the sequence: the same seed gives the same numbers.
        public static int seed
        {
            get { return seedValue; }
            set { seedValue = value; rng = new System.Random(value); }
        }

        // 0..1, both ends included.
        public static float value { get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); } }

        // min included, max excluded (max < min: the range (max, min]).
        public static int Range(int min, int max)
        {
            if (min < max) return min + rng.Next(max - min);
            if (min > max) return min - rng.Next(min - max);
            return min;
        }

        // min..max, both included.
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
