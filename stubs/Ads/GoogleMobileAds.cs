// Stand-in for the Google Mobile Ads (AdMob) plug-in's GoogleMobileAds.Api: ads load some frames after
// the request, Show prints an [ad] line and the ad closes by itself, watched or (Engine.SkipNextAd) skipped;
// a banner shows once its ad has loaded.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Does nothing here; the real plug-in initializes the Mobile Ads SDK with the app id.
        /// </summary>
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            /// <summary>
            /// The id is ignored here; the real builder marks that device to receive test ads.
            /// </summary>
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public const int FullWidth = -1;

        public AdSize(int width, int height)
        {
        }
    }

    public enum AdPosition
    {
        Bottom,
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    // What the reward and interstitial ads share: an ad loads AdFrames.Load frames after its request
    // (one load at a time), and Show prints its [ad] line, raises OnAdOpening and covers the game until
    // the ad closes with OnAdClosed.
    public abstract class FullScreenAd
    {
        private bool m_loading;
        protected bool m_loaded;
        protected bool m_destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// Handlers are dropped and no load ever fails here, so this event never fires; the plug-in
        /// raises it when an ad fails to load.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

        protected void Load()
        {
            if (m_loading || m_loaded)
            {
                return;
            }
            m_loading = true;
            AdFrames.After(AdFrames.Load, () =>
            {
                m_loading = false;
                if (!m_destroyed)
                {
                    m_loaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public bool IsLoaded()
        {
            return m_loaded;
        }

        protected void Show(string line, Action opened, Action<bool> closing)
        {
            if (!m_loaded)
            {
                return;
            }
            m_loaded = false;
            bool skip = AdFrames.TakeSkip();
            Console.WriteLine(line);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            opened();
            AdFrames.Cover(() =>
            {
                closing(skip);
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        private static RewardBasedVideoAd s_instance;

        static RewardBasedVideoAd()
        {
            Engine.OnReset += () => s_instance = null;
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new RewardBasedVideoAd();
                }
                return s_instance;
            }
        }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        // A skipped ad closes without a reward.
        public void Show()
        {
            Show("[ad] AdMob reward shown", () => OnAdStarted?.Invoke(this, EventArgs.Empty), skipped =>
            {
                if (!skipped)
                {
                    // The reward is fixed at type reward and amount 1, while the plug-in reports
                    // the type and amount set for the ad unit.
                    OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
                }
            });
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            Show("[ad] AdMob video shown", () => { }, skipped => { });
        }

        public void Destroy()
        {
            m_destroyed = true;
            m_loaded = false;
        }
    }

    public class BannerView
    {
        private bool m_destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }
        public event EventHandler<EventArgs> OnAdOpening { add { } remove { } }
        public event EventHandler<EventArgs> OnAdClosed { add { } remove { } }
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

        public void LoadAd(AdRequest request)
        {
            AdFrames.After(AdFrames.Load, () =>
            {
                if (!m_destroyed)
                {
                    Console.WriteLine("[ad] AdMob banner shown");
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// Only prints a line; the plug-in makes the banner visible.
        /// </summary>
        public void Show()
        {
            Console.WriteLine("[ad] AdMob banner shown");
        }

        public void Hide()
        {
            Console.WriteLine("[ad] AdMob banner hidden");
        }

        public void Destroy()
        {
            m_destroyed = true;
        }
    }
}
