using UnityEngine;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif
using System;

public class AdUnityAds : AdCom
{
	const string m_androidGameId = "UNITY_ADS_GAME_ID";
	const string m_videoId = "video";
	const string m_rewardVideo = "rewardedVideo";

	public AdUnityAds()
	{
	}
	//-------------------------------------------------------------------------
	public override void initialize()
	{
#if UNITY_ADS
		Advertisement.Initialize( m_androidGameId );
#endif
	}
	//-------------------------------------------------------------------------
	protected override bool isLoadedReward()
	{
#if UNITY_ADS
		return Advertisement.IsReady( m_rewardVideo );
#else
		return false;
#endif
	}
	//-------------------------------------------------------------------------
	protected override bool isLoadedVideo()
	{		
#if UNITY_ADS
		return Advertisement.IsReady( m_videoId );
#else
		return false;
#endif
	}
	//-------------------------------------------------------------------------
	protected override bool showVideo(Action<AdCom.eCallBackResult, AdCom.eAdCom> callback = null)
	{
#if UNITY_ADS
		if (this.isLoadedVideo() == true)
		{
			base.showVideo(callback);
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleVideoResult;

			Advertisement.Show(m_videoId, options);
			return true;
		}
		MonoBehaviour.print("unityAds video ad is not ready yet");
#endif
		return false;
	}

	//-------------------------------------------------------------------------
	protected override bool showReward( Action<AdCom.eCallBackResult, AdCom.eAdCom> callback = null)
	{
#if UNITY_ADS
		if (this.isLoadedReward() == true)
		{
			base.showReward(callback);
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleRewardVideoResult;

			Advertisement.Show(m_rewardVideo, options);
			return true;
		}
		MonoBehaviour.print("unityAds reward video ad is not ready yet");
#endif
		return false;
	}


#region internal function
	//-------------------------------------------------------------------------
#if UNITY_ADS
	private void HandleVideoResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				{
					runCallBack(AdCom.eCallBackResult.Done, this.adCom);
					clearCallBack();
					break;
				}
			case ShowResult.Skipped:
				{
					runCallBack(AdCom.eCallBackResult.Stop, this.adCom);
					clearCallBack();
					break;
				}
			case ShowResult.Failed:
				{
					runCallBack(AdCom.eCallBackResult.Fail, this.adCom);
					clearCallBack();
					break;
				}
		}
	}
#endif
    //-------------------------------------------------------------------------
#if UNITY_ADS
	private void HandleRewardVideoResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				{
					runCallBack(AdCom.eCallBackResult.Done, this.adCom);
					clearCallBack();
					break;
				}
			case ShowResult.Skipped:
				{
					runCallBack(AdCom.eCallBackResult.Stop, this.adCom);
					clearCallBack();
					break;
				}
			case ShowResult.Failed:
				{
					runCallBack(AdCom.eCallBackResult.Fail, this.adCom);
					clearCallBack();
					break;
				}
		}
	}
#endif
#endregion
}
