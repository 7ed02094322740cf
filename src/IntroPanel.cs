/*
 * Runs the intro screen. It fades in the title and progress bar, then repeats the Android
 * permission check until it succeeds. After that it runs the version check, signs in and plays the
 * main BGM. Next it fills the progress bar while starting the InGame scene load, and lets the
 * scene activate only after the bar is full and a black fade-in has completed. Control moves step
 * by step through coroutines and callbacks: Start, CoStartIntro, CheckPerMissionAndroid,
 * checkVersion, then coVersionCheckCallback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroPanel : UIBase
{
    [SerializeField]
    private UIPanel m_panel;

    [SerializeField]
    private ConfirmPanel m_confirmPanel;

    [SerializeField]
    private UIProgressBar m_progress;

    [SerializeField]
    private UIWidget m_widgetProgress;

    [SerializeField]
    private UISprite m_black;

    [SerializeField]
    private UILabel m_labelLoading;

    [SerializeField]
    private UISprite m_title;

    public override string Name
    {
        get
        {
            return gameObject.name;
        }
    }

    public override int Depth
    {
        get
        {
            return m_panel.depth;
        }
        set
        {
            m_panel.depth = value;
        }
    }

    /// <summary>
    /// A single cached wait object is reused for each permission retry instead of allocating a new
    /// one each time.
    /// </summary>
    WaitForSeconds m_permissionWFS = new WaitForSeconds(2.5f);

    // Use this for initialization
    void Start()
    {

        // If any of these references is missing, Start returns before the intro coroutine is
        // started, so the intro does not start at all.
        if (!m_panel)
            return;
        if (m_progress == null)
            return;

        if (m_black == null)
            return;

        if (m_labelLoading == null)
            return;

        m_black.gameObject.SetActive(true);

        m_progress.value = 0f;
        m_widgetProgress.alpha = 0;
        m_black.alpha = 0f;
        m_title.alpha = 0f;
        // Everything starts invisible with an empty bar, so the first second of the intro is
        // blank.
        StartCoroutine("CoStartIntro");
    }

    IEnumerator CoStartIntro()
    {
        yield return new WaitForSeconds(1f);
        TweenAlpha.Begin(m_widgetProgress.gameObject, 1f, 1f, 0f);
        // The permission check is triggered only when the one-second title fade-in has finished.
        TweenAlpha.Begin(m_title.gameObject, 1f, 1f, 0f).SetOnFinished(new EventDelegate.Callback(
            () =>
            {
                AndroidNativeManager.Instance.AndroidPerMissionCheck(CheckPerMissionAndroid);
            }));
    }

    //ANDROID 퍼미션 체크
    public void CheckPerMissionAndroid(bool result)
    {
        //퍼미션 OK
        if (result)
        {
            checkVersion();
        }
        else
        {
            // A denied permission leads to another check 2.5 seconds later. This repeats with no
            // limit until the result is true.
            StartCoroutine("CoAskPermission");
        }
    }

    IEnumerator CoAskPermission()
    {
        yield return m_permissionWFS;
        AndroidNativeManager.Instance.AndroidPerMissionCheck(CheckPerMissionAndroid);
        
    }

    void checkVersion()
    {
        AppController.Instance.VersionChecker.check(m_confirmPanel, () =>
        {
            StartCoroutine(coVersionCheckCallback());
        });
    }

    IEnumerator coVersionCheckCallback()
    {
        SocialManager.Instance.m_social.SignIn();
       
        SoundManager.Instance.Play("Main_BGM_3", SoundType.Bgm, SoundPlayType.Full, 0.5f, 1.0f);

        while (true)
        {
            // At 60 frames per second, each frame adds between about 0.0033 and 0.0083, so passing
            // 0.7 takes between 1.4 and 3.5 seconds.
            m_progress.value += Time.deltaTime * Random.Range(0.2f, 0.5f);
            if(m_progress.value > 0.7f)
            {
                // The scene load is requested once, and the loop ends with break right after, so
                // the loading text stops animating.
                CustomSceneManager.Instance.StartScene(E_Scene.InGame, (AsyncOperation a)=>
                {
                    if (m_progress.value >= 1f)
                    {
                        // IsAsync makes sure the black fade and the scene activation are set up
                        // only once, even if this callback runs again after the bar is full.
                        if(!IsAsync)
                        {
                            IsAsync = true;
                            TweenAlpha.Begin(m_black.gameObject, 0.3f, 1f, 0.3f).SetOnFinished(new EventDelegate(() => 
                            {
                                // The scene is activated only after the black sprite has faded to
                                // full alpha, so the switch happens behind a black screen.
                                CustomSceneManager.Instance.AsyncScene.allowSceneActivation = true;
                            }));
                        }
                    }
                    else
                    {
                        // Activation is held back while the bar is below 1.
                        a.allowSceneActivation = false;

                        m_progress.value += a.progress / m_progress.value;
                    }
                }, ()=> 
                {
                    // This second callback hides the lobby bottom panel and puts the common black
                    // cover at full alpha. It then fades the cover out and, when the fade ends,
                    // hides the cover and shows the bottom panel again.
                    PanelManager.Instance.GetPanel<LobbyBottomPanel>(false);
                    CommonPanel cp = PanelManager.Instance.GetPanel<CommonPanel>();
                    cp.Black.gameObject.SetActive(true);
                    cp.Black.alpha = 1f;
                    TweenAlpha tween = TweenAlpha.Begin(cp.Black.gameObject, 0.3f, 0, 0.3f);
                    tween.SetOnFinished(new EventDelegate(() => 
                    {
                        cp.Black.gameObject.SetActive(false);
                        PanelManager.Instance.GetPanel<LobbyBottomPanel>(true);
                    }));
                });
                break;
            }
            // Every 0.35 seconds the counter advances and the dots cycle " .", " ..", " ...".
            // After three dots the counter goes back to 0.
            sumDelta += Time.deltaTime;
            if (sumDelta >= 0.35f)
            {
                sumDelta = 0;
                labelCommaCount += 1;
                if (labelCommaCount % 4 == 0)
                {
                    m_labelLoading.text = string.Format("loading{0}", " ");
                }
                if (labelCommaCount % 4 == 1)
                {
                    m_labelLoading.text = string.Format("loading{0}", " .");
                }
                if (labelCommaCount % 4 == 2)
                {
                    m_labelLoading.text = string.Format("loading{0}", " ..");
                }
                if (labelCommaCount % 4 == 3)
                {
                    m_labelLoading.text = string.Format("loading{0}", " ...");
                    labelCommaCount = 0;
                }
            }
            yield return null;
        }
    }

    private bool IsAsync = false;
    private float sumDelta = 0f;
    private int labelCommaCount = 0;
}
