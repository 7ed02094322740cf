/*
 * Tracks a single target, the stored best score read when Init runs, and reports it once when a
 * score reaches it.
 */
using System;
using System.Collections.Generic;

public class BestScoreAchievement : AchievmentBase<int>
{
    public override void Init()
    {
        if(m_achievementList.Count > 0)
        {
            m_achievementList.Clear();
        }
        m_achievementList.Add(DataManager.Instance.m_gamePlayData.m_bestScore);
    }
    public override void CheckAchievement(int score, Action<AchievementResult, int> result)
    {
        for (int i = 0; i < m_achievementList.Count; ++i)
        {
            // Equal scores count. Example: with a best of 120, a score of 150 gives Success with
            // 120 and empties the list, so later checks Fail until Init runs again. A best of 0 or
            // less gives Fail.
            if (m_achievementList[i] <= score)
            {
                if (m_achievementList[i] <= 0)
                {
                    result(AchievementResult.Fail, 0);
                }
                else
                {
                    result(AchievementResult.Success, m_achievementList[i]);
                    m_achievementList.Remove(m_achievementList[i]);
                }
                
                return;
            }
        }
        result(AchievementResult.Fail, 0);
        return;
    }
}
