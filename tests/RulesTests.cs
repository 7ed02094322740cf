/*
 * Calls GameFormula and the achievement classes directly. A GameRun is started only where an
 * achievement reads the save, so that DataManager exists. The expected tables are worked out by
 * hand from the truncating growth, so a change in any rate or rounding shows up as a failing
 * level.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Level and experience rules (GameFormula) and the achievements' rules.
/// </summary>
public class RulesTests
{
    [Fact]
    public void ExperienceNeededGrowsEightPercentThenElevenFromLevel11AndFourteenFrom21UpToTheCap()
    {
        // Each step truncates: 80, (int)(80 * 1.08) = 86, ...; from 11 the rate is 0.11, from 21 0.14.
        int[] levels = { 0, 1, 2, 3, 10, 11, 12, 20, 21, 22, 23, 30, 31, 99 };
        // Level 0 needs nothing, and levels 31 and 99 repeat level 30's 1561. For example, level
        // 21 is 424 × 1.14 = 483.36, truncated to 483.
        int[] expected = { 0, 80, 86, 92, 153, 169, 187, 424, 483, 550, 627, 1561, 1561, 1561 };
        for (int i = 0; i < levels.Length; i++)
        {
            // The message names the level and the actual value, which plain Equal inside the loop
            // would not.
            Assert.True(expected[i] == GameFormula.LvToExp(levels[i]), "level " + levels[i] + ": " + GameFormula.LvToExp(levels[i]));
        }
        // The rates are floats, so they are compared within 1e-5.
        Assert.Equal(new[] { 0.08f, 0.11f, 0.14f }, new[] { GameFormula.LvToExpRate(10), GameFormula.LvToExpRate(11), GameFormula.LvToExpRate(21) }, new FloatEq());
    }

    [Theory]
    [InlineData(1, 0, 79, 1, 79, 80)]        // short of the threshold
    [InlineData(1, 70, 10, 2, 0, 86)]        // exactly the threshold
    [InlineData(1, 0, 176, 3, 10, 92)]       // surplus carried over two levels: 80 + 86 + 10
    [InlineData(29, 0, 100000, 30, 0, 1561)] // capped at 30, experience cleared
    [InlineData(30, 5, 100, 30, 0, 1561)]
    public void CalcLevelCarriesSurplusAndStopsAt30(int lv, int exp, int gain, int newLv, int newExp, int levelExp)
    {
        // lvExp starts at 0 and is an output, the threshold of the resulting level. For example,
        // 1, 0, 176 becomes level 2 with 96, then level 3 with 10, whose threshold is 92.
        int curLv = lv, curExp = exp, lvExp = 0;
        GameFormula.CalcLevel(ref curLv, ref curExp, ref lvExp, gain);
        Assert.Equal(new[] { newLv, newExp, levelExp }, new[] { curLv, curExp, lvExp });
        // The overload that returns only the level must agree with the ref version.
        Assert.Equal(newLv, GameFormula.CalcLevel(lv, exp, 0, gain));
    }

    [Fact]
    public void OverScoreAwardsOneThresholdACallFromTheHighestReached()
    {
        var achievement = new OverScoreAchievement();
        achievement.Init();
        var awarded = new List<int>();
        for (int i = 0; i < 7; i++)
        {
            // With a score of 250, each call awards the highest threshold not yet given, starting
            // with 200. The seventh call finds all six used and fails, recorded as -1.
            achievement.CheckAchievement(250, (result, value) => awarded.Add(result == AchievementResult.Success ? value : -1));
        }
        Assert.Equal(new[] { 200, 150, 100, 70, 50, 30, -1 }, awarded);
    }

    [Fact]
    public void BestScoreFailsWithoutAnEarlierRecordAndSucceedsOnceAboveIt()
    {
        using (var game = new GameRun())
        {
            game.Run("wait 1");
            var achievement = new BestScoreAchievement();
            var results = new List<string>();
            System.Action<AchievementResult, int> add = (result, value) => results.Add(result + " " + value);

            achievement.Init();
            // Before any best score is set, the check fails even with 50.
            achievement.CheckAchievement(50, add);
            DataManager.Instance.m_gamePlayData.m_bestScore = 120;
            // After Init, with a record of 120, the score 100 fails and 150 succeeds with 120. The
            // score 200 then fails, since it has already succeeded.
            achievement.Init();
            achievement.CheckAchievement(100, add);
            achievement.CheckAchievement(150, add);
            achievement.CheckAchievement(200, add);
            Assert.Equal(new[] { "Fail 0", "Fail 0", "Success 120", "Fail 0" }, results);
        }
    }

    [Fact]
    public void RoadUnlocksReportEachReachedLevelOnceAndFailOnlyWhenNoneIsNew()
    {
        using (var game = new GameRun())
        {
            game.Run("wait 1");
            var achievement = new RoadAchievement();
            var results = new List<string>();
            achievement.Init();
            foreach (int lv in new[] { 1, 1, 30 })
            {
                // Level 1 gives Success 1, and level 1 again fails. Level 30 then reports both
                // remaining roads, 3 before 2.
                achievement.CheckAchievement(lv, (result, value) => results.Add(result + " " + value));
            }
            // The roads unlock at levels 1, 2 and 3, checked from the highest.
            Assert.Equal(new[] { "Success 1", "Fail 0", "Success 3", "Success 2" }, results);
        }
    }

    /// <summary>
    /// Compares floats within 1e-5. The constant hash keeps nearly equal values in the same bucket.
    /// </summary>
    class FloatEq : IEqualityComparer<float>
    {
        public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 1e-5f; }
        public int GetHashCode(float f) { return 0; }
    }
}
