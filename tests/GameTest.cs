/*
 * Base of the tests: each test starts from an empty scene, fresh time and its own PlayerPrefs file,
 * and builds the start's scene as the game would run it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs-" + Environment.ProcessId + ".json");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsPath);
        File.Delete(PrefsPath);
        PlayerPrefs.Reload();
        Engine.Reset();
        Debug.logEnabled = false;
        // The store and the ad counter keep its controller in a static, as a real run would; each test is a new run.
        API.CoutGameoverAndVictory = 0;
        typeof(UnityIap).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    // What the game logs while act runs (an exception in a script is logged with its stack).
    protected static string Logged(Action act)
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        Debug.logEnabled = true;
        act();
        Debug.logEnabled = false;
        Console.SetOut(console);
        return log.ToString();
    }

    // Builds the scene and runs the first second: Home is up.
    protected void Start()
    {
        Scene.Build();
        Engine.Run(1f);
    }

    // A new run of the game on the same saved data.
    protected void Restart()
    {
        Engine.Reset();
        PlayerPrefs.Reload();
        Start();
    }

    // Saves levels 1 to n as open, as after playing them.
    protected static void OpenLevels(int n)
    {
        string open = string.Join(",", Enumerable.Range(1, n).Select(i => "{\"Level\":\"" + i + "\",\"IsOpen\":true}"));
        PlayerPrefs.SetInt("MaxLV", n);
        PlayerPrefs.SetString("AllLevel", "{\"Items\":[" + open + "]}");
    }

    // From Home to the map, as the Play button does.
    protected static void OpenMap()
    {
        Scene.PageOf(Page.Home).GetComponent<Home>().Play();
        Run(1f);
    }

    // A tap on a level item: down, up and click, as the event system sends them.
    protected static void TapLevel(int level)
    {
        LevelItemUI item = Scene.PageOf(Page.Map).GetComponent<ArcadeMapPage>().Items[level - 1];
        PointerEventData tap = new PointerEventData(null);
        item.OnPointerDown(tap);
        item.OnPointerUp(tap);
        item.OnPointerClick(tap);
        Run(0.5f);
    }

    // A horizontal swipe over a carousel (negative dx: to the next item).
    protected static void Swipe(ScrollLoop scroll, float dx)
    {
        scroll.OnPointerDown(new PointerEventData(null) { position = new Vector2(540, 500) });
        scroll.OnPointerUp(new PointerEventData(null) { position = new Vector2(540 + dx, 500) });
        Run(0.5f);
    }

    protected static void Run(float seconds)
    {
        Engine.Run(seconds);
    }

    public void Dispose()
    {
        Engine.Reset();
    }
}
