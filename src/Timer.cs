/*
 * Keeps a start time that ResumeTimer pushes forward by each paused span, so ElapsedTime is simply
 * the current time minus the start.
 */
using UnityEngine;

/// <summary>
/// Race clock in scaled seconds; paused time is left out, and it reads 0 when not running.
/// </summary>
public class Timer
{
    private float m_startTime;
    private float m_pauseTime;
    private bool m_isRunning;
    private bool m_isPaused;

    public float ElapsedTime
    {
        get
        {
            if (!m_isRunning)
            {
                return 0f;
            }
            // While paused, the clock is read at the pause moment, so the value holds still until
            // ResumeTimer.
            return (m_isPaused ? m_pauseTime : Time.time) - m_startTime;
        }
    }

    public void Start()
    {
        m_startTime = Time.time;
        m_isRunning = true;
        m_isPaused = false;
    }

    public void Stop()
    {
        m_isRunning = false;
        m_isPaused = false;
    }

    public void PauseTimer()
    {
        if (!m_isRunning || m_isPaused)
        {
            return;
        }
        m_pauseTime = Time.time;
        m_isPaused = true;
    }

    public void ResumeTimer()
    {
        if (!m_isPaused)
        {
            return;
        }
        // Example: started at 10, paused at 15, resumed at 18, the start moves to 13, so at 20 the
        // timer reads 7.
        m_startTime += Time.time - m_pauseTime;
        m_isPaused = false;
    }
}
