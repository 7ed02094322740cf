/*
 * Holds one tracker per achievement kind as a singleton: Start creates the six objects and then
 * calls Init, which refills each tracker's list of thresholds. Init is public and can be called
 * again to reset every tracker, but it needs Start to have run first, because the fields stay null
 * until then.
 */
using UnityEngine;

public class AchievementManager : MonoSingleton<AchievementManager>
{
    public OverScoreAchievement ScoreAchieve { get { return m_scoreAchieve; } }
    public OverTimeAchievement TimeAchieve { get { return m_timeAchieve; } }
    public BestScoreAchievement BestScoreAchive { get { return m_bestScoreAchive; } }
    public BestTimeAchievement BestTimeAchive { get { return m_bestTimeAchive; } }
    public VehicleAchievement VehicleAchieve { get { return m_vehicleAchieve; } }
    public RoadAchievement RoadAchieve { get { return m_roadAchieve; } }

    private OverScoreAchievement m_scoreAchieve;
    private OverTimeAchievement m_timeAchieve;
    private BestScoreAchievement m_bestScoreAchive;
    private BestTimeAchievement m_bestTimeAchive;
    private VehicleAchievement m_vehicleAchieve;
    private RoadAchievement m_roadAchieve;
    // Use this for initialization
    void Start()
    {
        m_scoreAchieve = new OverScoreAchievement();
        m_timeAchieve = new OverTimeAchievement();
        m_bestScoreAchive = new BestScoreAchievement();
        m_bestTimeAchive = new BestTimeAchievement();
        m_roadAchieve = new RoadAchievement();
        m_vehicleAchieve = new VehicleAchievement();
        // Called only after all six trackers are constructed, because Init dereferences every
        // field.
        Init();
    }
    public void Init()
    {
        m_scoreAchieve.Init();
        m_timeAchieve.Init();
        m_bestScoreAchive.Init();
        m_bestTimeAchive.Init();
        m_roadAchieve.Init();
        m_vehicleAchieve.Init();
    }
}
