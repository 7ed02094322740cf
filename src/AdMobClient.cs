using UnityEngine;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif
#if USE_ADMOB
using GoogleMobileAds.Api;
#endif
using System;

public class AdMobClient : AdCom
{
#if USE_ADMOB
    private BannerView m_bannerView;
    private InterstitialAd m_video;
    private RewardBasedVideoAd m_reward;
#endif

    const string m_googleAppId = "ADMOB_APP_ID";
    const string m_googleBannerUnitId = "ADMOB_BANNER_UNIT_ID";
    const string m_googleVideoUnitId = "ADMOB_INTERSTITIAL_UNIT_ID";
    const string m_googleRewardUnitId = "ADMOB_REWARD_UNIT_ID";



    #region Getter
    //-------------------------------------------------------------------------
    public override AdCom.eAdCom adCom { get { return AdCom.eAdCom.AdMob; } }
    //-------------------------------------------------------------------------
    #endregion

    #region external function
    //--------------------------------------------------------------------------
    public override void initialize()
    {
#if USE_ADMOB
        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(m_googleAppId);
        m_reward = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        m_reward.OnAdLoaded += HandleRewardLoaded;
        // Called when an ad request failed to load.
        m_reward.OnAdFailedToLoad += HandleRewardFailedToLoad;
        // Called when an ad is shown.
        m_reward.OnAdOpening += HandleRewardOpened;
        // Called when the ad starts to play.
        m_reward.OnAdStarted += HandleRewardStarted;
        // Called when the user should be rewarded for watching a video.
        m_reward.OnAdRewarded += HandleRewardRewarded;
        // Called when the ad is closed.
        m_reward.OnAdClosed += HandleRewardClosed;
        // Called when the ad click caused the user to leave the application.
        m_reward.OnAdLeavingApplication += HandleRewardLeftApplication;

        requestBanner();
        requestVideo();
        requestReward();
#endif
    }
    protected override bool showReward( Action<AdCom.eCallBackResult, AdCom.eAdCom> callback = null )
    {
#if USE_ADMOB
        if( this.isLoadedReward() == true )
        {
            base.showReward( callback );
            this.m_reward.Show();
            return true;
        }
        MonoBehaviour.print( "Reward based video ad is not ready yet" );
#endif
        return false;
    }
    //-------------------------------------------------------------------------
    protected override bool showVideo( Action<AdCom.eCallBackResult, AdCom.eAdCom> callback = null )
    {
#if USE_ADMOB
        if( this.isLoadedVideo() == true )
        {
            base.showVideo( callback );
            this.m_video.Show();
            return true;
        }
        MonoBehaviour.print( "video is not ready yet" );
#endif
        return false;
    }
    //-------------------------------------------------------------------------
    public override void showBanner()
    {
#if USE_ADMOB
        if( m_bannerView == null )
            return;
        this.m_bannerView.Show();
#endif
    }
    //-------------------------------------------------------------------------
    public override void hideBanner()
    {
#if USE_ADMOB
        if( m_bannerView == null )
            return;
        this.m_bannerView.Hide();
#endif
    }
    #endregion

#region internal function
#if USE_ADMOB
    //-------------------------------------------------------------------------
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice( AdRequest.TestDeviceSimulator )
            .AddTestDevice( "TEST_DEVICE_ID" )
            .Build();
    }
    //-------------------------------------------------------------------------
    private void requestBanner()
    {
        if( this.m_bannerView != null )  this.m_bannerView.Destroy();
        // Create a full-width banner, 50 high, at the bottom of the screen.
        this.m_bannerView = new BannerView( m_googleBannerUnitId, new AdSize( AdSize.FullWidth, 50 ), AdPosition.Bottom );

        // Called when an ad request has successfully loaded.
        m_bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        m_bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is shown.
        m_bannerView.OnAdOpening += HandleAdOpened;
        // Called when the ad is closed.
        m_bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        m_bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Create an empty ad request.
        AdRequest request = this.CreateAdRequest();

        // Load the banner with the request.
        this.m_bannerView.LoadAd( request );
    }
    //-------------------------------------------------------------------------
    protected override void requestVideo()
    {
        if( this.m_video != null ) this.m_video.Destroy();

        // Create an interstitial.
        this.m_video = new InterstitialAd( m_googleVideoUnitId );

        // Called when an ad request has successfully loaded.
        m_video.OnAdLoaded += HandleVideoLoaded;
        // Called when an ad request failed to load.
        m_video.OnAdFailedToLoad += HandleVideoFailedToLoad;
        // Called when an ad is shown.
        m_video.OnAdOpening += HandleVideoOpened;
        // Called when the ad is closed.
        m_video.OnAdClosed += HandleVideoClosed;
        // Called when the ad click caused the user to leave the application.
        m_video.OnAdLeavingApplication += HandleVideoLeftApplication;

        // Create an empty ad request.
        AdRequest request = this.CreateAdRequest();

        // Load the interstitial with the request.
        this.m_video.LoadAd( request );
    }
    //-------------------------------------------------------------------------
    protected override void requestReward()
    {
        // Create empty rewardVideo request
        AdRequest request = this.CreateAdRequest();

        // Pass in the ad unit ID when loading the rewarded video ad.
        this.m_reward.LoadAd( request, m_googleRewardUnitId );
        this.m_isRecvedReward = false;
    }
    //-------------------------------------------------------------------------
    protected override bool isLoadedVideo()
    {
        if( m_video == null )
            return false;
        return this.m_video.IsLoaded();
    }
    //-------------------------------------------------------------------------
    protected override bool isLoadedReward()
    {
        if( m_reward == null )
            return false;
        return this.m_reward.IsLoaded();
    }
#endif
    //-------------------------------------------------------------------------
#if USE_ADMOB
#region Banner callback handlers
    //-------------------------------------------------------------------------
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }
    //-------------------------------------------------------------------------
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }
    //-------------------------------------------------------------------------
    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }
    //-------------------------------------------------------------------------
    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }
    //-------------------------------------------------------------------------
    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }
#endregion
    //-------------------------------------------------------------------------
#region video callback handlers

    public void HandleVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleVideoLoaded event received");
    }

    public void HandleVideoFailedToLoad( object sender, AdFailedToLoadEventArgs args )
    {
        MonoBehaviour.print( "HandleVideoFailedToLoad event received with message: "
                            + args.Message );
        runCallBack( eCallBackResult.Fail , this.adCom );
        clearCallBack();
    }

    public void HandleVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleVideoOpened event received");
    }

    public void HandleVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleVideoClosed event received");
        this.runCallBack( eCallBackResult.Done , this.adCom);
        this.clearCallBack();
        this.requestVideo();
    }

    public void HandleVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleVideoLeftApplication event received");
    }
#endregion
    //-------------------------------------------------------------------------
#region RewardedVideo callback handlers
    public void HandleRewardLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardLoaded event received");
    }
    public void HandleRewardFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
                            "HandleRewardFailedToLoad event received with message: "
                            + args.Message);
        this.runCallBack(eCallBackResult.Fail, this.adCom);
        this.clearCallBack();
    }

    public void HandleRewardOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardOpened event received");
    }

    public void HandleRewardStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardStarted event received");
    }

    public void HandleRewardClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardClosed event received");
        eCallBackResult result = this.m_isRecvedReward ? eCallBackResult.Done : eCallBackResult.Stop;
        this.runCallBack( result, this.adCom );
        this.clearCallBack();
        this.requestReward();
    }

    public void HandleRewardRewarded(object sender, Reward args)
    {
        this.m_isRecvedReward = true;
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
    }

    public void HandleRewardLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }
#endregion
#endif
#endregion
}
