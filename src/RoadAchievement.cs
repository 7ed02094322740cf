using System;
public class RoadAchievement : AchievmentBase<int>
{
    public override void Init()
    {
        if (m_achievementList.Count > 0)
        {
            m_achievementList.Clear();
        }
        DataManager dataManager = DataManager.Instance;
        for (int i = 0; i < dataManager.m_ThemaDataList.Count; ++i)
        {
            m_achievementList.Add(dataManager.m_ThemaDataList[i].m_levelCondition);
        }
        // Reversing makes the entries run opposite to the order of m_ThemaDataList.
        m_achievementList.Reverse();
    }

    public override void CheckAchievement(int lv, Action<AchievementResult, int> result)
    {
        // Every entry at or below lv reports Success, in list order, and is removed. Fail is
        // reported only when no entry was reached.
        for (int i = 0; i < m_achievementList.Count; ++i)
        {
            if (m_achievementList[i] <= lv)
            {
                result(AchievementResult.Success, m_achievementList[i]);
            }
        }
        if (m_achievementList.RemoveAll(levelCondition => levelCondition <= lv) == 0)
        {
            result(AchievementResult.Fail, 0);
        }
    }
}
