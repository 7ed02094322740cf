/*
 * Drives the lobby's bottom menu bar: a start button and five toggles, where each toggle switches
 * the lobby to one menu by showing that menu's panels and moving the camera to match. The panels
 * now on screen are kept in m_ActivePanelList, and m_curMenuType records which menu is current.
 * Every menu switch hides the whole list, clears it, then adds the new menu's panels, fetched and
 * activated through PanelManager. Handlers are wired once in Start, so later enables only re-run
 * the enable and finish events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 로비 하단의 패널 입니다.
/// </summary>
public class LobbyBottomPanel : UIBase
{
    [SerializeField] private UIPanel m_panel;

    [SerializeField] private UIButton m_btnStart;
    [SerializeField] private UIToggle m_toggleStart;
    [SerializeField] private UIToggle m_toggleThema;
    [SerializeField] private UIToggle m_toggleVehicle;
    [SerializeField] private UIToggle m_toggleRecord;
    [SerializeField] private UIToggle m_toggleOption;

    [SerializeField] private Animator m_ani;
    /// <summary>
    /// Current menu; every handler checks it first, so a press on the menu already shown does not
    /// rebuild its panels.
    /// </summary>
    public LobbyMenuType m_curMenuType;

    /// <summary>
    /// Panels shown for the current menu; they are switched off as a group on the next menu change.
    /// </summary>
    List<UIBase> m_ActivePanelList = new List<UIBase>();

    /// <summary>
    /// One cached 1.5-second wait, reused by CoNonTouchInActive on every enable instead of
    /// allocating a new one each time.
    /// </summary>
    WaitForSeconds m_nonTouchWFS = new WaitForSeconds(1.5f);

    public override string Name { get { return gameObject.name; } }
    public override int Depth
    {
        get { return m_panel.depth; }
        set { m_panel.depth = value; }
    }

    void Start()
    {
        // On each enable, touch is blocked for 1.5 seconds while the intro animation plays, and
        // the list is reset to the start menu's right panel and 3D panel, both activated by
        // GetPanel with true.
        OnEnableEvent += delegate
        {
            StartCoroutine("CoNonTouchInActive");

            m_ani.Play("OnEnable");

            m_ActivePanelList.Clear();
            m_ActivePanelList.Add(PanelManager.Instance.GetPanel<LobbyRPanel>(true));
            m_ActivePanelList.Add(PanelManager.Instance.GetPanel<Lobby3DPanel>(true));
        };

        // A menu toggle may have disabled m_ani, so it is re-enabled before the closing animation
        // is played.
        OnFinishedEvent += delegate
        {
            m_ani.enabled = true;
            m_ani.Play("OnDisable");
        };

        // On another menu, a press returns to the start menu; a second press, made while already
        // on the start menu, finishes both start-menu panels and starts the race.
        m_btnStart.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);

            if (m_curMenuType == LobbyMenuType.Start)
            {
                // GetPanel without the flag leaves each panel's active state alone, so
                // RunFinishAndInactive handles the closing.
                PanelManager.Instance.GetPanel<LobbyRPanel>().RunFinishAndInactive();
                PanelManager.Instance.GetPanel<Lobby3DPanel>().RunFinishAndInactive();

                GameManager.Instance.StartRace();
            }
            else
            {
                m_curMenuType = LobbyMenuType.Start;
                // Hiding and clearing the old list first means the list then holds only the start
                // menu's two panels.
                DisableActiveList();

                m_ActivePanelList.Add(PanelManager.Instance.GetPanel<LobbyRPanel>(true));
                m_ActivePanelList.Add(PanelManager.Instance.GetPanel<Lobby3DPanel>(true));

                GameManager.Instance.m_cameraMan.MoveLobbyStartPanel();
            }
        }));

        // The start toggle only changes its look: it fades to full alpha when on and to half alpha
        // when off, each over 0.2 seconds.
        m_toggleStart.onChange.Add(new EventDelegate(delegate
        {
            if (m_toggleStart.value)
            {
                TweenAlpha.Begin(m_toggleStart.gameObject, 0.2f, 1f);
            }
            else
            {
                TweenAlpha.Begin(m_toggleStart.gameObject, 0.2f, 0.5f);
            }
        }));

        // onChange runs whenever the toggle's value changes. If the theme menu is already current,
        // the toggle fades to half alpha and nothing else happens; otherwise only a change to on
        // switches menus, and a change to off returns after the click sound.
        m_toggleThema.onChange.Add(new EventDelegate(delegate
        {
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
            if (m_curMenuType == LobbyMenuType.Thema)
            {
                TweenAlpha.Begin(m_toggleThema.gameObject, 0.2f, 0.5f);
                return;
            }

            if (!m_toggleThema.value)
                return;

            // The animator is disabled here and is re-enabled only by the finish event.
            m_ani.enabled = false;
            TweenAlpha.Begin(m_toggleThema.gameObject, 0.2f, 1f);

            m_curMenuType = LobbyMenuType.Thema;

            // Old panels are hidden before ThemaPanel is activated and recorded as the list's only
            // entry.
            DisableActiveList();

            m_ActivePanelList.Add(PanelManager.Instance.GetPanel<ThemaPanel>(true));
            GameManager.Instance.m_cameraMan.MoveLobbyThemaPanel();
        }));

        // Same pattern as the theme toggle, for the vehicle menu, VehiclePanel and the vehicle
        // camera position.
        m_toggleVehicle.onChange.Add(new EventDelegate(delegate
        {
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
            if (m_curMenuType == LobbyMenuType.Vehicle)
            {
                TweenAlpha.Begin(m_toggleVehicle.gameObject, 0.2f, 0.5f);
                return;
            }

            if (!m_toggleVehicle.value)
                return;

            m_ani.enabled = false;
            TweenAlpha.Begin(m_toggleVehicle.gameObject, 0.2f, 1f);

            m_curMenuType = LobbyMenuType.Vehicle;

            DisableActiveList();

            m_ActivePanelList.Add(PanelManager.Instance.GetPanel<VehiclePanel>(true));
            GameManager.Instance.m_cameraMan.MoveLobbyVehiclePanel();
        }));

        // Same pattern as the theme toggle, for the record menu and RecordPanel.
        m_toggleRecord.onChange.Add(new EventDelegate(delegate
        {
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
            if (m_curMenuType == LobbyMenuType.Record)
            {
                TweenAlpha.Begin(m_toggleRecord.gameObject, 0.2f, 0.5f);
                return;
            }

            if (!m_toggleRecord.value)
                return;

            m_ani.enabled = false;
            TweenAlpha.Begin(m_toggleRecord.gameObject, 0.2f, 1f);

            m_curMenuType = LobbyMenuType.Record;

            DisableActiveList();

            m_ActivePanelList.Add(PanelManager.Instance.GetPanel<RecordPanel>(true));
            GameManager.Instance.m_cameraMan.MoveLobbyRecordPanel();
        }));

        // Same pattern as the theme toggle, for the option menu and OptionPanel.
        m_toggleOption.onChange.Add(new EventDelegate(delegate
        {
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
            if (m_curMenuType == LobbyMenuType.Option)
            {
                TweenAlpha.Begin(m_toggleOption.gameObject, 0.2f, 0.5f);
                return;
            }

            if (!m_toggleOption.value)
                return;

            m_ani.enabled = false;
            TweenAlpha.Begin(m_toggleOption.gameObject, 0.2f, 1f);

            m_curMenuType = LobbyMenuType.Option;

            DisableActiveList();

            m_ActivePanelList.Add(PanelManager.Instance.GetPanel<OptionPanel>(true));
            GameManager.Instance.m_cameraMan.MoveLobbyOptionPanel();
        }));
    }

    /// <summary>
    /// Shows CommonPanel's no-touch area, waits the cached 1.5 seconds, then hides it again. It is
    /// started by name, so StopCoroutine can stop it by the same name.
    /// </summary>
    IEnumerator CoNonTouchInActive()
    {
        PanelManager.Instance.GetPanel<CommonPanel>().SetActiveNoneTouchArea(true);
        yield return m_nonTouchWFS;
        PanelManager.Instance.GetPanel<CommonPanel>().SetActiveNoneTouchArea(false);
    }

    /// <summary>
    /// Ends each listed panel through its finish-and-deactivate path, then empties the list. On an
    /// empty list the loop does nothing and Clear still runs.
    /// </summary>
    void FinshedActiveList()
    {
        if (m_ActivePanelList.Count > 0)
        {
            for (int i = 0; i < m_ActivePanelList.Count; i++)
            {
                m_ActivePanelList[i].RunFinishAndInactive();
            }
        }
        m_ActivePanelList.Clear();
    }

    /// <summary>
    /// Hides each listed panel directly with SetActive(false), skipping the finish path, then
    /// empties the list so the caller can add the next menu's panels to a clean list.
    /// </summary>
    void DisableActiveList()
    {
        if (m_ActivePanelList.Count > 0)
        {
            for (int i = 0; i < m_ActivePanelList.Count; i++)
            {
                m_ActivePanelList[i].SetActive(false);
            }
        }
        m_ActivePanelList.Clear();
    }
}
