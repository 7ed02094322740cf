/*
 * Drives SwipeManager with host taps and swipes and checks its flags, which clear again within 0.1
 * s. It then starts a race with the tutorial off. A downward swipe slides the rider without
 * changing lane, and a tap moves it from the right lane to the left.
 */
using UnityEngine;
using Xunit;

public class InputTests
{
    [Fact]
    public void TapChangesLaneAndSwipeSlides()
    {
        using (GameRun game = new GameRun())
        {
            game.ToLobby();
            SwipeManager swipe = SwipeManager.Instance;
            game.Run("tap");
            Assert.True(swipe.Tap && !swipe.Swipe);
            game.Run("swipe right");
            Assert.True(swipe.Swipe && swipe.SwipeRight && !swipe.SwipeLeft && !swipe.Tap);
            game.Run("swipe down");
            Assert.True(swipe.Swipe && !swipe.SwipeLeft && !swipe.SwipeRight && !swipe.Tap);
            game.Run("wait 0.1");
            Assert.False(swipe.Swipe || swipe.Tap);

            DataManager.Instance.m_gamePlayData.m_isTutorial = false;
            PlayerObject rider = GameManager.Instance.m_player;
            game.Run("click m_btnStart", "wait 2.7");
            Assert.Equal(E_PlayerPos.Right, rider.m_ePos);
            Assert.Contains("[sound] play sliding", game.Run("swipe down", "wait 0.1"));
            Assert.Equal(E_PlayerPos.Right, rider.m_ePos);
            // For a rotation quaternion, w near 1 means almost no turn, so |w| below 0.98 shows
            // that the rider is tilted into the slide.
            Assert.True(Mathf.Abs(rider.transform.localRotation.w) < 0.98f);

            Assert.Contains("[sound] play biketurn", game.Run("wait 0.5", "tap", "wait 0.3"));
            Assert.Equal(E_PlayerPos.Left, rider.m_ePos);
            Assert.True(rider.transform.localPosition.x < 0f);
        }
    }
}
