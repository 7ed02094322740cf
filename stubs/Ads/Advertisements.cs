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
        private static bool s_initialized;
        private static HashSet<string> s_busy = new HashSet<string>();

        static Advertisement()
        {
            Engine.OnReset += () =>
            {
                s_initialized = false;
                s_busy.Clear();
            };
        }

        public static void Initialize(string gameId)
        {
            AdFrames.After(AdFrames.Load, () => s_initialized = true);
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
            ShowResult result = AdFrames.TakeSkip() ? ShowResult.Skipped : ShowResult.Finished;
            Console.WriteLine("[ad] UnityAds " + placementId + " shown");
            AdFrames.Cover(() =>
            {
                showOptions.resultCallback?.Invoke(result);
                AdFrames.After(AdFrames.Load, () => s_busy.Remove(placementId));
            });
        }
    }
}
