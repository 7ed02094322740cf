/*
 * Moves this transform along a spline using a normalised position from 0 at the start to 1 at the
 * end, and each frame faces it along the curve and rolls it by the curve's twist. Speed rises
 * slowly while the player is alive, and falls toward zero when the player dies or running is
 * switched off. As the position passes each quarter mark, a one-shot event clears road objects in
 * one quarter and spawns obstacles in the next. The player records a continue point on a crash,
 * and ContinueGuide rewinds to it after a pause. StartGuide and EndGuide reset position, speed and
 * events between runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerGuide : MonoBehaviour
{
    private PlayerObject m_player;
    private GameManager m_gameMGR;

    [HideInInspector]
    public Transform m_transform;
    public Battlehub.SplineEditor.SplineBase m_spline;
    public float m_Offset;

    /// <summary>
    /// Last value of IsRunning seen by Update, so a change to the public flag can be detected.
    /// </summary>
    private bool m_isRunning;

    [SerializeField]
    private float m_speed = GUIDE_SPEED;
    /// <summary>
    /// When false, Move eases speed toward zero instead of stopping at once.
    /// </summary>
    public bool IsRunning = true;
    /// <summary>
    /// When set, passing the end wraps to the start even if the spline itself is not a loop.
    /// </summary>
    public bool IsLoop;

    private bool m_isCompleted;

    public static readonly float GUIDE_SPEED = 35f;

    private float m_startPoint;
    /// <summary>
    /// Normalised spline parameter that the quarter events compare against.
    /// </summary>
    private float m_movePoint;
    /// <summary>
    /// Spline parameter stored when the player crashes, restored by CoContinueDelay.
    /// </summary>
    private float m_continuePoint;
    private float m_totalMovePoint;

    public float StartPoint
    {
        get
        {
            return m_movePoint;
        }
    }

    public float MovePoint
    {
        get
        {
            return m_movePoint;
        }
    }

    public float ContinuePoint
    {
        get
        {
            return m_continuePoint;
        }
    }

    TutorialPanel m_tutorialPanel;
    List<SplineEvent> m_splineEvents = new List<SplineEvent>();

    /// <summary>
    /// Seconds of Alive driving since StartGuide, used to ramp speed over 80 seconds.
    /// </summary>
    float m_sumDelta = 0f;
    /// <summary>
    /// The tutorial panel is fetched only under the tutorial flag, and Update touches it only under
    /// the same flag.
    /// </summary>
    void Awake()
    {
        m_gameMGR = GameManager.Instance;
        if(DataManager.Instance.m_gamePlayData.m_isTutorial)
        {
            m_tutorialPanel = PanelManager.Instance.GetPanel<TutorialPanel>();
        }
        m_transform = transform;
        m_player = m_gameMGR.m_player;
        m_speed = GUIDE_SPEED;
        m_movePoint = m_startPoint;
        InitSplineEvents();
    }


    void Start()
    {
        m_isCompleted = true;
    }

    void Update()
    {
        // The guide idles between EndGuide and StartGuide (no spline) and before the player has
        // started.
        if(m_spline == null || m_player.State == E_PlayerState.None)
        {
            return;
        }

        if (IsRunning != m_isRunning)
        {
            if (m_isCompleted)
            {
                Restart();
            }
            m_isRunning = IsRunning;
        }

        if (IsRunning)
        {
            Move();
            if (DataManager.Instance.m_gamePlayData.m_isTutorial)
            {
                // In the tutorial, the panel appears once the guide is past 10% of the spline.
                if(m_movePoint > 0.1f && !m_tutorialPanel.IsActive)
                {
                    m_tutorialPanel.SetActive(true);
                }
            }
        }
        // Events are checked even while stopped, but each fires only once until re-armed.
        RunSplineEvents();
    }

    /// <summary>
    /// Builds four events, one per quarter. The event for quarter k fires once the position reaches
    /// k × 0.25. It spawns obstacles in quarter k+1 and clears pooled objects in quarter k+2,
    /// wrapping around. For example, at 0.25 it clears 0.75–1 and fills 0.5–0.75. Difficulty comes
    /// from the timer: under 5 s is Easy, 5 to under 15 s is Normal, and 15 s or more is Hard. A
    /// negative elapsed time spawns nothing, but the event is still marked played.
    /// </summary>
    void InitSplineEvents()
    {
        m_splineEvents.Add(new SplineEvent((a) =>
        {
            if (m_movePoint >= 0)
            {
                float l_elapsedTime = GameManager.Instance.Timer.ElapsedTime;
                RoadManager.Instance.RemovePoolRange(0.5f, 0.75f);
                if (l_elapsedTime >= 0f && l_elapsedTime < 5f)
                {
                    RoadManager.Instance.CreateRoadObstacle(0.25f, 0.5f, 20f, RoadDifficulty.Easy);
                }
                else if (l_elapsedTime >= 5f && l_elapsedTime < 15f)
                {
                    RoadManager.Instance.CreateRoadObstacle(0.25f, 0.5f, 20f, RoadDifficulty.Normal);
                }
                else if (l_elapsedTime >= 15f)
                {
                    RoadManager.Instance.CreateRoadObstacle(0.25f, 0.5f, 20f, RoadDifficulty.Hard);
                }
                // Marking the event played stops it firing every frame. Until its threshold is
                // reached, the lambda does nothing and is retried next frame.
                a.m_isPlayed = true;
            }
        }));

        m_splineEvents.Add(new SplineEvent((a) =>
        {
            if (m_movePoint >= 0.25f)
            {
                float l_elapsedTime = GameManager.Instance.Timer.ElapsedTime;
                RoadManager.Instance.RemovePoolRange(0.75f, 1f);
                if (l_elapsedTime >= 0f && l_elapsedTime < 5f)
                {
                    RoadManager.Instance.CreateRoadObstacle(0.5f, 0.75f, 20f, RoadDifficulty.Easy);
                }
                else if (l_elapsedTime >= 5f && l_elapsedTime < 15f)
                {
                    RoadManager.Instance.CreateRoadObstacle(0.5f, 0.75f, 20f, RoadDifficulty.Normal);
                }
                else if (l_elapsedTime >= 15f)
                {
                    RoadManager.Instance.CreateRoadObstacle(0.5f, 0.75f, 20f, RoadDifficulty.Hard);
                }
                a.m_isPlayed = true;
            }
        }));

        m_splineEvents.Add(new SplineEvent((a) =>
        {
            if (m_movePoint >= 0.5f)
            {
                float l_elapsedTime = GameManager.Instance.Timer.ElapsedTime;
                RoadManager.Instance.RemovePoolRange(0f, 0.25f);
                if (l_elapsedTime >= 0f && l_elapsedTime < 5f)
                {
                    RoadManager.Instance.CreateRoadObstacle(0.75f, 0.995f, 20f, RoadDifficulty.Easy);
                }
                else if (l_elapsedTime >= 5f && l_elapsedTime < 15f)
                {
                    RoadManager.Instance.CreateRoadObstacle(0.75f, 0.995f, 20f, RoadDifficulty.Normal);
                }
                else if (l_elapsedTime >= 15f)
                {
                    RoadManager.Instance.CreateRoadObstacle(0.75f, 0.995f, 20f, RoadDifficulty.Hard);
                }
                a.m_isPlayed = true;
            }
        }));

        m_splineEvents.Add(new SplineEvent((a) =>
        {
            if (m_movePoint >= 0.75f)
            {
                float l_elapsedTime = GameManager.Instance.Timer.ElapsedTime;
                RoadManager.Instance.RemovePoolRange(0.25f, 0.5f);
                if (l_elapsedTime >= 0f && l_elapsedTime < 5f)
                {
                    RoadManager.Instance.CreateRoadObstacle(0f, 0.25f, 20f, RoadDifficulty.Easy);
                }
                else if (l_elapsedTime >= 5f && l_elapsedTime < 15f)
                {
                    RoadManager.Instance.CreateRoadObstacle(0f, 0.25f, 20f, RoadDifficulty.Normal);
                }
                else if (l_elapsedTime >= 15f)
                {
                    RoadManager.Instance.CreateRoadObstacle(0f, 0.25f, 20f, RoadDifficulty.Hard);
                }
                a.m_isPlayed = true;
            }
        }));
    }
    /// <summary>
    /// Runs every unplayed event each frame; each event tests its own threshold.
    /// </summary>
    void RunSplineEvents ()
    {
        for (int i = 0; i < m_splineEvents.Count; i++)
        {
            if(m_splineEvents[i].m_isPlayed == false)
            {
                m_splineEvents[i].Run();
            }
        }
    }
    /// <summary>
    /// Re-arms all events; called on wrapping past 1, in StartGuide and in EndGuide.
    /// </summary>
    void ResetSplineEvents()
    {
        for (int i = 0; i < m_splineEvents.Count; i++)
        {
            m_splineEvents[i].m_isPlayed = false;
        }
    }

    /// <summary>
    /// Takes the spline from the current road and returns position, speed and ramp to their
    /// starting values.
    /// </summary>
    public void StartGuide()
    {
        m_spline = RoadManager.Instance.CurRoad.Spline;
        m_transform.localPosition = Vector3.zero;
        m_transform.localRotation = Quaternion.identity;
        ResetSplineEvents();
        // The first quarter's event starts as played, so it fires only after a wrap past the end
        // re-arms it.
        m_splineEvents[0].m_isPlayed = true;
        IsRunning = true;
        m_speed = GUIDE_SPEED;
        m_movePoint = m_startPoint;
        m_continuePoint = 0;
        m_speed = GUIDE_SPEED;
        m_sumDelta = 0;
    }

    /// <summary>
    /// Called by the player when it hits an obstacle.
    /// </summary>
    public void RecordContinuePoint()
    {
        m_continuePoint = m_movePoint;
    }

    public void ContinueGuide()
    {
        StartCoroutine("CoContinueDelay");
    }

    /// <summary>
    /// Clears road objects within 0.1 on each side of the continue point and snaps the transform
    /// there with speed at zero. For example, a point of 0.4 clears 0.3 to 0.5. After three seconds
    /// it revives the player, restores speed and resumes the timer.
    /// </summary>
    IEnumerator CoContinueDelay()
    {
        GameManager.Instance.m_cameraMan.ResetCamera();
        RoadManager.Instance.RemovePoolRange(m_continuePoint - 0.1f, m_continuePoint + 0.1f);
        m_speed = 0f;
        m_movePoint = m_continuePoint;
        UpdatePosition(m_movePoint);
        yield return new WaitForSeconds(3f);
        m_player.State = E_PlayerState.Alive;
        m_player.Vehicle.PlayEffect();
        IsRunning = true;
        m_speed = GUIDE_SPEED;
        GameManager.Instance.Timer.ResumeTimer();
    }

    /// <summary>
    /// Clearing the spline makes Update return early until StartGuide sets a new one.
    /// </summary>
    public void EndGuide()
    {
        m_sumDelta = 0f;
        m_spline = null;
        m_transform.localPosition = Vector3.zero;
        m_transform.localRotation = Quaternion.identity;
        IsRunning = false;
        m_speed = GUIDE_SPEED;
        m_movePoint = m_startPoint;
        m_continuePoint = 0;
        m_speed = GUIDE_SPEED;
        ResetSplineEvents();
    }

    /// <summary>
    /// When the player is dead or running is off, speed is lerped toward 0 by a fraction deltaTime
    /// each frame. While alive, speed ramps linearly from 35 to 40.25 over 80 seconds; at 40 s it
    /// is 35 + 5.25 × 0.5 = 37.625. Once m_sumDelta reaches 80, the speed is left where it is.
    /// </summary>
    void Move ()
    {
        if (m_player.State == E_PlayerState.Die || IsRunning == false)
        {
            if (m_speed < 0f)
            {
                m_speed = 0f;
                return;
            }
            m_speed = Mathf.Lerp(m_speed, 0, Time.deltaTime);
        }
        else if (m_player.State == E_PlayerState.Alive)
        {
            if (m_sumDelta < 80f)
            {
                m_sumDelta += Time.deltaTime;
                m_speed = Mathf.Lerp(GUIDE_SPEED, GUIDE_SPEED + (GUIDE_SPEED * 0.15f), m_sumDelta / 80f);
            }
        }

        // The transform is placed at the current position before advancing, so it shows this
        // frame's start point.
        UpdatePosition(m_movePoint);
        // Dividing by the curve's derivative length times CurveCount turns world distance into a
        // parameter step. For example, speed 35 and deltaTime 0.02 give 0.7 units; with a
        // magnitude of 10 over 7 curves the step is 0.7 / 70 = 0.01.
        float l_distance = m_spline.GetVelocity(m_movePoint).magnitude;
        l_distance *= m_spline.CurveCount;
        // On passing the end, events are re-armed and the overshoot carries into the next lap:
        // 1.02 becomes 0.02 plus this frame's step. Without any looping, the position is clamped
        // to 1 and both running flags are cleared together, so Update sees no change.
        if (m_movePoint>=1f)
        {
            ResetSplineEvents();
            m_movePoint = m_movePoint - 1f + Time.deltaTime * m_speed / l_distance;
            if (!m_spline.Loop && !IsLoop)
            {
                m_movePoint = 1f;
                m_isCompleted = true;
                IsRunning = false;
                m_isRunning = false;
            }

            if (IsLoop && m_spline)
            {
               Restart();
            }
        }
        else
        {
           m_movePoint += Time.deltaTime * m_speed / l_distance;
        }
    }
    /// <summary>
    /// Places the transform at point t, aims it along the curve's direction, then rolls it around
    /// that direction by the twist in degrees.
    /// </summary>
    void UpdatePosition(float t)
    {
        Vector3 l_position = m_spline.GetPoint(t);
        Vector3 l_nextDirection = m_spline.GetDirection(t);
        float l_twist = m_spline.GetTwist(t);
        m_transform.localPosition = l_position;
        m_transform.LookAt(l_position + l_nextDirection);
        m_transform.RotateAround(l_position, l_nextDirection, l_twist);
    }

    void Restart()
    {
    }
}
