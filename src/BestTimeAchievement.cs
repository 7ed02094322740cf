/*
 * Tracks a single target, the stored best drive time read when Init runs, and reports it once when
 * a time reaches it.
 */
using System;
using System.Collections.Generic;
public class BestTimeAchievement : AchievmentBase<float>
{
    public override void Init()
    {
        if (m_achievementList.Count > 0)
        {
            m_achievementList.Clear();
        }
        m_achievementList.Add(DataManager.Instance.m_gamePlayData.m_bestDriveTime);
    }
    public override void CheckAchievement(float time, Action<AchievementResult, float> result)
    {
        for(int i = 0; i < m_achievementList.Count; ++i)
        {
            // Example: with a best of 95.5, a time of 100 gives Success with 95.5 and removes it.
            // A stored value of 0 or less gives Fail, as does any time below the best.
            if (m_achievementList[i] <= time)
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
        result(AchievementResult.Fail,0);
        return;
    }
}
