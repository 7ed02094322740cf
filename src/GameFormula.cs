/*
 * Computes experience needed per level and applies gained experience. Level 1 needs 80. Each later
 * level multiplies by 1 plus a rate that starts at 0.08 and rises 0.03 at levels 11 and 21. Levels
 * are capped at 30.
 */
using UnityEngine;

public class GameFormula
{
    public GameFormula()
    {

    }

    /// <summary>
    /// Compounds the requirement level by level, truncating each step to an int. Level 2 gives 80 +
    /// 6.4 = 86, and level 3 gives 86 + 6.88 = 92.
    /// </summary>
    public static int LvToExp(int lv)
    {
        int curLevel = lv;

        // 현재 레벨이 1보다 작으면 뿌리친다.
        if (curLevel < 1) return 0;

        // 최고레벨보다 레벨이 크면 강제로 최고레벨로 바꿔버린다.
        if (curLevel >= 30)
            curLevel = 30;

        int curExp = 80;
        // reivseCurLv를 해주는 이유는 for문 Level변수는 2 부터 시작하기 때문.
        int reviseCurLv = curLevel;

        //계산식..
        float expRate = 0.08f;

        if (reviseCurLv == 1) return curExp;

        for (int level = 2; level < reviseCurLv + 1; ++level)
        {
            // Within 2..30 this matches only 11 and 21, giving rate 0.11 from level 11 and 0.14
            // from level 21.
            if (level % 10 == 1)
                expRate += 0.03f;


            curExp = (int)(curExp + curExp * expRate);

        }
        return curExp;
    }

    /// <summary>
    /// Returns the rate only, e.g. level 1 gives 0.08 and level 15 gives 0.11. Inputs below 1 give
    /// 0.
    /// </summary>
    public static float LvToExpRate(int lv)
    {
        int curLevel = lv;

        // 현재 레벨이 1보다 작으면 뿌리친다.
        if (curLevel < 1) return 0.0f;

        // 최고레벨보다 레벨이 크면 강제로 최고레벨로 바꿔버린다.
        if (curLevel >= 30)
            curLevel = 30;


        // reivseCurLv를 해주는 이유는 for문 Level변수는 2 부터 시작하기 때문.
        int reviseCurLv = curLevel;

        //계산식..
        float expRate = 0.08f;


        for (int level = 2; level < reviseCurLv + 1; ++level)
        {
            if (level % 10 == 1)
                expRate += 0.03f;

        }
        return expRate;
    }

    /// <summary>
    /// Leftover experience carries over by recursing with zero gain, allowing several level-ups at
    /// once. For example, level 1 with 70 exp gaining 100 goes to level 2 with 90, then level 3
    /// with 4, whose requirement becomes 92.
    /// </summary>
    public static void CalcLevel(ref int curLv, ref int curExp, ref int levelExp, int getExp)
    {
        // At the cap, experience is reset to 0 instead of accumulating.
        if (curLv >= 30)
        {
            curLv = 30;
            curExp = 0;
            levelExp = LvToExp(curLv);
            return;
        }

        levelExp = LvToExp(curLv);

        // These use UnityEngine.Debug directly, so they print on every recursion step regardless
        // of USE_DEBUG.
        Debug.Log("level : " + curLv);
        Debug.Log("level exp : " + levelExp);

        if (levelExp <= curExp + getExp)
        {
            ++curLv;
            curExp = (curExp + getExp) - levelExp;
            CalcLevel(ref curLv, ref curExp, ref levelExp, 0);
        }
        else
        {
            curExp = curExp + getExp;
        }
    }

    /// <summary>
    /// Returns only the resulting level. The updated experience values stay local and are
    /// discarded.
    /// </summary>
    public static int CalcLevel(int curLv, int curExp, int levelExp, int getExp)
    {
        if (curLv >= 30)
        {
            curLv = 30;
            curExp = 0;
            levelExp = LvToExp(curLv);
            return curLv;
        }

        levelExp = LvToExp(curLv);

        Debug.Log("level : " + curLv);
        Debug.Log("level exp : " + levelExp);

        if (levelExp <= curExp + getExp)
        {
            ++curLv;
            curExp = (curExp + getExp) - levelExp;
            CalcLevel(ref curLv, ref curExp, ref levelExp, 0);

        }
        else
        {
            curExp = curExp + getExp;
        }

        return curLv;
    }

    /// <summary>
    /// Score converts to experience one to one.
    /// </summary>
    public static int ScoreToExp(int score)
    {
        return score;
    }
}
