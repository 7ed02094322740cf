/*
 * Base for trackers that keep pending thresholds and report each check through a callback.
 */
using System.Collections.Generic;

public abstract class AchievmentBase<T>
{
    protected List<T> m_achievementList = new List<T>();

    public abstract void Init();
    public abstract void CheckAchievement(T value, System.Action<AchievementResult, T> result);
}
