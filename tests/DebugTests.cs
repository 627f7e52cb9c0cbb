/*
 * The gift code (built-in codes and the gift-code stand-in server), the debug page's jobs,
 * the leaderboard and the back key.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class DebugTests : GameTest
{
    /// <summary>
    /// Both properties read Scene.UI again on every access, so after a Start or Restart they point
    /// at the pages of the scene that was built last.
    /// </summary>
    static GiftCodePage Gift => Scene.UI.GiftCodePage;
    static DebugPage Debugs => Scene.UI.DebugPage;

    [Fact]
    public void DebugPageShowsAtStartWhenOverdriveIsSaved()
    {
        // Written before Start and with no code submitted, so the page can only appear because of
        // the saved flag.
        PlayerPrefs.SetString("Overdrive", "true");
        Start();
        Assert.True(Debugs.gameObject.activeSelf);
    }

    [Fact]
    public void DebugCodeOpensTheDebugPage()
    {
        Start();
        Submit("debugcode1");

        Assert.False(Gift.gameObject.activeSelf);
        Assert.True(Debugs.gameObject.activeSelf);
        // The flag is saved as the same string that the first test writes, so a later start would
        // show the page again.
        Assert.Equal("true", PlayerPrefs.GetString("Overdrive"));
    }

    [Fact]
    public void ServerCodeOpensTheDebugPageAndOthersOnlyClose()
    {
        // The list file holds the one code handed to GiftCodeServer.Start; the finally block stops
        // the server and deletes the file even when an assertion fails.
        int port = FreePort();
        string list = Path.GetTempFileName();
        File.WriteAllLines(list, new[] { "tester2026" });
        HttpListener server = GiftCodeServer.Start(port, list);
        try
        {
            Start();
            Gift.ServerAddress = "http://127.0.0.1:" + port;
            // A code missing from the list: the gift page still closes (AskServer checks this),
            // but the debug page stays hidden.
            AskServer("nothing");
            Assert.False(Debugs.gameObject.activeSelf);

            // No server was started on this port, so the request fails and even the listed code
            // opens nothing.
            Gift.ServerAddress = "http://127.0.0.1:" + FreePort();
            AskServer("tester2026");
            Assert.False(Debugs.gameObject.activeSelf);

            Gift.ServerAddress = "http://127.0.0.1:" + port;
            AskServer("tester2026");
            Assert.True(Debugs.gameObject.activeSelf);
            Assert.Equal("true", PlayerPrefs.GetString("Overdrive"));
        }
        finally
        {
            server.Stop();
            File.Delete(list);
        }
    }

    [Fact]
    public void OpenAllLevelsThenLockThem()
    {
        Start();
        Debugs.OpenAllLevel();
        Restart();
        // Checked after Restart, so these values come from the saved data reread by a new run and
        // not from the old run's memory.
        Assert.Equal(50, GameManager.Instance.LevelMaxUnlock);
        Assert.All(GameManager.Instance.ListLevelInfos.Take(50), l => Assert.True(l.IsOpen));

        Debugs.LockAllLevel();
        Restart();
        Assert.Equal(1, GameManager.Instance.LevelMaxUnlock);
        Assert.Equal(1, GameManager.Instance.ListLevelInfos.Take(35).Count(l => l.IsOpen));
        Assert.True(GameManager.Instance.ListLevelInfos[0].IsOpen);
    }

    [Fact]
    public void AddCoinAddsTheTypedNumber()
    {
        Start();
        Debugs.TxtNumCoin.text = "500";
        Debugs.AddCoin();
        // 500 typed plus the 100 coins of a fresh start, which MenuTests checks, gives 600.
        Assert.Equal(600, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void ReportedScoreIsListedByTheLeaderboard()
    {
        Start();
        Sydelio.GooglePlayServicesScript.ReportScore("leaderboard_highscoreclassic", 1234);
        Sydelio.GooglePlayServicesScript.ReportScore("leaderboard_highscoreclassic", 99);

        // Logged captures output only while LeaderBoard runs; the line lists both reported scores
        // after the board id, 1234 then 99.
        Assert.Contains("Leaderboard leaderboard_highscoreclassic: 1234, 99", Logged(() => Home.Instance.LeaderBoard()));
    }

    [Fact]
    public void EscapeEndsTheRun()
    {
        Start();
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Engine.QuitRequested);
    }

    /// <summary>
    /// The page is activated directly before typing, because ButtonDoneClick acts on the open page.
    /// </summary>
    static void Submit(string code)
    {
        Gift.gameObject.SetActive(true);
        Gift.Input.text = code;
        Gift.ButtonDoneClick();
    }

    // WWW runs on real time: frames with short sleeps until the page closes.
    static void AskServer(string code)
    {
        Submit(code);
        // At most 500 frames with 10 ms sleeps, about 5 s of real time. The loop stops as soon as
        // the page closes, and the assert below fails if no answer came in that time.
        for (int i = 0; i < 500 && Gift.gameObject.activeSelf; i++)
        {
            Engine.Frame();
            Thread.Sleep(10);
        }
        Assert.False(Gift.gameObject.activeSelf);
    }

    static int FreePort()
    {
        // Port 0 lets the operating system choose a free loopback port; the probe is stopped at
        // once so the server can bind that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }
}
