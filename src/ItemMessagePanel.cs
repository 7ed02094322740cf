/*
 * Shows a short pop-up for a newly obtained vehicle or road. On enable it scales the container up
 * from 0.2 and starts a 3-second auto-close. A tap stops the auto-close and closes the pop-up at
 * once. The finish handler shrinks the container and then deactivates the panel. Disabling the
 * panel asks the PanelManager to dequeue the next message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemMessagePanel : UIBase
{
    [SerializeField]
    private UIPanel m_panel;
    [SerializeField]
    private UILabel m_subject;
    [SerializeField]
    private UILabel m_subject2;
    [SerializeField]
    private UITexture m_tex;

    [SerializeField]
    private UIButton m_btnTouch;

    [SerializeField]
    private UIWidget m_container;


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
    WaitForSeconds m_wfs = new WaitForSeconds(3f);
    // Use this for initialization
    void Awake()
    {
        // If any of these labels or the texture is missing, Awake returns early, and none of the
        // handlers or the button click are registered.
        if (!m_subject)
            return;
        if (!m_subject2)
            return;
        if (!m_tex)
            return;
        OnEnableEvent += () =>
        {
            m_container.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            TweenScale tween = TweenScale.Begin(m_container.gameObject, 0.15f, Vector3.one);
            tween.method = UITweener.Method.EaseOut;

            // The coroutine is started by name, so the tap handler can stop it with
            // StopCoroutine("CoCloseUI").
            StartCoroutine("CoCloseUI");

        };

        OnFinishedEvent += () =>
        {
            TweenScale tween = TweenScale.Begin(m_container.gameObject, 0.15f, new Vector3(0.2f, 0.2f, 0.2f));
            tween.SetOnFinished(new EventDelegate(() =>
            {
                SetActive(false);
            }));
        };

        m_btnTouch.onClick.Add(new EventDelegate(()=> 
        {
            StopCoroutine("CoCloseUI");
            RunFinishAndInactive();
        }));

        OnDisableEvent += () =>
        {
            // Each time the panel is disabled, the message queue moves on, so the next pop-up can
            // follow.
            PanelManager.Instance.DequeueMessage();
        };

    }

    IEnumerator CoCloseUI()
    {
        yield return m_wfs;
        RunFinishAndInactive();
    }

    /// <summary>
    /// Only VehicleData and ThemaData change the display. Any other type leaves the texture and
    /// text from the previous message as they were. m_subject is not set here.
    /// </summary>
    public void SetData<T>(T data) where T : class
    {
        //Vehicle

        if (data is VehicleData)
        {
            var d = data as VehicleData;
            m_tex.mainTexture = d.m_uiTex;
            m_tex.MakePixelPerfect();
            m_subject2.text = "You get new motobike!!";
        }
        if (data is ThemaData)
        {
            var d = data as ThemaData;
            m_tex.mainTexture = d.m_uiTex;
            m_tex.MakePixelPerfect();
            m_subject2.text = "You get new Road!!";
        }

    }
}
