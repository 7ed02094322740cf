/*
 * Awards fixed score thresholds, one per check, each at most once until Init refills the list.
 */
using System;
using System.Collections.Generic;

public class OverScoreAchievement : AchievmentBase<int>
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
        // Kept in descending order, so the loop below finds the highest threshold the score
        // reaches first.
        m_achievementList.Add(1000);
        m_achievementList.Add(700);
        m_achievementList.Add(500);
        m_achievementList.Add(300);
        m_achievementList.Add(200);
        m_achievementList.Add(150);
        m_achievementList.Add(100);
        m_achievementList.Add(70);
        m_achievementList.Add(50);
        m_achievementList.Add(30);
    }

    public override void CheckAchievement(int score, Action<AchievementResult, int> result)
    {
        for (int i = 0; i < m_achievementList.Count; ++i)
        {
            // Example: a score of 250 awards 200 and removes it; the same score on later checks
            // awards 150, then 100, 70, 50 and 30, then Fail.
            if (m_achievementList[i] <= score)
            {
                result(AchievementResult.Success, m_achievementList[i]);
                m_achievementList.Remove(m_achievementList[i]);
                return;
            }
        }
        result(AchievementResult.Fail,0);
    }
}
