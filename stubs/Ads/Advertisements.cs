// Stand-in for the Unity Ads plug-in's UnityEngine.Advertisements: placements are ready some frames after
// Initialize and again after each show; Show prints an [ad] line and the ad ends by itself, Finished or
// (Engine.SkipNextAd) Skipped.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private const int ReadyFrames = 30;
        private const int WatchFrames = 120;

        private static bool s_initialized;
        private static HashSet<string> s_busy = new HashSet<string>();
        private static int s_frame;
        private static List<(int frame, Action action)> s_pending = new List<(int frame, Action action)>();

        static Advertisement()
        {
            Engine.AfterUpdate += Run;
            Engine.OnReset += () =>
            {
                s_initialized = false;
                s_busy.Clear();
                s_pending.Clear();
            };
        }

        public static void Initialize(string gameId)
        {
            After(ReadyFrames, () => s_initialized = true);
        }

        public static bool IsReady(string placementId)
        {
            return s_initialized && !s_busy.Contains(placementId);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!IsReady(placementId))
            {
                showOptions.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            s_busy.Add(placementId);
            ShowResult result = Engine.SkipNextAd ? ShowResult.Skipped : ShowResult.Finished;
            Engine.SkipNextAd = false;
            Console.WriteLine("[ad] UnityAds " + placementId + " shown");
            After(WatchFrames, () =>
            {
                showOptions.resultCallback?.Invoke(result);
                After(ReadyFrames, () => s_busy.Remove(placementId));
            });
        }

        private static void After(int frames, Action action)
        {
            s_pending.Add((s_frame + frames, action));
        }

        private static void Run()
        {
            ++s_frame;
            List<(int frame, Action action)> due = s_pending.FindAll(p => p.frame <= s_frame);
            s_pending.RemoveAll(p => p.frame <= s_frame);
            foreach (var p in due)
            {
                p.action();
            }
        }
    }
}
