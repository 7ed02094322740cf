// Part of the ad stand-ins (AdMob and Unity Ads): what happens some frames later, a full-screen ad
// covering the game (Engine.AdsShowing) until it closes, and the host's "ads skip" taken by the next ad shown.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class AdFrames
{
    public const int Load = 30;
    public const int Watch = 120;

    private static List<(int frame, Action action)> s_pending = new List<(int frame, Action action)>();

    static AdFrames()
    {
        Engine.AfterUpdate += Run;
        Engine.OnReset += () => s_pending.Clear();
    }

    public static void After(int frames, Action action)
    {
        s_pending.Add((Time.frameCount + frames, action));
    }

    private static void Run()
    {
        List<(int frame, Action action)> due = s_pending.FindAll(p => p.frame <= Time.frameCount);
        s_pending.RemoveAll(p => p.frame <= Time.frameCount);
        foreach (var p in due)
        {
            p.action();
        }
    }

    public static void Cover(Action closed)
    {
        Engine.AdsShowing++;
        After(Watch, () =>
        {
            Engine.AdsShowing--;
            closed();
        });
    }

    public static bool TakeSkip()
    {
        bool skip = Engine.SkipNextAd;
        Engine.SkipNextAd = false;
        return skip;
    }
}
