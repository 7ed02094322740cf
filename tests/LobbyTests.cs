/*
 * Tests the lobby through host clicks and swipes. Each of the four menu toggles opens its panel
 * and turns the camera to a fixed yaw. The Start button first returns to the main view and on a
 * second press begins a race. The road and bike carousels show level and lock and select only
 * owned entries. The sound options survive a race and a later run on the same folder.
 */
using UnityEngine;
using Xunit;

public class LobbyTests
{
    // The camera turns only about y, so its local rotation is a pure yaw.
    static float Yaw()
    {
        Quaternion q = GameManager.Instance.m_cameraMan.transform.localRotation;
        // With only a y turn, q = (0, sin(θ/2), 0, cos(θ/2)), so θ = 2·atan2(y, w). For example, y
        // = 0.2588 and w = 0.9659 give 30. Rounding to whole degrees allows an exact comparison.
        return (float)System.Math.Round(2.0 * System.Math.Atan2(q.y, q.w) * 180.0 / System.Math.PI);
    }

    [Fact]
    public void MenuSectionsSwitchPanelsAndTurnTheCamera()
    {
        using (GameRun game = new GameRun())
        {
            game.ToLobby();
            // The starting bike is index 0, is active and sits under the m_vehicle node.
            VehicleObject shown = GameManager.Instance.m_player.Vehicle;
            Assert.Equal(0, shown.m_idx);
            Assert.True(shown.gameObject.activeInHierarchy);
            Assert.Equal("m_vehicle", shown.transform.parent.name);

            string[] toggles = { "m_toggleOption", "m_toggleThema", "m_toggleVehicle", "m_toggleRecord" };
            string[] panels = { "OptionPanel", "ThemaPanel", "VehiclePanel", "RecordPanel" };
            // These are the yaws in degrees for each toggle, in the same order as toggles and
            // panels.
            float[] yaws = { 30f, -30f, -15f, 15f };
            for (int i = 0; i < toggles.Length; i++)
            {
                string output = game.Run("click " + toggles[i], "wait 0.5", "screen");
                Assert.Contains("[sound] play nomal_click", output);
                Assert.Contains("[panel " + panels[i] + "]", output);
                Assert.Contains("toggle " + toggles[i] + " = on", output);
                Assert.DoesNotContain("LobbyRPanel", output);
                Assert.Equal(yaws[i], Yaw());
            }

            // Start from a section goes back to the main view at yaw 0 and stays in the Lobby
            // state.
            string back = game.Run("click m_btnStart", "wait 0.5", "screen");
            Assert.Contains("[panel LobbyRPanel]", back);
            Assert.DoesNotContain("RecordPanel", back);
            Assert.Equal(0f, Yaw());
            Assert.Equal(GameState.Lobby, GameManager.Instance.m_gameState);
            // This button is seen only as an [open url] line from the host.
            Assert.Contains("[open url] market://details?id=com.zenderex.realmonsterfishing2018", game.Run("click m_btnMFSequnce"));

            // The Start button is the start toggle: the section left through it opens again.
            Assert.Contains("toggle m_btnStart = on", back);
            // Reopening a section and pressing Start twice returns to the main view first and then
            // enters GamePlay.
            Assert.Contains("[panel RecordPanel]", game.Run("click m_toggleRecord", "wait 0.5", "screen"));
            game.Run("click m_btnStart", "wait 0.5", "click m_btnStart");
            Assert.Equal(GameState.GamePlay, GameManager.Instance.m_gameState);
        }
    }

