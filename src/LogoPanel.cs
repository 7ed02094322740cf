/*
 * Logo screen that, once enabled, holds at full opacity for a while, then starts the intro scene
 * and hides itself.
 */
using UnityEngine;

/// <summary>
/// 로고 화면 UI
/// </summary>
public class LogoPanel : UIBase
{
    [SerializeField] private UIPanel m_panel;

    public override string Name { get { return gameObject.name; } }
    public override int Depth
    {
        get { return m_panel.depth; }
        set { m_panel.depth = value; }
    }

    void Awake()
    {
        // With no panel assigned, the enable handler is never registered and the logo never moves
        // on.
        if (!m_panel)
            return;

        // Alpha starts at 1, so the tween below, which also targets 1, changes nothing visible and
        // works as a timer: a 3-second delay plus 1 second of tweening, about 4 seconds before the
        // callback runs.
        m_panel.alpha = 1f;

        OnEnableEvent += delegate
        {
            var obj = TweenAlpha.Begin(gameObject, 1f, 1f, 3f);
            obj.method = UITweener.Method.EaseOut;
            obj.SetOnFinished(new EventDelegate(delegate
            {
                CustomSceneManager.Instance.StartScene(E_Scene.Intro);
                SetActive(false);
            }));
        };
    }
}
