/*
 * Each test starts a GameRun, reaches the lobby and scripts a race as host commands whose waits
 * are timed against the race. It then reads state through GameManager and DataManager and reads
 * screen text through Label. NoInputRace ends in the Result state, which the retry, revive, bonus
 * and level tests start from. Saves are checked on disk through game.Folder, and two tests reopen
 * that folder in a second run.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The race, its HUD, tutorial, pause, result, end of race and the lobby's back key, through the host.
/// </summary>
public class RaceTests
{
    // A no-input first race crashes 3 s in; the result panel has its values 3 s after the crash.
    static readonly string[] NoInputRace = { "click m_btnStart", "wait 12" };

    /// <summary>
    /// These read Instance on every call rather than keeping it, so they also follow the instances
    /// of a second run on the same folder.
    /// </summary>
    static GameManager GM { get { return GameManager.Instance; } }
    static GamePlayData Data { get { return DataManager.Instance.m_gamePlayData; } }

    static Color RoadTint()
    {
        // This reads the road material's tint, which shows whether pausing recoloured the road.
        return RoadManager.Instance.MainRoadMat.GetColor(Shader.PropertyToID("_TintColor"));
    }

    static string Label(string screen, string name)
    {
        // Takes the rest of the line after "label name: " ('.' stops at the line end), so "label
        // m_level: 2" gives "2". It returns null when the label is not on screen.
        Match m = Regex.Match(screen, "label " + name + ": (.*)");
        return m.Success ? m.Groups[1].Value : null;
    }

    [Fact]
    public void NoInputRaceCrashesAndIsRecorded()
    {
        using (var game = new GameRun())
        {
            game.ToLobby();
            game.Run(NoInputRace);
            string result = GameHost.Screen();
            int score = GM.m_IngameScore;
            // The whole seconds are truncated, the way result and lobby print them: 4.7 becomes "4
            // sec".
            string seconds = (int)GM.m_timeRecord + " sec";
            Assert.Equal(GameState.Result, GM.m_gameState);
            Assert.InRange(GM.m_timeRecord, 1f, 10f);
            Assert.InRange(GM.m_playerGuide.ContinuePoint, 0.01f, 0.99f);
            Assert.Equal(score.ToString(), Label(result, "m_labelLastScore"));
            Assert.Equal(seconds, Label(result, "m_labelLastTime"));

            // Going home reports the score, and the trailing space stops 12 from matching 120.
            Assert.Contains("[social] report score " + score + " ", game.Run("click m_btnHome", "wait 2"));
            string lobby = GameHost.Screen();
            Assert.Contains("[panel LobbyBottomPanel]", lobby);
            Assert.DoesNotContain("ResultPanel", lobby);
            // On a fresh save this first race sets both the last and the best values.
            Assert.Equal(score.ToString(), Label(lobby, "m_lastScore"));
            Assert.Equal(score.ToString(), Label(lobby, "m_bestScore"));
            Assert.Equal(seconds, Label(lobby, "m_lastDriveTime"));
            Assert.Equal(seconds, Label(lobby, "m_bestDriveTime"));

            game.Run("click m_toggleRecord", "wait 1");
            Assert.Equal("1", Label(GameHost.Screen(), "m_playCount"));
        }
    }

    [Fact]
    public void DodgingRaceScoresShowsBannerAndLastsLonger()
    {
        using (var game = new GameRun())
        {
            game.ToLobby();
            // The timings are fitted to this race's layout, so the script relies on meeting the
            // same obstacles at the same moments.
            string hud = game.Run("click m_btnStart", "wait 7.117", "swipe down", "wait 3.867", "swipe down",
                "wait 7.417", "tap", "wait 2.6", "swipe down", "wait 1.133", "tap", "wait 4.033", "tap", "wait 2.5", "screen");
            // The banner must be on screen 2.5 s after the last tap.
            Assert.Contains("label m_labelOver: Over 30 Scores !", hud);
            game.Run("wait 5");
            Assert.Equal(GameState.Result, GM.m_gameState);
            Assert.True(GM.m_IngameScore >= 30, "score " + GM.m_IngameScore);
            Assert.True(GM.m_timeRecord > 15f, "time " + GM.m_timeRecord);
            Assert.Equal(GM.m_IngameScore.ToString(), Label(GameHost.Screen(), "m_labelLastScore"));
        }
    }

    [Fact]
    public void FirstRaceShowsTwoTutorialStepsWithTimeStopped()
    {
        using (var game = new GameRun())
        {
            game.ToLobby();
            game.Run("click m_btnStart", "wait 2.5");
            Assert.Contains("sprite m_tuto1", GameHost.Screen());
            // While a tutorial step is up, timeScale is 0, so the race does not advance.
            Assert.Equal(0f, Time.timeScale);
            game.Run("wait 2");
            Assert.Contains("sprite m_tuto2", GameHost.Screen());
            Assert.Equal(0f, Time.timeScale);
            game.Run("wait 2");
            Assert.DoesNotContain("TutorialPanel", GameHost.Screen());
            Assert.Equal(1f, Time.timeScale);
            // The tutorial flag clears after both steps, and the rider is still alive.
            Assert.False(Data.m_isTutorial);
            Assert.Equal(E_PlayerState.Alive, GM.m_player.State);
        }
    }

    [Fact]
    public void PauseResumesOrEndsTheRace()
    {
        using (var game = new GameRun())
        {
            game.ToLobby();
            game.Run("click m_btnStart", "wait 6.983", "swipe down", "wait 1", "click m_btnPause", "wait 1");
            // The timer is read here and again 0.5 s later in the pause, so it must not move while
            // paused.
            float paused = GM.Timer.ElapsedTime;
            Color tint = RoadTint();
            // While paused, the road is tinted away from its race colour (0, 202/255, 1), and the
            // tint holds still.
            Assert.NotEqual(new Color(0, 202f / 255f, 1f), tint);
            game.Run("wait 0.5");
            Assert.Equal(tint, RoadTint());
            Assert.Equal(GameState.Pause, GM.m_gameState);
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("[panel PausePopUpPanel]", GameHost.Screen());

            game.Run("click m_btnResume");
            Assert.Equal(GameState.GamePlay, GM.m_gameState);
            Assert.Equal(1f, Time.timeScale);
            // Resume does not add the paused time to the timer, and after 0.5 s of play the timer
            // advances by about 0.5.
            Assert.Equal(paused, GM.Timer.ElapsedTime);
            game.Run("wait 0.5");
            Assert.InRange(GM.Timer.ElapsedTime - paused, 0.45f, 0.55f);
            Assert.DoesNotContain("PausePopUpPanel", GameHost.Screen());

            game.Run("click m_btnPause", "click m_btnHome", "wait 1");
            string lobby = GameHost.Screen();
            Assert.Equal(GameState.Lobby, GM.m_gameState);
            Assert.Equal(1f, Time.timeScale);
            // Going home from pause restores timeScale and the road's race colour.
            Assert.Equal(new Color(0, 202f / 255f, 1f), RoadTint());
            Assert.Contains("[panel LobbyBottomPanel]", lobby);
            Assert.DoesNotContain("InGamePanel", lobby);
            Assert.DoesNotContain("PausePopUpPanel", lobby);
        }
    }

    [Fact]
    public void RewardAdsRotateAndOnlyAWatchedOneRevivesAtTheCrashPoint()
    {
        using (var game = new GameRun())
        {
            game.ToLobby();
            game.Run(NoInputRace);
            float crashTime = GM.m_timeRecord;
            float crashPoint = GM.m_playerGuide.ContinuePoint;

            // A skipped reward ad leaves the game in Result with the result panel still up.
            string skipped = game.Run("ads skip", "click m_btnRevive", "wait 3");
            Assert.Contains("[ad] AdMob reward shown", skipped);
            Assert.Equal(GameState.Result, GM.m_gameState);
            Assert.Contains("[panel ResultPanel]", GameHost.Screen());

            // The next revive shows the other provider's reward video, which is watched, and the
            // race resumes.
            string watched = game.Run("click m_btnRevive", "wait 2.5");
            Assert.DoesNotContain("click blocked", watched);
            Assert.Contains("[ad] UnityAds rewardedVideo shown", watched);
            Assert.Equal(GameState.GamePlay, GM.m_gameState);
            Assert.DoesNotContain("ResultPanel", GameHost.Screen());
            // The guide restarts exactly at the crash point.
            Assert.Equal(crashPoint, GM.m_playerGuide.MovePoint);
            Assert.Equal(0, GM.m_continueCount);

            game.Run("wait 3.2");
            Assert.Equal(E_PlayerState.Alive, GM.m_player.State);
            Assert.True(GM.m_playerGuide.MovePoint > crashPoint);
            // After 3.2 s the rider is alive and moving on, while the race clock is within 1 s of
            // the crash time.
            Assert.InRange(GM.Timer.ElapsedTime, crashTime, crashTime + 1f);
        }
    }

    [Fact]
    public void ResultShareRetryThirdRaceVideoAdAndBonusExperience()
    {
        using (var game = new GameRun())
        {
            game.ToLobby();
            // The first race shows no ad.
            Assert.DoesNotContain("[ad]", game.Run(NoInputRace));
            string share = game.Run("click m_btnShare", "wait 0.5");
            Assert.EndsWith("[android] currentActivity.startActivity(createChooser)", share.Trim());
            byte[] png = File.ReadAllBytes(Path.Combine(game.Folder, "game_play.png"));
            // Sharing writes a screenshot whose first four bytes are the PNG signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);

            // On the third race a click while the video ad covers the screen is blocked; the skip waits for the next ad.
            string[] coveredClick = { "wait 7.6", "ads skip", "click m_btnExp", "wait 4.4" };
            string output = null;
            for (int race = 2; race <= 3; race++)
            {
                // Retry adds the last race's score to the total and writes the save before the
                // next race starts.
                int total = Data.m_totalScore + GM.m_IngameScore;
                byte[] save = File.ReadAllBytes(Path.Combine(game.Folder, "D_001.dat"));
                game.Run("click m_btnRetry");
                Assert.Equal(total, Data.m_totalScore);
                Assert.NotEqual(save, File.ReadAllBytes(Path.Combine(game.Folder, "D_001.dat")));
                Assert.Equal(GameState.GamePlay, GM.m_gameState);
                Assert.Equal(0, GM.m_IngameScore);
                Assert.DoesNotContain("ResultPanel", GameHost.Screen());
                Assert.Equal(race, Data.m_gamePlayCount);
                // Only the third race shows a video ad, so only that race uses the covered-click
                // script.
                output = game.Run(race == 3 ? coveredClick : NoInputRace);
                Assert.Equal(race == 3, output.Contains("[ad] AdMob video shown"));
            }
            Assert.Contains("[host] click blocked", output);
            Assert.Equal(GameState.Result, GM.m_gameState);

            int exp = Data.m_curExp;
            // With the ad watched, the bonus sends the game to the lobby and gives twice the race
            // score as experience, all added to m_curExp.
            string bonus = game.Run("ads watch", "click m_btnExp", "wait 2.5");
            Assert.Contains("[ad] AdMob reward shown", bonus);
            Assert.Equal(GameState.Lobby, GM.m_gameState);
            Assert.True(GM.m_IngameScore > 0);
            Assert.Equal(2 * GM.m_IngameScore, GM.m_getExp);
            Assert.Equal(exp + GM.m_getExp, Data.m_curExp);
        }
    }

    [Fact]
    public void NewLevelShowsEachUnlockInTurnAndSaves()
    {
        string folder;
        using (var game = new GameRun())
        {
            folder = game.Folder;
            game.ToLobby();
            // The player is one point short of the next level, so any score levels up.
            Data.m_curExp = Data.m_levelExp - 1;
            game.Run(NoInputRace);
            game.Run("click m_btnHome", "wait 0.5");
            string first = GameHost.Screen();
            game.Run("wait 3.5");
            string second = GameHost.Screen();
            game.Run("wait 3.5");
            string after = GameHost.Screen();

            Assert.Equal(2, Data.m_level);
            Assert.Contains("[panel ItemMessagePanel]", first);
            Assert.Contains("[panel ItemMessagePanel]", second);
            // The two screens show different unlocks, one road and one bike.
            Assert.NotEqual(first.Contains("new Road"), first.Contains("new motobike"));
            Assert.NotEqual(first.Contains("new Road"), second.Contains("new Road"));
            Assert.NotEqual(first.Contains("new motobike"), second.Contains("new motobike"));
            // The first message shows the unlocked item's texture.
            Assert.Contains(first.Contains("new Road") ? "texture m_tex: Thema_1" : "texture m_tex: Vehicle_1", first);
            Assert.DoesNotContain("ItemMessagePanel", after);
            Assert.DoesNotContain("ReviewConfirmPanel", first + second);
            // No review request appears at level 2, and m_isReview is true here, whereas the level
            // 3 test below expects the request and false.
            Assert.True(Data.m_isReview);
        }
        using (var again = new GameRun(folder))
        {
            again.Run("wait 1");
            Assert.Equal(2, Data.m_level);
            // The unlocks were saved, since a fresh run on the folder sees them.
            Assert.True(DataManager.Instance.m_VehicleDataList[1].m_isGetVehicle);
            Assert.True(DataManager.Instance.m_ThemaDataList[1].m_isGetThema);
        }
    }

    [Fact]
    public void ReachingLevelThreeAsksForAReviewOnce()
    {
        using (var game = new GameRun())
        {
            game.ToLobby();
            Data.m_level = 2;
            // LvToExp(2) is 86 in the rules tests, so m_curExp starts at 85.
            Data.m_levelExp = GameFormula.LvToExp(2);
            Data.m_curExp = Data.m_levelExp - 1;
            game.Run(NoInputRace);
            game.Run("click m_btnHome", "wait 2");
            string screen = GameHost.Screen();
            Assert.Equal(3, Data.m_level);
            Assert.Contains("[panel ReviewConfirmPanel]", screen);
            Assert.False(Data.m_isReview);
            string yes = game.Run("click m_btnYes", "wait 0.5");
            // Yes opens the store url through the host and closes the panel.
            Assert.Contains("[open url] market://details?id=com.example.game", yes);
            Assert.DoesNotContain("ReviewConfirmPanel", GameHost.Screen());
        }
    }

    [Fact]
    public void BackTwiceInTheLobbyQuitsAfterAnAd()
    {
        using (var game = new GameRun())
        {
            game.ToLobby();
            string once = game.Run("back", "wait 0.5");
            // The first back only shows the exit hint and does not quit.
            Assert.Equal("Press back again to exit", Label(GameHost.Screen(), "m_subject"));
            Assert.DoesNotContain("[quit]", once);
            string twice = game.Run("back", "wait 3");
            int ad = twice.IndexOf("[ad] ");
            Assert.True(ad >= 0, twice);
            // The quit line must come after an ad line.
            Assert.True(twice.IndexOf("[quit]") > ad, twice);
        }
    }
}
