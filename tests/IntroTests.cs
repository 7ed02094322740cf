/*
 * Follows start-up through the host: logo, intro, permission request, sign-in and the lobby, timed
 * by the wait steps. One test denies the permission and counts the repeated requests before
 * granting it. Another serves a fake store page from a local HttpListener, to which the WWW_HOSTS
 * variable routes the store host. A newer version on that page shows the update notice, and once
 * declined the notice is not shown again for that version.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class IntroTests
{
    /// <summary>
    /// The host prints this text each time the game asks for the permission, so counting it counts
    /// the requests.
    /// </summary>
    const string PermissionCall = "AndroidNativeActivity.PermissionCheck(";

    [Fact]
    public void LogoThenIntroLeadToTheLobbyWithTheManagersKept()
    {
        using (GameRun game = new GameRun())
        {
            // The FPS counter must not show in the first half second, and the logo panel is looked
            // for over the whole first second.
            string logo = game.Run("wait 0.5", "screen");
            Assert.DoesNotContain("FPS", logo);
            logo += game.Run("wait 0.5", "screen");
            Assert.Contains("[panel LogoPanel]", logo);
            string intro = game.Run("wait 4", "screen");
            Assert.Contains("[panel IntroPanel]", intro);
            Assert.DoesNotContain("LogoPanel", intro);

            string output = game.Run("wait 7", "screen");
            Assert.Contains(PermissionCall, output);
            // Sign-in must come after the permission request in the output.
            Assert.True(output.IndexOf("[social] signed in") > output.IndexOf(PermissionCall));
            Assert.Contains("[sound] play Main_BGM_3", output);
            Assert.Contains("[panel LobbyBottomPanel]", output);
            Assert.Contains("label m_bestScore: 0", output);
            Assert.Contains("label m_lastDriveTime: 0 sec", output);
            Assert.Contains("[gui] 60 FPS", output);
            // Across logo, intro and lobby, the banner is shown exactly once.
            Assert.Single(Regex.Matches(logo + intro + output, Regex.Escape("[ad] AdMob banner shown")));
            Assert.DoesNotContain("IntroPanel", GameHost.Screen());
            // DataManager is still present once the lobby is up.
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<DataManager>());
        }
    }

    [Fact]
    public void RefusedPermissionIsAskedAgainEveryTwoAndAHalfSecondsUntilGranted()
    {
        using (GameRun game = new GameRun())
        {
            string refused = game.Run("permission deny", "wait 14", "screen");
            // While the permission is denied, the request is made 4 times in 14 s, and neither
            // sign-in nor the lobby is reached.
            Assert.Equal(4, Regex.Matches(refused, Regex.Escape(PermissionCall)).Count);
            Assert.DoesNotContain("[social] signed in", refused);
            Assert.DoesNotContain("LobbyBottomPanel", refused);

            string granted = game.Run("permission grant", "wait 8", "screen");
            // Once granted, exactly one more request is made before sign-in goes ahead.
            Assert.Single(Regex.Matches(granted, Regex.Escape(PermissionCall)));
            Assert.Contains("[social] signed in", granted);
            Assert.Contains("[panel LobbyBottomPanel]", granted);
        }
    }

    [Fact]
    public void NewerStoreVersionShowsTheUpdateNoticeOncePerVersion()
    {
        HttpListener store = new HttpListener();
        int port = 0;
        // Random ports from 20000 to 39999 are tried until one starts. The filter catches only the
        // first 10 failures, so the 11th escapes and fails the test.
        for (int tries = 0; port == 0; tries++)
        {
            int candidate = 20000 + new System.Random().Next(20000);
            try
            {
                store = new HttpListener();
                store.Prefixes.Add("http://127.0.0.1:" + candidate + "/");
                store.Start();
                port = candidate;
            }
            catch (HttpListenerException) when (tries < 10)
            {
            }
        }
        int requests = 0;
        // The fake store returns this page, with the version after the softwareVersion marker and
        // spaces around it.
        string text = "<div itemprop=\"softwareVersion\"> 2.0 </div> and the rest of the page";
        // Answers every request with the current text until Close makes GetContext throw. The
        // catch then ends the thread, and Interlocked is used because the test thread reads the
        // count.
        Thread server = new Thread(() =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = store.GetContext();
                    Interlocked.Increment(ref requests);
                    byte[] page = System.Text.Encoding.UTF8.GetBytes(text);
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        });
        server.IsBackground = true;
        server.Start();
        // Sends requests for the store host to the local listener. The finally block clears the
        // variable so that other tests reach no server.
        Environment.SetEnvironmentVariable("WWW_HOSTS", "play.google.com=127.0.0.1:" + port);
        try
        {
            string folder;
            using (GameRun game = new GameRun())
            {
                folder = game.Folder;
                string notice = game.Run("wait 12", "screen");
                Assert.Contains("label m_labelSubject: Update notice", notice);
                Assert.Contains("button m_btnYes", notice);
                Assert.DoesNotContain("LobbyBottomPanel", notice);

                string cancelled = game.Run("click m_btnNo", "wait 6", "screen");
                Assert.Contains("[panel LobbyBottomPanel]", cancelled);
                Assert.DoesNotContain("Update notice", cancelled);
            }
            // The notice for 2.0 was declined, and a new run on the same folder must not show it
            // again.
            using (GameRun again = new GameRun(folder))
            {
                string output = again.Run("wait 12", "screen");
                Assert.Contains("[panel LobbyBottomPanel]", output);
                Assert.DoesNotContain("Update notice", output);
            }
            // A page that ends within 30 characters of the marker, with no closing tag.
            text = "<div itemprop=\"softwareVersion\"> 3.0";
            // This run uses a fresh folder, so no earlier answer applies. The page is cut short
            // after the version, and the lobby still opens without a notice.
            using (GameRun shortPage = new GameRun())
            {
                Assert.Contains("[panel LobbyBottomPanel]", shortPage.Run("wait 12", "screen"));
            }
            // One page request was made in each of the three runs.
            Assert.Equal(3, requests);
        }
        finally
        {
            Environment.SetEnvironmentVariable("WWW_HOSTS", null);
            // Closing the listener also ends the server thread's loop.
            store.Close();
        }
    }
}
