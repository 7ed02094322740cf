/*
 * Holds one play's gained exp, counts, score and time; continue count starts at one.
 */
using UnityEngine;

public class VolatilePlayData
{
    public int m_getExp;
    public int m_curGamePlayCount;
    public int m_continueCount; // 연속 플레이 횟수.

    public VolatilePlayData()
    {
        m_continueCount = 1;
    }

    public int m_IngameScore;

    public float m_timeRecord;
}
