// Stand-in for UnityEngine's Random: a seedable generator (the host seeds it with InitState).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_random = new System.Random(0);

        public static void InitState(int seed)
        {
            s_random = new System.Random(seed);
        }

        public static float Range(float min, float max)
        {
            return min + (float)s_random.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            return min >= max ? min : s_random.Next(min, max);
        }
    }
}
