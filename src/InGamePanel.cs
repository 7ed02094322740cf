/*
 * Drives the in-game HUD: each frame during play it shows the current score and elapsed time and
 * checks four achievements. The score, best-score, time and best-time checks share one banner
 * label and one particle effect. Each success rewrites the banner text, starts a blinking alpha
 * tween and restarts a 2.8-second timer that hides the banner again. Enabling or disabling the
 * panel clears the banner and both particle effects. The pause button only opens the pause pop-up
 * while the player is alive.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class InGamePanel : UIBase
{
    [SerializeField]
    private UIPanel m_panel;

    public override string Name
    {
        get
        {
            return gameObject.name;
        }
    }

    public override int Depth
    {
        get
        {
            return m_panel.depth;
        }
        set
        {
            m_panel.depth = value;
        }
    }
    //현재점수
    [SerializeField]
    private UILabel m_scoreLabel;
    [SerializeField]
    private UISprite m_imgScore;
    //현재기록
    [SerializeField]
    private UILabel m_distanceLabel;
    //일시정지
    [SerializeField]
    private UIButton m_btnPause;

    [SerializeField]
    private UILabel m_labelOver;

    [SerializeField]
    private ParticleSystem m_overParticle;

    [SerializeField]
    private ParticleSystem m_scoreParticel;

    AchievementManager AM;
    /// <summary>
    /// Each label has its own StringBuilder: m_sb for the score, m_sb2 for the time and m_sbOver
    /// for the banner. They are cleared and refilled in place.
    /// </summary>
    private StringBuilder m_sb = new StringBuilder();
    private StringBuilder m_sb2 = new StringBuilder();
    private StringBuilder m_sbOver = new StringBuilder();
    // Use this for initialization
    void Awake()
    {
        // Enable and disable both hide the banner, its particle and the score particle, so no
        // effect from a previous run is still showing when the panel opens.
        m_btnPause.onClick.Add(new EventDelegate(ClickBtnPause));
        AM = AchievementManager.Instance;
        OnEnableEvent += () =>
        {
            m_labelOver.gameObject.SetActive(false);
            m_overParticle.gameObject.SetActive(false);
            m_scoreParticel.gameObject.SetActive(false);
        };
        OnDisableEvent += () =>
        {
            m_labelOver.gameObject.SetActive(false);
            m_overParticle.gameObject.SetActive(false);
            m_scoreParticel.gameObject.SetActive(false);
        };
    }
    //@brief: 일시정지 버튼 클릭시 호출
    public void ClickBtnPause()
    {
        // Pausing is ignored in any player state other than Alive, so the pop-up cannot open while
        // the player is in any other state.
        E_PlayerState playerState = GameManager.Instance.m_player.State;
        if (playerState != E_PlayerState.Alive)
            return;
        PanelManager.Instance.GetPanel<PausePopUpPanel>(true);


    }
    //@brief: 점수 라벨 세팅.
    public void SetScoreLabel(int score)
    {
        // Remove(0, Length) empties the builder before the new value is appended, so the score
        // never appends to the previous text.
        m_sb.Remove(0, m_sb.Length);
        m_sb.AppendFormat("{0}", score);
        m_scoreLabel.text = m_sb.ToString();
    }
    //@brief: Score Image 애니매이션 출력
    public void TweenScoreImg()
    {
        // The particle object is set inactive first, so the next SetActive(true) activates it
        // again even when it is already showing.
        m_scoreParticel.gameObject.SetActive(false);
        m_scoreParticel.gameObject.SetActive(true);
        // Makes a 0.1-second pulse: a 0.05-second scale up to 1.1, then, when that tween finishes,
        // a 0.05-second scale back to 1.
        TweenScale.Begin(m_imgScore.gameObject, 0.05f, new Vector3(1.1f, 1.1f, 1.1f)).SetOnFinished(new EventDelegate(() =>
        {
            TweenScale.Begin(m_imgScore.gameObject, 0.05f, Vector3.one);
        }));
    }
    //@brief: time score Label셋팅.(소수점 2~3째자리만 출력하기 때문에 조정)
    public void SetTimeRecord(float time)
    {
        // Splits the default float text at the decimal point and keeps two fractional digits,
        // cutting off the rest without rounding. For example, 12.345 gives "12:34", 12.5 gives
        // "12:50" and 12 gives "12:00".
        string str = time.ToString();
        string[] strArr = str.Split('.');
        m_sb2.Remove(0, m_sb2.Length);
        // No decimal point means a whole number of seconds, so the fraction is shown as "00".
        if (strArr.Length < 2)
        {
            m_sb2.AppendFormat("{0}:{1}", strArr[0], "00");
        }
        else
        {
            if (strArr[1].Length < 2)
            {
                // A single fractional digit gets a trailing zero, so "5" becomes "50" and is read
                // as half a second, not five hundredths.
                strArr[1] = strArr[1].Insert(1, "0");
                m_sb2.AppendFormat("{0}:{1}", strArr[0], strArr[1].Substring(0, 2));
            }
            else
            {
                m_sb2.AppendFormat("{0}:{1}", strArr[0], strArr[1].Substring(0, 2));
            }

        }

        m_distanceLabel.text = m_sb2.ToString();
    }
    /// <summary>
    /// Shared banner timer. isLoop is true while a banner is showing, and sumLoopDelta holds the
    /// seconds it has been up. Every achievement success sets both values again.
    /// </summary>
    float sumLoopDelta = 0f;
    bool isLoop = false;
    // Update is called once per frame
    void Update()
    {
        // Outside GamePlay nothing updates, and the banner timer is frozen as well, because the
        // timer code sits below this return.
        if (GameManager.Instance.m_gameState != GameState.GamePlay)
            return;
        //현재 인게임점수
        SetScoreLabel(GameManager.Instance.m_IngameScore);

        //스코어 업적 확인
        AM.ScoreAchieve.CheckAchievement
            (
            GameManager.Instance.m_IngameScore, //업적달성여부비교조건
            (AchievementResult eResult, int result) =>
            {
                // 해당 조건을 달성 하였을 시 액션 정의
                if (eResult == AchievementResult.Success)
                {
                    // If a banner is already up, it is turned off before being turned on again, so
                    // the new success restarts the label and its particle.
                    if (m_labelOver.gameObject.activeSelf)
                    {
                        m_labelOver.gameObject.SetActive(false);
                        m_overParticle.gameObject.SetActive(false);
                    }
                    
                    m_labelOver.gameObject.SetActive(true);
                    m_overParticle.gameObject.SetActive(true);
                    m_sbOver.Remove(0, m_sbOver.Length);
                    m_sbOver.AppendFormat("Over {0} Scores !", result);
                    m_labelOver.text = m_sbOver.ToString();
                        // The tween blinks the label between alpha 0 and 1 every 0.2 seconds in
                        // ping-pong style. Because ignoreTimeScale is false, the blinking follows
                        // Time.timeScale.
                        TweenAlpha tweenAlpha = TweenAlpha.Begin(m_labelOver.gameObject, 0.2f, 0f, 0f);
                        tweenAlpha.ignoreTimeScale = false;
                        tweenAlpha.from = 0f;
                        tweenAlpha.to = 1f;
                        tweenAlpha.style = UITweener.Style.PingPong;
                        // Each success resets the timer to zero, so the newest banner always gets
                        // the full 2.8 seconds.
                        isLoop = true;
                        sumLoopDelta = 0f;
                }
            }
            );

        //스코어 최고기록 업적 확인
        AM.BestScoreAchive.CheckAchievement
            (
            GameManager.Instance.m_IngameScore, //업적달성여부비교조건
            (AchievementResult eResult, int result) =>
            {
                // 해당 조건을 달성 하였을 시 액션 정의
                if (eResult == AchievementResult.Success)
                {
                    // Same banner sequence as the score check, with fixed text instead of the
                    // reached value.
                    if (m_labelOver.gameObject.activeSelf)
                    {
                        m_labelOver.gameObject.SetActive(false);
                        m_overParticle.gameObject.SetActive(false);
                    }

                    m_labelOver.gameObject.SetActive(true);
                    m_overParticle.gameObject.SetActive(true);
                    m_sbOver.Remove(0, m_sbOver.Length);
                    m_sbOver.Append("Best Score Renew !");
                    m_labelOver.text = m_sbOver.ToString();
                    TweenAlpha tweenAlpha = TweenAlpha.Begin(m_labelOver.gameObject, 0.2f, 0f, 0f);
                    tweenAlpha.ignoreTimeScale = false;
                    tweenAlpha.from = 0f;
                    tweenAlpha.to = 1f;
                    tweenAlpha.style = UITweener.Style.PingPong;
                    isLoop = true;
                    sumLoopDelta = 0f;
                }
            }
            );

        //현재 인게임 시간
        SetTimeRecord(GameManager.Instance.Timer.ElapsedTime);

        //시간 업적 확인
        AM.TimeAchieve.CheckAchievement
                    (
                    GameManager.Instance.Timer.ElapsedTime, //업적달성여부비교조건
                    (AchievementResult eResult, float result) =>
                    {
                        // 해당 조건을 달성 하였을 시 액션 정의
                        if (eResult == AchievementResult.Success)
                        {
                            // The float result is written into the text as it is, for example
                            // "Over 30sec Time !" when the result is 30.
                            if (m_labelOver.gameObject.activeSelf)
                            {
                                m_labelOver.gameObject.SetActive(false);
                                m_overParticle.gameObject.SetActive(false);
                            }

                            m_labelOver.gameObject.SetActive(true);
                            m_overParticle.gameObject.SetActive(true);
                            m_sbOver.Remove(0, m_sbOver.Length);
                            m_sbOver.AppendFormat("Over {0}sec Time !", result);
                            m_labelOver.text = m_sbOver.ToString();
                            TweenAlpha tweenAlpha = TweenAlpha.Begin(m_labelOver.gameObject, 0.2f, 0f, 0f);
                            tweenAlpha.ignoreTimeScale = false;
                            tweenAlpha.from = 0f;
                            tweenAlpha.to = 1f;
                            tweenAlpha.style = UITweener.Style.PingPong;
                            isLoop = true;
                            sumLoopDelta = 0f;

                        }
                    }
                    );

        //시간 베스트 업적 확인
        AM.BestTimeAchive.CheckAchievement
                    (
                    GameManager.Instance.Timer.ElapsedTime, //업적달성여부비교조건
                    (AchievementResult eResult, float result) =>
                    {
                        // 해당 조건을 달성 하였을 시 액션 정의
                        if (eResult == AchievementResult.Success)
                        {
                            // Best-time success uses the same restart, blink and timer sequence,
                            // with fixed text.
                            if (m_labelOver.gameObject.activeSelf)
                            {
                                m_labelOver.gameObject.SetActive(false);
                                m_overParticle.gameObject.SetActive(false);
                            }

                            m_labelOver.gameObject.SetActive(true);
                            m_overParticle.gameObject.SetActive(true);
                            m_sbOver.Remove(0, m_sbOver.Length);
                            m_sbOver.Append("Best Time !");
                            m_labelOver.text = m_sbOver.ToString();
                            TweenAlpha tweenAlpha = TweenAlpha.Begin(m_labelOver.gameObject, 0.2f, 0f, 0f);
                            tweenAlpha.ignoreTimeScale = false;
                            tweenAlpha.from = 0f;
                            tweenAlpha.to = 1f;
                            tweenAlpha.style = UITweener.Style.PingPong;
                            isLoop = true;
                            sumLoopDelta = 0f;

                        }
                    }
                    );
        // Time.deltaTime follows the time scale, so at a time scale of 0.5 the banner stays up for
        // about 5.6 seconds of real time.
        if (isLoop)
        {
            sumLoopDelta += Time.deltaTime;
            if (sumLoopDelta >= 2.8f)
            {
                isLoop = false;
                m_labelOver.gameObject.SetActive(false);
                m_overParticle.gameObject.SetActive(false);
                sumLoopDelta = 0f;
            }
        }
        else
        {
            // While no banner is showing, the counter is held at zero.
            sumLoopDelta = 0f;
        }
    }

}
