/*
 * Option panel with paired on/off buttons for background music and sound effects, plus buttons
 * that open external pages. Each pair shows only the button that matches the stored setting.
 * Pressing the visible button flips the flag in the play data, passes the new value to
 * SoundManager, and swaps which button is shown. Awake sets the starting visibility from the saved
 * flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 환경 버튼을 누르면 나타나는 패널
/// </summary>
public class OptionPanel : UIBase
{
    [SerializeField] private UIPanel m_panel;

    [SerializeField] private UIButton m_btnBgmOn;
    [SerializeField] private UIButton m_btnBgmOff;
    [SerializeField] private UIButton m_btnSoundOn;
    [SerializeField] private UIButton m_btnSoundOff;

    [SerializeField] private UIButton m_btnMoreGame;
    [SerializeField] private UIButton m_btnFaceBook;

    /// <summary>
    /// Play data fetched once in Awake; the sound buttons read and write their flags through it.
    /// </summary>
    GamePlayData m_playdata;

    public override string Name { get { return gameObject.name; } }
    public override int Depth
    {
        get { return m_panel.depth; }
        set { m_panel.depth = value; }
    }

    void Awake()
    {
        m_playdata = DataManager.Instance.m_gamePlayData;

        // Syncing here makes the visible button of each pair match the saved setting before any
        // click.
        SetActiveBgmBtn(m_playdata.m_isBGM);
        SetActiveSEBtn(m_playdata.m_isSE);

        // The on and off buttons of a pair run the same toggle, since only one of them is visible
        // at a time. The flag is flipped first, so SoundManager and the buttons both get the new
        // value. For example, with BGM true, pressing the on button sets it false, calls
        // SetActiveBgm(false), and shows the off button.
        m_btnBgmOn.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
            m_playdata.m_isBGM = !m_playdata.m_isBGM;
            SoundManager.Instance.SetActiveBgm(m_playdata.m_isBGM);
            SetActiveBgmBtn(m_playdata.m_isBGM);
        }));
        m_btnSoundOn.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
            m_playdata.m_isSE = !m_playdata.m_isSE;
            SoundManager.Instance.SetActiveSE(m_playdata.m_isSE);
            SetActiveSEBtn(m_playdata.m_isSE);
        }));
        m_btnBgmOff.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
            m_playdata.m_isBGM = !m_playdata.m_isBGM;
            SoundManager.Instance.SetActiveBgm(m_playdata.m_isBGM);
            SetActiveBgmBtn(m_playdata.m_isBGM);
        }));
        m_btnSoundOff.onClick.Add(new EventDelegate(delegate
        {
            m_playdata.m_isSE = !m_playdata.m_isSE;
            SoundManager.Instance.SetActiveSE(m_playdata.m_isSE);
            SetActiveSEBtn(m_playdata.m_isSE);
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
        }));
        // Plays the click, then opens the developer's store listing in an external app or browser.
        m_btnMoreGame.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
            Application.OpenURL("http://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
        }));
        // Plays the click, then opens the social page in an external app or browser.
        m_btnFaceBook.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut, 1f, 1f);
            Application.OpenURL("https://www.facebook.com/zenderexFreeGames/");
        }));
    }

    /// <summary>
    /// Shows exactly one of the two BGM buttons: the on button when active is true, the off button
    /// otherwise.
    /// </summary>
    void SetActiveBgmBtn(bool active)
    {
        if (active)
        {
            m_btnBgmOn.gameObject.SetActive(true);
            m_btnBgmOff.gameObject.SetActive(false);
        }
        else
        {
            m_btnBgmOn.gameObject.SetActive(false);
            m_btnBgmOff.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows exactly one of the two sound-effect buttons, chosen the same way as for the BGM pair.
    /// </summary>
    void SetActiveSEBtn(bool active)
    {
        if (active)
        {
            m_btnSoundOn.gameObject.SetActive(true);
            m_btnSoundOff.gameObject.SetActive(false);
        }
        else
        {
            m_btnSoundOn.gameObject.SetActive(false);
            m_btnSoundOff.gameObject.SetActive(true);
        }
    }
}