    [Fact]
    public void RoadCarouselShowsLevelAndLockAndSelectsOnlyOwnedRoads()
    {
        using (GameRun game = new GameRun())
        {
            game.ToLobby();
            // Road 2 is owned and road 1 is not, so the carousel shows both states.
            DataManager.Instance.m_ThemaDataList[2].m_isGetThema = true;
            Assert.Contains("label m_level: 1", game.Run("click m_toggleThema", "wait 0.5", "screen"));

            string second = game.Run("swipe left", "wait 0.5", "screen");
            Assert.Contains("[sound] play scroll_click", second);
            Assert.Contains("label m_level: 2", second);
            Assert.Contains("sprite m_lock", second);
            // Showing a locked road leaves the selection at 0.
            Assert.Equal(0, DataManager.Instance.m_gamePlayData.m_curThemaIDX);

            string third = game.Run("swipe left", "wait 0.5", "screen");
            Assert.Contains("label m_level: 3", third);
            Assert.DoesNotContain("m_lock", third);
            // An owned road becomes the selection as soon as it is shown.
            Assert.Equal(2, DataManager.Instance.m_gamePlayData.m_curThemaIDX);

            // The carousel stops at its end: another swipe left stays on level 3, and a swipe
            // right steps back to 2.
            Assert.Contains("label m_level: 3", game.Run("swipe left", "wait 0.5", "screen"));
            Assert.Contains("label m_level: 2", game.Run("swipe right", "wait 0.5", "screen"));

            // The selection stays on road 2 even though the locked road 1 is shown last, so road
            // 2's texture is put on the road material.
            game.Run("click m_btnStart", "wait 0.5");
            Texture shown = RoadManager.Instance.MainRoadMat.GetTexture(Shader.PropertyToID("_MainTex"));
            Assert.Equal(GameManager.Instance.m_themaPool[2].Tex, shown);
            Assert.Equal("Thema_2", shown.name);
        }
    }

    [Fact]
    public void BikeCarouselShowsLevelAndLockAndSelectsOnlyOwnedBikes()
    {
        using (GameRun game = new GameRun())
        {
            game.ToLobby();
            // The second bike is owned and the third is locked, the reverse of the road test.
            DataManager.Instance.m_VehicleDataList[1].m_isGetVehicle = true;
            game.Run("click m_toggleVehicle", "wait 0.5");

            string second = game.Run("swipe left", "wait 0.5", "screen");
            Assert.Contains("label m_level: 2", second);
            Assert.DoesNotContain("m_lock", second);
            Assert.Equal(1, DataManager.Instance.m_gamePlayData.m_curVehicleIDX);

            string third = game.Run("swipe left", "wait 0.5", "screen");
            Assert.Contains("label m_level: 3", third);
            Assert.Contains("sprite m_lock", third);
            Assert.Equal(1, DataManager.Instance.m_gamePlayData.m_curVehicleIDX);

            game.Run("click m_btnStart", "wait 0.5");
            // Leaving the panel puts the selected bike on the player.
            Assert.Equal(1, GameManager.Instance.m_player.Vehicle.m_idx);
        }
    }

    [Fact]
    public void OptionsSwitchSoundAndKeepTheMusicOffAfterARaceAndARestart()
    {
        string folder;
        using (GameRun game = new GameRun())
        {
            folder = game.Folder;
            game.ToLobby();
            game.Run("click m_toggleOption", "wait 0.5");
            // Turning music off stops the lobby track and swaps the button to its off form.
            Assert.Contains("[sound] stop Main_BGM_3", game.Run("click m_btnBgmOn"));
            Assert.Contains("button m_btnBgmOff", GameHost.Screen());

            game.Run("click m_btnSoundOn");
            // With effects off, the link buttons open their urls and no sound line appears.
            string effectsOff = game.Run("click m_btnMoreGame", "click m_btnFaceBook");
            Assert.DoesNotContain("[sound]", effectsOff);
            Assert.Contains("[open url] https://www.facebook.com/zenderexFreeGames/", effectsOff);
            Assert.Contains("[open url] http://play.google.com/store/apps/dev?id=", effectsOff);
            Assert.Contains("[sound] play nomal_click", game.Run("click m_btnSoundOff"));

            // A race is started, left to crash and ended by going home, so the options are saved
            // again after a race.
            game.Run("click m_btnStart", "wait 0.5", "click m_btnStart", "wait 20", "click m_btnHome", "wait 2");
            Assert.Equal(1, DataManager.Instance.m_gamePlayData.m_gamePlayCount);
        }
        using (GameRun again = new GameRun(folder))
        {
            // The music setting is read from the save: the lobby track is not played in the new
            // run until music is turned back on.
            string output = again.Run("wait 12", "click m_toggleOption", "wait 0.5", "screen");
            Assert.DoesNotContain("Main_BGM_3", output);
            Assert.Contains("button m_btnBgmOff", output);
            Assert.Contains("[sound] play Main_BGM_3", again.Run("click m_btnBgmOff"));
        }
    }
}
