using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Runs the race: start, result, continue and end, and keeps the bike and road pools.
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
    public PlayerObject m_player;
    public PlayerGuide m_playerGuide;
    public CameraMan m_cameraMan;
    [SerializeField]
    private ChangeMatColor m_changeMatColor;

    public List<VehicleObject> m_vehiclePool = new List<VehicleObject>();
    public List<ThemaObject> m_themaPool = new List<ThemaObject>();

    public GameState m_gameState = GameState.Lobby;

    private VolatilePlayData m_playData = new VolatilePlayData();
    private Timer m_timer = new Timer();

    public int m_IngameScore { get { return m_playData.m_IngameScore; } set { m_playData.m_IngameScore = value; } }
    public float m_timeRecord { get { return m_playData.m_timeRecord; } set { m_playData.m_timeRecord = value; } }
    public int m_getExp { get { return m_playData.m_getExp; } set { m_playData.m_getExp = value; } }
    public int m_curGamePlayCount { get { return m_playData.m_curGamePlayCount; } set { m_playData.m_curGamePlayCount = value; } }
    public int m_continueCount { get { return m_playData.m_continueCount; } set { m_playData.m_continueCount = value; } }

    public Timer Timer
    {
        get
        {
            return m_timer;
        }
    }

    void Awake()
    {
        base.Awake();

        DataManager dataMGR = DataManager.Instance;
        for (int i = 0; i < dataMGR.m_VehicleDataList.Count; i++)
        {
            VehicleObject vehicle = Instantiate(Resources.Load<VehicleObject>(dataMGR.m_VehicleDataList[i].m_resPath));
            vehicle.gameObject.SetActive(false);
            m_vehiclePool.Add(vehicle);
        }
        for (int i = 0; i < dataMGR.m_ThemaDataList.Count; i++)
        {
            ThemaObject thema = Instantiate(Resources.Load<ThemaObject>(dataMGR.m_ThemaDataList[i].m_resPath));
            thema.gameObject.SetActive(false);
            m_themaPool.Add(thema);
        }
    }

    void Update()
    {
        // Back key in the lobby: the first press shows the toast, a second one while it shows quits.
        if (!Input.GetKeyDown(KeyCode.Escape) || m_gameState != GameState.Lobby)
        {
            return;
        }
        if (!PanelManager.Instance.GetPanel<LobbyBottomPanel>().IsActive)
        {
            return;
        }
        ToastMessagePanel toast = PanelManager.Instance.GetPanel<ToastMessagePanel>();
        if (toast.IsActive)
        {
            AdManager.Instance.showApplicationQuit();
        }
        else
        {
            toast.SetMessage("Press back again to exit");
            toast.SetActive(true);
        }
    }

    public void StartRace()
    {
        // A retry from the result panel records the finished race, then starts from the lobby's state.
        if (m_gameState == GameState.Result)
        {
            RecordRace(EndRaceType.CLEAR);
            DataManager.Instance.SaveData();
        }
        ResetRace();

        int playCount = m_playData.m_curGamePlayCount;
        m_playData = new VolatilePlayData();
        m_playData.m_curGamePlayCount = playCount + 1;
        DataManager.Instance.m_gamePlayData.m_gamePlayCount++;
        AchievementManager.Instance.Init();

        for (int i = 0; i < m_themaPool.Count; i++)
        {
            if (m_themaPool[i].m_idx == DataManager.Instance.m_gamePlayData.m_curThemaIDX)
            {
                RoadManager.Instance.MainRoadMat.SetTexture(Shader.PropertyToID("_MainTex"), m_themaPool[i].Tex);
                break;
            }
        }
        RoadManager.Instance.CurRoad.gameObject.SetActive(true);
        // StartGuide marks the first spline event as played, so the first two quarters are filled here.
        RoadManager.Instance.CreateRoadObstacle(0f, 0.25f, 20f, RoadDifficulty.Easy);
        RoadManager.Instance.CreateRoadObstacle(0.25f, 0.5f, 20f, RoadDifficulty.Easy);

        for (int i = 0; i < m_vehiclePool.Count; i++)
        {
            if (m_vehiclePool[i].m_idx == DataManager.Instance.m_gamePlayData.m_curVehicleIDX)
            {
                VehicleObject vehicle = m_vehiclePool[i];
                m_player.Vehicle = vehicle;
                vehicle.m_transform.SetParent(m_player.m_transform);
                vehicle.m_transform.localPosition = Vector3.zero;
                vehicle.m_transform.localRotation = Quaternion.identity;
                vehicle.m_transform.localScale = Vector3.one;
                int layer = LayerMask.NameToLayer("Default");
                vehicle.gameObject.layer = layer;
                NGUITools.SetChildLayer(vehicle.transform, layer);
                vehicle.gameObject.SetActive(true);
                vehicle.PlayEffect();
                break;
            }
        }

        PanelManager.Instance.GetPanel<LobbyBottomPanel>(false);
        PanelManager.Instance.GetPanel<LobbyRPanel>(false);
        PanelManager.Instance.GetPanel<Lobby3DPanel>(false);
        PanelManager.Instance.GetPanel<InGamePanel>(true);

        m_cameraMan.InitTweenStartPlayPosition();
        m_player.InitTweenStartPlayPosition();
        m_player.State = E_PlayerState.Alive;
        m_playerGuide.StartGuide();
        m_timer.Start();
        m_changeMatColor.StartUpdateMatColor();
        m_gameState = GameState.GamePlay;
    }

    public void ResultRace()
    {
        m_gameState = GameState.Result;
        // A crash during the start move-in kills the tween that would lift the rider's touch blocker.
        PanelManager.Instance.GetPanel<CommonPanel>().SetActiveNoneTouchArea(false);
        PanelManager.Instance.GetPanel<ResultPanel>(true);
    }

    public void ContinueRace()
    {
        m_continueCount--;
        PanelManager.Instance.GetPanel<ResultPanel>(false);
        m_player.Vehicle.gameObject.SetActive(true);
        m_playerGuide.ContinueGuide();
        m_gameState = GameState.GamePlay;
    }

    public void EndRace(EndRaceType type)
    {
        if (m_gameState == GameState.Lobby)
        {
            return;
        }

        DataManager dataMGR = DataManager.Instance;
        int oldLevel = dataMGR.m_gamePlayData.m_level;
        RecordRace(type);
        int newLevel = dataMGR.m_gamePlayData.m_level;

        // One popup for each bike and road that the new level unlocks; the queue starts after both checks.
        void EnqueueUnlocked<T>(AchievmentBase<int> achieve, List<T> dataList, System.Func<T, int> levelConditionOf) where T : class
        {
            achieve.CheckAchievement(newLevel, (result, levelCondition) =>
            {
                if (result != AchievementResult.Success || levelCondition <= oldLevel)
                {
                    return;
                }
                foreach (T data in dataList)
                {
                    if (levelConditionOf(data) == levelCondition)
                    {
                        EnqueueItemMessage(data);
                    }
                }
            });
        }
        EnqueueUnlocked(AchievementManager.Instance.VehicleAchieve, dataMGR.m_VehicleDataList, data => data.m_levelCondition);
        EnqueueUnlocked(AchievementManager.Instance.RoadAchieve, dataMGR.m_ThemaDataList, data => data.m_levelCondition);
        PanelManager.Instance.DequeueMessage();

        if (newLevel >= 3 && dataMGR.m_gamePlayData.m_isReview)
        {
            PanelManager.Instance.GetPanel<ReviewConfirmPanel>(true).SetData("Review", "Do you enjoy the ride? Please rate the game.", (yes) =>
            {
                if (yes)
                {
                    Application.OpenURL("market://details?id=" + Application.identifier);
                }
            }, "Later", "Review");
            dataMGR.m_gamePlayData.m_isReview = false;
        }
        dataMGR.SaveData();

        ResetRace();
        m_gameState = GameState.Lobby;
        PanelManager.Instance.GetPanel<LobbyBottomPanel>(true);
    }

    /// <summary>
    /// Experience, records and level of the race that just ended.
    /// </summary>
    void RecordRace(EndRaceType type)
    {
        m_getExp = GameFormula.ScoreToExp(m_IngameScore);
        if (type == EndRaceType.EXP)
        {
            m_getExp *= 2;
        }
        DataManager.Instance.CollectSaveData();
    }

    void EnqueueItemMessage<T>(T data) where T : class
    {
        PanelManager.Instance.EnqueueMessage(() =>
        {
            ItemMessagePanel panel = PanelManager.Instance.GetPanel<ItemMessagePanel>();
            panel.SetData(data);
            panel.SetActive(true);
        });
    }

    /// <summary>
    /// Guide, rider, road, obstacles, colours, timer, camera and race panels back to the lobby's state.
    /// </summary>
    void ResetRace()
    {
        m_playerGuide.EndGuide();
        m_player.ResetPlayer();
        RoadManager.Instance.ResetRoad();
        m_changeMatColor.StopUpdateMatColor();
        m_changeMatColor.SetDefaultColor();
        m_timer.Stop();
        m_cameraMan.transform.DOKill();
        m_cameraMan.ResetCamera();
        Time.timeScale = 1f;
        PanelManager.Instance.GetPanel<InGamePanel>(false);
        PanelManager.Instance.GetPanel<PausePopUpPanel>(false);
        PanelManager.Instance.GetPanel<ResultPanel>(false);
    }
}

public enum GameState
{
    Lobby,
    GamePlay,
    Pause,
    Result,
}
