// Stand-in for UnityEngine's Screen and SleepTimeout: a fixed 1280 x 720 screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
