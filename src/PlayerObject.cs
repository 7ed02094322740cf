/*
 * Controls the rider carried by the guide. Taps switch between lanes at local x −1.5 and +1.5, and
 * swipes play a slide, all as DOTween tweens whose durations shrink with the vehicle's turn speed.
 * Trigger contacts tagged "Score" add score. Contacts tagged "Obstacle" kill the player: this
 * records the guide's continue point, pauses the timer and knocks the rigidbody, then delayed
 * coroutines play the death effect and end the race. The state field gates input, triggers and the
 * guide's movement.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;


public class PlayerObject : MonoBehaviour
{
    private GameManager m_gameMGR;



    [HideInInspector]
    public Transform m_transform;

    /// <summary>
    /// None before a run and after reset, Alive during play, and Die after an obstacle. PlayerGuide
    /// reads it to decide how to move.
    /// </summary>
    [SerializeField]
    private E_PlayerState m_state;
   

    VehicleObject m_vehicle;

    private PlayerGuide m_playerGuide;

    [SerializeField]
    [Header("[플레이어가 죽었을때 이펙트를 등록해주세요]")]
    private ParticleSystem m_dieEffect;
    public ParticleSystem m_ScoreEffect;

    /// <summary>
    /// Current lane: Left is local x −1.5, Right is +1.5.
    /// </summary>
    public E_PlayerPos m_ePos = E_PlayerPos.Left;

    public E_PlayerState State
    {
        get
        {
            return m_state;
        }
        set
        {
            m_state = value;
        }
    }

    public VehicleObject Vehicle
    {
        get
        {
            return m_vehicle;
        }

        set
        {
            m_vehicle = value;
        }
    }

    CommonPanel m_commonPanel;
    InGamePanel m_inGamePanel;

    /// <summary>
    /// Cached waits reused by the start and death coroutines.
    /// </summary>
    WaitForSeconds m_startWFS = new WaitForSeconds(0.5f);
    WaitForSeconds m_dieWFS = new WaitForSeconds(3f);
    WaitForSeconds m_dieEffectWFS = new WaitForSeconds(1f);

    void Awake()
    {
        m_gameMGR = GameManager.Instance;
        m_playerGuide = m_gameMGR.m_playerGuide;
        m_transform = transform;

        m_commonPanel = PanelManager.Instance.GetPanel<CommonPanel>();
        m_inGamePanel = PanelManager.Instance.GetPanel<InGamePanel>();
    }



    /// <summary>
    /// Set when a press lands on UI, and consumed by the next input check that passes the state
    /// gate, so that check skips its swipe and tap.
    /// </summary>
    bool isPauseClick;
    bool isDown;
    void LateUpdate()
    {
        // A dead or not-yet-started player ignores input.
        if (m_state == E_PlayerState.Die || m_state == E_PlayerState.None)
        {
            return;
        }

        CheckTouch();
        CheckEffect();
    }
    /// <summary>
    /// Hides the score particle object once it stops, so a later pickup sees it as inactive.
    /// </summary>
    void CheckEffect()
    {
        if (m_ScoreEffect.gameObject.activeSelf)
        {
            if (m_ScoreEffect.isPlaying == false)
            {
                m_ScoreEffect.gameObject.SetActive(false);
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if(m_state != E_PlayerState.Alive)
        {
            return;
        }
        string l_tag = other.transform.tag;
        if (l_tag == "Score")
        {
            // Toggling the object off and on lets a new pickup restart the effect while an earlier
            // one is still showing.
            if (m_ScoreEffect.gameObject.activeSelf)
            {
                m_ScoreEffect.gameObject.SetActive(false);
                m_ScoreEffect.gameObject.SetActive(true);
            }
            else
            {
                m_ScoreEffect.gameObject.SetActive(true);
            }
            m_inGamePanel.TweenScoreImg();
            SoundManager.Instance.Play("getscore", SoundType.SE, SoundPlayType.Cut);
            GameManager.Instance.m_IngameScore++;
            // The pickup is hidden so it cannot be collected twice.
            other.gameObject.SetActive(false);
        }
        else if (l_tag == "Obstacle")
        {
            // Setting Die first makes later trigger hits return early and stops input in
            // LateUpdate.
            m_state = E_PlayerState.Die;
            // Stopping lane tweens keeps them from overriding the crash forces.
            transform.DOKill();
            m_playerGuide.RecordContinuePoint();
            GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(360f, 200f, 30f));
            GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * 150f);
            GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 100f);
            GameManager.Instance.Timer.PauseTimer();
            // Read after pausing the timer, so the record is the moment of the crash.
            GameManager.Instance.m_timeRecord = GameManager.Instance.Timer.ElapsedTime;
            StartCoroutine("CoDieEffect");
            GameManager.Instance.m_cameraMan.ShakeCamera();
            StartCoroutine("CoDieDelay");
        }
    }
    /// <summary>
    /// Half a second after the start tween ends, the touch blocker is removed and CheckTouch starts
    /// accepting input.
    /// </summary>
    IEnumerator CoStartDelay()
    {
        yield return m_startWFS;
        m_commonPanel.NoneTouchArea.gameObject.SetActive(false);
    }

    /// <summary>
    /// Three seconds after a crash, takes a screenshot, then goes to results if m_continueCount is
    /// above zero and otherwise ends the race as CLEAR.
    /// </summary>
    IEnumerator CoDieDelay()
    {
        yield return m_dieWFS;
        AppController.Instance.CaptureScreenShot();
        if (GameManager.Instance.m_continueCount > 0)
        {
            GameManager.Instance.ResultRace();
        }
        else
        {
            GameManager.Instance.EndRace(EndRaceType.CLEAR);
        }
    }

    /// <summary>
    /// One second after a crash, stops the rigidbody, restarts the death effect, hides the vehicle
    /// and shakes the camera again.
    /// </summary>
    IEnumerator CoDieEffect()
    {
        yield return m_dieEffectWFS;
        GetComponent<Rigidbody>().Sleep();
        m_dieEffect.gameObject.SetActive(false);
        m_dieEffect.gameObject.SetActive(true);
        Vehicle.StopEffect();
        Vehicle.gameObject.SetActive(false);
        GameManager.Instance.m_cameraMan.ShakeCamera();
    }

    /// <summary>
    /// Returns the state to None, so both this object's LateUpdate and the guide's Update idle
    /// until play starts again.
    /// </summary>
    public void ResetPlayer()
    {
        Vehicle.gameObject.SetActive(false);
        GetComponent<Rigidbody>().Sleep();
        GetComponent<BoxCollider>().isTrigger = true;
        m_transform.localPosition = new Vector3(0, 0, 0);
        m_transform.localRotation = Quaternion.identity;
        m_state = E_PlayerState.None;
        m_ePos = E_PlayerPos.Left;
        isDown = false;
    }

    /// <summary>
    /// Instant move to the right lane; the tweened version below blocks touches for the 2 s move
    /// plus 0.5 s.
    /// </summary>
    public void InitStartPlayPosition()
    {
        m_ePos = E_PlayerPos.Right;
        m_transform.localPosition = new Vector3(1.5f, 0f, 0f);
    }

    public void InitTweenStartPlayPosition()
    {
        m_commonPanel.NoneTouchArea.gameObject.SetActive(true);
        m_transform.DOKill();
        m_ePos = E_PlayerPos.Right;
        m_transform.DOLocalMove(new Vector3(1.5f, 0f, 0f), 2f).SetEase(Ease.InOutQuad).OnComplete(() =>
        {
            StartCoroutine("CoStartDelay");
        });
    }
    /// <summary>
    /// Checks run in order: the touch blocker, a UI press, the state and pause gate, the swallowed
    /// UI press, then swipe and tap. A swipe and a tap can both act in one frame.
    /// </summary>
    public void CheckTouch()
    {
        if (m_commonPanel.NoneTouchArea.gameObject.activeSelf)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (UICamera.Raycast(Input.mousePosition))
            {
                SwipeManager.Instance.ResetAll();
                isPauseClick = true;
                return;
            }
        }
        if (m_state == E_PlayerState.Die || m_state == E_PlayerState.None || Time.timeScale == 0)
        {
            return;
        }
        if (isPauseClick)
        {
            isPauseClick = false;
            return;
        }
        SwipeManager l_swipeMGR = SwipeManager.Instance;
        if (l_swipeMGR.Swipe)
        {
            isDown = true;
            SoundManager.Instance.Play("sliding", SoundType.SE, SoundPlayType.Cut);
            MoveSliding();
        }
        if (l_swipeMGR.Tap)
        {
            SoundManager.Instance.Play("biketurn", SoundType.SE, SoundPlayType.Cut);
            if (m_ePos == E_PlayerPos.Left)
            {
                MoveRight();
            }
            else if (m_ePos == E_PlayerPos.Right)
            {
                MoveLeft();
            }
        }
    }

    /// <summary>
    /// Each DOKill cancels any turn in progress. With a TurnSpeed of 10, the lean returns in 0.3 s
    /// and the lane move takes 0.7 s.
    /// </summary>
    public void MoveLeft()
    {
        m_ePos = E_PlayerPos.Left;
        m_transform.DOKill();
        m_transform.DOLocalRotate(new Vector3(0, -10f, 20f), 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            m_transform.DOLocalRotate(new Vector3(0, 0, 0), 0.4f - 0.01f * Vehicle.TurnSpeed).SetEase(Ease.InOutQuad);
        });
        m_transform.DOLocalMove(new Vector3(-1.5f, 0, 0), 0.8f - 0.01f * Vehicle.TurnSpeed).SetEase(Ease.OutBack);
        GameManager.Instance.m_cameraMan.MoveLeft();
    }


    public void MoveRight()
    {
        m_ePos = E_PlayerPos.Right;
        m_transform.DOKill();
        m_transform.DOLocalRotate(new Vector3(0, 10f, -20f), 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            m_transform.DOLocalRotate(new Vector3(0, 0, 0), 0.4f - 0.01f * Vehicle.TurnSpeed).SetEase(Ease.InOutQuad);
        });
        m_transform.DOLocalMove(new Vector3(1.5f, 0, 0), 0.8f - 0.01f * Vehicle.TurnSpeed).SetEase(Ease.OutBack);
        GameManager.Instance.m_cameraMan.MoveRight();
    }

    /// <summary>
    /// Re-issues the move to the current lane, because DOKill cancels any lane move in flight that
    /// would otherwise stop between lanes. The return rotation waits 0.2 s.
    /// </summary>
    public void MoveSliding()
    {
        m_transform.DOKill();

        if (m_ePos == E_PlayerPos.Left)
        {
            m_transform.DOLocalMove(new Vector3(-1.5f, 0, 0), 0.3f).SetEase(Ease.InOutQuad);
        }
        if (m_ePos == E_PlayerPos.Right)
        {
            m_transform.DOLocalMove(new Vector3(1.5f, 0, 0), 0.3f).SetEase(Ease.InOutQuad);
        }
        m_transform.DOLocalRotate(new Vector3(0, 40f, -65f), 0.3f - 0.01f * Vehicle.TurnSpeed).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            m_transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f - 0.01f * Vehicle.TurnSpeed).SetEase(Ease.InOutQuad).SetDelay(0.2f);
        });
        GameManager.Instance.m_cameraMan.MoveDown();
    }
}
