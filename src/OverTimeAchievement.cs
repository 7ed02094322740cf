/*
 * Awards fixed time thresholds from the largest down, one per check, each once until Init runs
 * again.
 */
using System;
using System.Collections.Generic;

public class OverTimeAchievement : AchievmentBase<float>
{
    /// <summary>
    /// achievmentList 초기화
    /// </summary>
    public override void Init()
    {
        if (m_achievementList.Count > 0)
        {
            m_achievementList.Clear();
        }
        // The list must stay in descending order so that the first match is the highest threshold
        // reached.
        m_achievementList.Add(600);
        m_achievementList.Add(300);
        m_achievementList.Add(180);
        m_achievementList.Add(120);
        m_achievementList.Add(60);
    }

    public override void CheckAchievement(float time, Action<AchievementResult,float> result)
    {
        for (int i = 0; i < m_achievementList.Count; ++i)
        {
            // Example: a time of 200 awards 180 and removes it; later checks with 200 award 120,
            // then 60, then Fail with 0.
            if (m_achievementList[i] <= time)
            {
                result(AchievementResult.Success, m_achievementList[i]);
                m_achievementList.Remove(m_achievementList[i]);
                return;
            }
        }
        result(AchievementResult.Fail,0);
    }
}
