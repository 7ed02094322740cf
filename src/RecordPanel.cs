/*
 * Record panel that fills its labels with cumulative play statistics and unlock counts from
 * DataManager each time it is enabled. Its two buttons open the achievement and leaderboard
 * screens of SocialManager's social service.
 */
using UnityEngine;

/// <summary>
/// 기록 버튼을 누르면 나타나는 UI 패널
/// </summary>
public class RecordPanel : UIBase
{
    [SerializeField] private UIPanel m_panel;

    [Space]

    [SerializeField] private UILabel m_playCount;
    [SerializeField] private UILabel m_totalScore;
    [SerializeField] private UILabel m_bestScore;
    [SerializeField] private UILabel m_bestDriveTime;

    [SerializeField] private UILabel m_themaCount;
    [SerializeField] private UILabel m_vehicleCount;

    [SerializeField] private UIButton m_btnAchivement;
    [SerializeField] private UIButton m_btnLeaderBoard;

    DataManager m_DM;

    public override string Name { get { return gameObject.name; } }
    public override int Depth
    {
        get { return m_panel.depth; }
        set { m_panel.depth = value; }
    }

    void Awake()
    {
        m_DM = DataManager.Instance;

        // Values are read on every enable, so the panel always shows the latest totals from the
        // play data.
        OnEnableEvent += delegate
        {
            m_playCount.text = $"{m_DM.m_gamePlayData.m_gamePlayCount}";
            m_totalScore.text = $"{m_DM.m_gamePlayData.m_totalScore}";
            m_bestScore.text = $"{m_DM.m_gamePlayData.m_bestScore}";
            float bestDriveTime = m_DM.m_gamePlayData.m_bestDriveTime;
            // Casting to int truncates, so 75.6 seconds shows as "75 sec".
            m_bestDriveTime.text = $"{(int)bestDriveTime} sec";

            // Shows active entries over total list entries. For example, 3 active themes out of 8
            // entries gives "3 / 8"; the vehicle count is formatted the same way.
            m_themaCount.text = $"{m_DM.GetActiveThemaCount()} / {m_DM.m_ThemaDataList.Count}";
            m_vehicleCount.text = $"{m_DM.GetActiveVehicleCount()} / {m_DM.m_VehicleDataList.Count}";
        };

        // Forwards straight to the social service's achievement screen, with no click sound.
        m_btnAchivement.onClick.Add(new EventDelegate(delegate
        {
            SocialManager.Instance.m_social.ShowAchievementUI();
        }));

        // Forwards straight to the social service's leaderboard screen, with no click sound.
        m_btnLeaderBoard.onClick.Add(new EventDelegate(delegate
        {
            SocialManager.Instance.m_social.ShowLeaderBoardUI();
        }));
    }
}
