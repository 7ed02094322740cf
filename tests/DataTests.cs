/*
 * Tests the save file D_001.dat through full game runs. It is written when the lobby is reached,
 * and its raw bytes must not contain a field name. Values changed and saved in one run are read
 * back by a second GameRun opened on the same folder. A save encrypted under another key is
 * replaced, and the level falls back to 1. The remaining tests read the record panel's counts and
 * compare how many non-score obstacles CreateRoadObstacle places for each difficulty on one
 * stretch.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

public class DataTests
{
    [Fact]
    public void SaveIsEncryptedAndReadBackOnTheNextStart()
    {
        string folder;
        using (GameRun game = new GameRun())
        {
            folder = game.Folder;
            game.ToLobby();
            string save = Path.Combine(folder, "D_001.dat");
            Assert.True(File.Exists(save));
            // The field name must not appear in the raw bytes, so the file on disk is not readable
            // JSON text.
            Assert.DoesNotContain("m_gamePlayData", Encoding.UTF8.GetString(File.ReadAllBytes(save)));

            DataManager.Instance.m_gamePlayData.m_bestScore = 42;
            DataManager.Instance.m_ThemaDataList[2].m_isGetThema = true;
            Assert.True(DataManager.Instance.SaveData());
        }
        // The second run sees only what the first left in the folder, and waiting 12 s lets
        // start-up finish before the screen is read.
        using (GameRun again = new GameRun(folder))
        {
            Assert.Contains("label m_bestScore: 42", again.Run("wait 12", "screen"));
            Assert.True(DataManager.Instance.m_ThemaDataList[2].m_isGetThema);
            // A fresh save owns one road (the record panel shows 1 / 3), and index 2 was set
            // above, so the count is 2.
            Assert.Equal(2, DataManager.Instance.GetActiveThemaCount());
        }
    }

    [Fact]
    public void DamagedOrForeignSaveIsReplacedByAFreshOne()
    {
        RushBike_Library.Crypto.AES256 foreign = new RushBike_Library.Crypto.AES256();
        foreign.key = "ANOTHER_GAME_KEY";
        // The payload has the save's shape but is encrypted under a different key, so the game
        // must not take level 9 from it.
        byte[] bytes = foreign.AESEncrypt(Encoding.UTF8.GetBytes("{\"m_gamePlayData\":{\"m_level\":9}}"));
        string folder = Directory.CreateTempSubdirectory("bike-test").FullName;
        File.WriteAllBytes(Path.Combine(folder, "D_001.dat"), bytes);
        using (GameRun game = new GameRun(folder))
        {
            game.ToLobby();
            Assert.Equal(1, DataManager.Instance.m_gamePlayData.m_level);
            // The rejected file is overwritten with a fresh save, and LoadData then succeeds on
            // it.
            Assert.NotEqual(bytes, File.ReadAllBytes(Path.Combine(folder, "D_001.dat")));
            Assert.True(DataManager.Instance.LoadData());
        }
    }

    [Fact]
    public void TablesLoadAndTheRecordPanelCountsThem()
    {
        using (GameRun game = new GameRun())
        {
            game.ToLobby();
            // One call opens the record panel, captures the screen and then presses both social
            // buttons.
            string output = game.Run("click m_toggleRecord", "wait 0.5", "screen", "click m_btnAchivement", "click m_btnLeaderBoard");
            Assert.Contains("label m_playCount: 0", output);
            Assert.Contains("label m_themaCount: 1 / 3", output);
            Assert.Contains("label m_vehicleCount: 1 / 3", output);
            Assert.Contains("[social] achievements", output);
            Assert.Contains("[social] leaderboard", output);
        }
    }

    [Fact]
    public void HarderSetsPlaceMoreFencesOnTheSameStretch()
    {
        using (GameRun game = new GameRun())
        {
            game.ToLobby();
            List<int> fences = new List<int>();
            foreach (RoadDifficulty difficulty in new[] { RoadDifficulty.Easy, RoadDifficulty.Normal, RoadDifficulty.Hard })
            {
                // The pool is reset before each difficulty so the count covers only this call's
                // obstacles.
                RoadManager.Instance.ResetObstaclePool();
                // The arguments are the same for every difficulty, so the difficulty is the only
                // thing that differs between the counts.
                RoadManager.Instance.CreateRoadObstacle(0f, 0.5f, 20f, difficulty);
                int count = 0;
                // Inactive children are included so that every pooled object is visited; only the
                // active ones that are not score items are counted.
                foreach (Obstacle obstacle in RoadManager.Instance.GetComponentsInChildren<Obstacle>(true))
                {
                    if (obstacle.ActiveSelf && obstacle.m_obstacleType != ObstacleType.Score)
                        count++;
                }
                fences.Add(count);
            }
            // The counts must rise strictly, and the message lists them if they do not.
            Assert.True(fences[0] < fences[1] && fences[1] < fences[2], string.Join(", ", fences));
        }
    }
}
