/*
 * Base component for one ad network, meant to be subclassed per network. The show, isLoaded and
 * request methods each switch on the ad type and forward to a matching virtual method, and the
 * base versions of those methods report false or do nothing. A show call stores the caller's
 * callback and sets isShowing. runCallBack, reachable only from derived classes, later reports the
 * outcome and clears isShowing.
 */
using UnityEngine;

public class AdCom : MonoBehaviour
{
    public enum eAdCom
    {
        None,
        AdMob,
        AdColony,
        AdYeahmobi,
        AdUnityAds,
    }

    public enum eAdType
    {
        Image,
        Video,
        Reward,
    }

    public enum eCallBackResult
    {
        Done,
        Fail,
        Stop,
    }

    /// <summary>
    /// Set by each show method and kept after runCallBack; only clearCallBack empties it.
    /// </summary>
    private System.Action<eCallBackResult, eAdCom> m_callBack;
    private bool m_isShowing;

    protected bool m_isRecvedReward;

    // 자식클래스에서 override하여 필요한 설정을 한다
    public virtual void initialize()
    {
    }

    public bool isShowing
    {
        get { return m_isShowing; }
        set { m_isShowing = value; }
    }

    // 광고 컴포넌트(AdMob)
    public virtual eAdCom adCom
    {
        get { return eAdCom.None; }
    }

    #region show functions
    /// <summary>
    /// The base behavior shared by all three show methods is to remember the callback, mark the
    /// component as showing and return false, so the caller treats the ad as not shown.
    /// </summary>
    protected virtual bool showReward(System.Action<eCallBackResult, eAdCom> callback)
    {
        m_callBack = callback;
        isShowing = true;

        return false;
    }

    protected virtual bool showImage(System.Action<eCallBackResult, eAdCom> callback)
    {
        m_callBack = callback;
        isShowing = true;

        return false;
    }

    protected virtual bool showVideo(System.Action<eCallBackResult, eAdCom> callback)
    {
        m_callBack = callback;
        isShowing = true;

        return false;
    }

    // 광고 표시 요청 메서드
    // 자식 컴포넌트에서 override하여 사용
    public virtual bool show(eAdType adType, System.Action<eCallBackResult, eAdCom> callback)
    {
        switch (adType)
        {
            case eAdType.Image: return showImage(callback);
            case eAdType.Video: return showVideo(callback);
            case eAdType.Reward: return showReward(callback);
        }

        // Reached only for an eAdType value outside the three named cases.
        return false;
    }
    #endregion

    public virtual void showBanner()
    {
    }

    public virtual void hideBanner()
    {
    }

    public void clearCallBack()
    {
        m_callBack = null;
    }

    /// <summary>
    /// Invokes the stored callback if one is set, then resets isShowing unconditionally, so
    /// isShowing is false after a report even when no callback was set.
    /// </summary>
    protected void runCallBack(eCallBackResult result, eAdCom adCom)
    {
        if (null != m_callBack)
        {
            m_callBack(result, adCom);
        }

        isShowing = false;
    }

    protected virtual bool isLoadedImage()
    {
        return false;
    }

    protected virtual bool isLoadedVideo()
    {
        return false;
    }

    protected virtual bool isLoadedReward()
    {
        return false;
    }

    public bool isLoaded(eAdType adType)
    {
        switch (adType)
        {
            case eAdType.Image: return isLoadedImage();
            case eAdType.Video: return isLoadedVideo();
            case eAdType.Reward: return isLoadedReward();
        }

        return false;
    }

    /// <summary>
    /// Forwards to the per-type request hook; values outside the three types do nothing.
    /// </summary>
    public void request(eAdType adType)
    {
        if (adType == eAdType.Image)
        {
            requestImage();
        }
        else if (adType == eAdType.Video)
        {
            requestVideo();
        }
        else if (adType == eAdType.Reward)
        {
            requestReward();
        }
    }

    protected virtual void requestImage() { }
    protected virtual void requestVideo() { }
    protected virtual void requestReward() { }
}
