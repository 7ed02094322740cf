// Stand-in for UnityEngine's Social API (and UnityEngine.SocialPlatforms.ILocalUser): the sign-in
// service. Signing in, reporting a score and opening the achievements or leaderboard UI print
// `[social] ...` lines.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            /// <summary>
            /// Sign-in always succeeds at once, while in Unity the result comes from the platform's
            /// service.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("[social] signed in");
                if (callback != null)
                {
                    callback(true);
                }
            }
        }

        static LocalUser s_localUser = new LocalUser();

        public static ILocalUser localUser
        {
            get { return s_localUser; }
        }

        /// <summary>
        /// Nothing is sent, and success is always reported.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[social] report score " + score + " to " + board);
            if (callback != null)
            {
                callback(true);
            }
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[social] achievements");
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[social] leaderboard");
        }
    }
}
