/*
 * Pause popup. Enabling it pauses the game state, the race timer and Unity's time scale; Resume
 * undoes all three and hides the popup, while Home ends the race.
 */
using UnityEngine;

/// <summary>
/// 정지 버튼 클릭 시, 나타나는 UI 팝업입니다.
/// </summary>
public class PausePopUpPanel : UIBase
{
    [SerializeField] private UIPanel m_panel;

    [SerializeField] private UIButton m_btnHome;
    [SerializeField] private UIButton m_btnResume;

    public override string Name { get { return gameObject.name; } }
    public override int Depth
    {
        get { return m_panel.depth; }
        set { m_panel.depth = value; }
    }

    void Awake()
    {
        m_btnHome.onClick.Add(new EventDelegate(ClickBtnHome));
        m_btnResume.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
            GameManager.Instance.m_gameState = GameState.GamePlay;
            GameManager.Instance.Timer.ResumeTimer();
            // The enable handler set the time scale to 0, which freezes scaled time across the
            // whole game, so it is restored to 1 before the popup hides.
            Time.timeScale = 1f;
            gameObject.SetActive(false);
        }));

        // Runs on every enable, so the game is paused again each time the popup appears.
        OnEnableEvent += delegate
        {
            GameManager.Instance.m_gameState = GameState.Pause;
            GameManager.Instance.Timer.PauseTimer();
            Time.timeScale = 0f;
        };
    }

    /// <summary>
    /// Plays the click and ends the race with the HOME type. It does not itself reset the game
    /// state or Time.timeScale.
    /// </summary>
    public void ClickBtnHome()
    {
        SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
        GameManager.Instance.EndRace(EndRaceType.HOME);
    }
}
