/*
 * Right-hand lobby panel that shows the best and last score and drive time from DataManager's play
 * data each time it is enabled. It also holds a button that opens a store page. Its animation and
 * data refresh are both driven by the enable and finish events registered in Awake.
 */
using UnityEngine;

/// <summary>
/// 로비에서 오른쪽의 UI 패널입니다.
/// </summary>
public class LobbyRPanel : UIBase
{
    [SerializeField] private UIPanel m_panel;

    [SerializeField] private UILabel m_bestDriveTime;
    [SerializeField] private UILabel m_bestScore;
    [SerializeField] private UILabel m_lastDriveTime;
    [SerializeField] private UILabel m_lastScore;

    [SerializeField] private Animator m_ani;

    DataManager m_DM;

    [SerializeField] private UISpriteAnimation m_sequenceMF;
    [SerializeField] private UIButton m_btnMFSequnce;

    public override string Name { get { return gameObject.name; } }
    public override int Depth
    {
        get { return m_panel.depth; }
        set { m_panel.depth = value; }
    }

    /// <summary>
    /// If any of the four labels is unassigned, Awake returns before wiring anything, so the button
    /// and the enable and finish handlers are never registered.
    /// </summary>
    void Awake()
    {
        if (m_bestDriveTime == null)
            return;
        if (m_lastDriveTime == null)
            return;
        if (m_bestScore == null)
            return;
        if (m_lastScore == null)
            return;

        m_DM = DataManager.Instance;

        // Plays the click sound, then hands an external store link to the platform to open.
        m_btnMFSequnce.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
            Application.OpenURL("market://details?id=com.zenderex.realmonsterfishing2018");
        }));

        // Labels are refreshed on every enable, so they show data written since the last time the
        // panel appeared. Drive times are cast to int, which truncates: 42.8 becomes "42 sec".
        OnEnableEvent += delegate
        {
            m_sequenceMF.Play();
            m_ani.enabled = true;
            m_ani.Play("OnEnable");

            m_bestScore.text = m_DM.m_gamePlayData.m_bestScore.ToString();
            m_lastScore.text = m_DM.m_gamePlayData.m_lastScore.ToString();

            float bestDriveTime = m_DM.m_gamePlayData.m_bestDriveTime;
            m_bestDriveTime.text = $"{(int)bestDriveTime} sec";

            float lastDriveTime = m_DM.m_gamePlayData.m_lastDriveTime;
            m_lastDriveTime.text = $"{(int)lastDriveTime} sec";
        };

        OnFinishedEvent += delegate
        {
            m_ani.Play("OnDisable");
        };
    }
}
