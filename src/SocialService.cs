using UnityEngine;

/// <summary>
/// Sign-in, score report and the store's achievement and leaderboard screens through Unity's Social API.
/// </summary>
public class SocialService
{
    const string m_leaderBoardId = "LEADERBOARD_ID_PLACEHOLDER";

    public void SignIn()
    {
        Social.localUser.Authenticate((bool success) => { });
    }

    public void ReportScore(int score)
    {
        Social.ReportScore(score, m_leaderBoardId, (bool success) => { });
    }

    public void ShowAchievementUI()
    {
        Social.ShowAchievementsUI();
    }

    public void ShowLeaderBoardUI()
    {
        Social.ShowLeaderboardUI();
    }
}
