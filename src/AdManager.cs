/*
 * Central entry point for showing ads. Start creates one child component per network, then builds
 * a package for Video and for Reward ads, each an ordered rotation of networks. showPackage walks
 * that rotation until a network has an ad loaded. The chosen component reports back through
 * runCallBack, which forwards to the caller's callback and hides the blocking object shown while
 * the ad plays.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class AdManager : MonoSingleton<AdManager>
{
    public bool isSystemPause
    {
        get { return m_isSystemPause; }
        set { m_isSystemPause = value; }
    }

    public enum eResult
    {
        Show,
        Exhausted,
        InternetNotRechable
    }

    /// <summary>
    /// A ring of networks for one ad type; the current index wraps to 0 after the last entry, and
    /// getCurAdCom needs at least one entry.
    /// </summary>
    private class AdPackage
    {
        public void addAdCom(AdCom.eAdCom adCom)
        {
            m_adComs.Add(adCom);
        }

        public AdCom.eAdCom getCurAdCom()
        {
            return m_adComs[m_curAdComIndex];
        }

        public void setNextAdComIndex()
        {
            ++m_curAdComIndex;
            if (m_adComs.Count <= m_curAdComIndex)
            {
                m_curAdComIndex = 0;
            }
        }

        public int curAdComIndex
        {
            get { return m_curAdComIndex; }
        }

        public int adComCount
        {
            get { return m_adComs.Count; }
        }

        private int m_curAdComIndex;

        private List<AdCom.eAdCom> m_adComs = new List<AdCom.eAdCom>();
    }

    private Dictionary<AdCom.eAdCom, AdCom> m_adComs = new Dictionary<AdCom.eAdCom, AdCom>();

    private Dictionary<AdCom.eAdType, AdPackage> m_adPackages = new Dictionary<AdCom.eAdType, AdPackage>();

    private bool m_isSystemPause; // 앱의 시스템이 멈춰있는지 체크하기 위해

    private AdCom.eAdCom m_lastShowAdCom;

    private bool m_isPauseStatus;
    private bool m_isShowPauseStatusAd;

    /// <summary>
    /// createAdComs must run before initialize so that initAdComs has components to set up.
    /// </summary>
    private void Start()
    {
        createAdComs();
        initialize();
    }

    // Start에서 생성한 컴포넌트(AdMob)의 설정
    public void initialize()
    {
        initAdPackages();
        initAdComs();
    }

    private void createAdComs()
    {
        addAdInChild<AdMobClient>(AdCom.eAdCom.AdMob);
        addAdInChild<AdUnityAds>(AdCom.eAdCom.AdUnityAds);
    }

    // Start에서 생성한 컴포넌트들의 초기화
    private void initAdComs()
    {
        foreach (var it in m_adComs)
        {
            it.Value.initialize();
        }
    }

    /// <summary>
    /// Only Video and Reward get packages, so the adType given to showPackage must be one of these
    /// or the dictionary indexer throws; each package tries AdMob first.
    /// </summary>
    private void initAdPackages()
    {
        m_adPackages.Add(AdCom.eAdType.Video, new AdPackage());
        m_adPackages[AdCom.eAdType.Video].addAdCom(AdCom.eAdCom.AdMob);
        m_adPackages[AdCom.eAdType.Video].addAdCom(AdCom.eAdCom.AdUnityAds);
        m_adPackages.Add(AdCom.eAdType.Reward, new AdPackage());
        m_adPackages[AdCom.eAdType.Reward].addAdCom(AdCom.eAdCom.AdMob);
        m_adPackages[AdCom.eAdType.Reward].addAdCom(AdCom.eAdCom.AdUnityAds);
    }

    private void addAdInChild<T>(AdCom.eAdCom type)
        where T : AdCom
    {
        // GetComponentInChildren also checks this object. When a T is found, the method returns
        // without registering it, so only components created here end up in m_adComs.
        T adCom = GetComponentInChildren<T>();
        if (null != adCom)
        {
            return;
        }

        GameObject adGameObject = new GameObject();
        adGameObject.transform.parent = this.gameObject.transform;
        adGameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        adCom = adGameObject.AddComponent<T>();
        adGameObject.name = adCom.GetType().Name;

        m_adComs.Add(type, adCom);
    }

    private AdCom getAdCom(AdCom.eAdCom type)
    {
        AdCom adCom;
        if (!m_adComs.TryGetValue(type, out adCom))
        {
            return null;
        }

        return adCom;
    }

    /// <summary>
    /// Drops the callbacks in every component and in the manager, so an ad finishing afterwards no
    /// longer reaches runCallBack or the caller.
    /// </summary>
    private void clearCallBack()
    {
        foreach (var it in m_adComs)
        {
            it.Value.clearCallBack();
        }

        m_callback = null;
    }

    // 하단 배너 광고
    public void showBanner()
    {
        // Banners always go through AdMob; nothing happens if it is not registered.
        AdCom adCom = getAdCom(AdCom.eAdCom.AdMob);
        if (null == adCom)
        {
            return;
        }

        adCom.showBanner();
    }

    public void hideBanner()
    {
        AdCom adCom = getAdCom(AdCom.eAdCom.AdMob);
        if (null == adCom)
        {
            return;
        }

        adCom.hideBanner();
    }


    /// <summary>
    /// Tries only the network at the package's current index. If its ad is not loaded, a load is
    /// requested and false is returned without moving the index, and showPackage then advances it.
    /// On success the index moves on, so the next call starts with the following network.
    /// </summary>
    private bool showCurAdPackage(AdCom.eAdType adType, System.Action<AdCom.eCallBackResult, AdCom.eAdCom> callback)
    {
        AdCom.eAdCom eCurAdCom = m_adPackages[adType].getCurAdCom();
        AdCom adCom = getAdCom(eCurAdCom);
        bool isLoad = adCom.isLoaded(adType);
        if (!isLoad)
        {
            adCom.request(adType);
            Debug.LogFormat("show Ad not ready, adType {0}, adCom {1}, index {2}", adType, adCom, m_adPackages[adType].curAdComIndex);
            return false;
        }

        Debug.LogFormat("show Ad, adType {0}, adCom {1}, index {2}", adType, adCom, m_adPackages[adType].curAdComIndex);
        m_callback = callback;
        // runCallBack is passed instead of the caller's callback so the block object is hidden
        // again when the ad reports.
        adCom.show(adType, runCallBack);
        m_adPackages[adType].setNextAdComIndex();
        m_lastShowAdCom = eCurAdCom;

        // 광고 성능 측정, 클릭 막기
        setActiveBlock(true);
        showAnalystics(adType);

        return true;
    }

    /// <summary>
    /// Returns before touching any package when there is no connection, and gives each network at
    /// most one try per call. Example with [AdMob, AdUnityAds] at index 0: AdMob is not loaded, so
    /// the index moves to 1; AdUnityAds is loaded and shown, the index wraps to 0, and Show is
    /// returned. If neither is loaded, the index advances twice, ends where it started, and
    /// Exhausted is returned.
    /// </summary>
    public eResult showPackage(AdCom.eAdType adType, System.Action<AdCom.eCallBackResult, AdCom.eAdCom> callback)
    {
        if (!AppController.Instance.IsInternetReachable())
        {
            return eResult.InternetNotRechable;
        }

        for (int i=0; i< m_adPackages[adType].adComCount; ++i)
        {
            bool result = showCurAdPackage(adType, callback);
            if (result)
            {
                return eResult.Show;
            }

            m_adPackages[adType].setNextAdComIndex();
        }
        return eResult.Exhausted;
    }

    public void showApplicationQuit()
    {
        // Quits once the ad reports any result, or right away when no ad could be shown.
        eResult showResult = showPackage(AdCom.eAdType.Video, (result, adCom) =>
        {
            Application.Quit();
        });
        if (showResult != eResult.Show)
        {
            Application.Quit();
        }
    }


    /// <summary>
    /// Hides the block object whether or not a caller callback is still set.
    /// </summary>
    private void runCallBack(AdCom.eCallBackResult result, AdCom.eAdCom adCom)
    {
        if (null != m_callback)
        {
            m_callback(result, adCom);
        }

        // 광고 성능 측정, 클릭 풀기
        setActiveBlock(false);
    }

    public void showRewardAnalystics(string itemType, long count)
    {
    }
    
    private void showAnalystics(AdCom.eAdType adType)
    {
    }

    public void destroyContents()
    {
        clearCallBack();
    }

    private System.Action<AdCom.eCallBackResult, AdCom.eAdCom> m_callback;

    // 일시 중지, 재개의 상황에서만 호출된다
    // 사용자 홈 또는 앱 복귀에 해당한다는 것을 직관적으로 알기 어려움 주의 요망
    private void OnApplicationPause(bool pauseStatus)
    {
    }

    private bool isShowing()
    {
        foreach (var it in m_adComs)
        {
            if (it.Value.isShowing)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Looks the object up by name on every call and does nothing when it is not found.
    /// </summary>
    private void setActiveBlock(bool active)
    {
        GameObject blockGameObject = GameObject.Find("Sprite(AdBlock)");
        if (null == blockGameObject)
        {
            return;
        }

        blockGameObject.SetActive(active);
    }
}
