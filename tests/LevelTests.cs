/*
 * Classic levels: launched as the Play button does, then played with a finger on the screen
 * until the waves are cleared and the Victory page shows.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    // Picks the level and presses Play on the ship select page with ship 1 and drone 1.
    static void Launch(int level)
    {
        GameManager.Instance.LevelCurrent = level;
        GameManager.Instance.TypeMode = GameManager.TypeModeGame.Classic;
        SelectShipNew select = Scene.PageOf(Page.SelectShip).GetComponent<SelectShipNew>();
        typeof(SelectShipNew).GetMethod("StartGame", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(select, null);
        Run(1.5f);
    }

    static Touch Finger(TouchPhase phase, float x)
    {
        return new Touch { fingerId = 0, phase = phase, position = new Vector2(x, 288f) };
    }

    // Puts a finger down and sweeps it left and right under the formation until done.
    static bool Fight(System.Func<bool> done, float maxSeconds)
    {
        Input.SetTouches(Finger(TouchPhase.Began, 540f));
        Engine.Frame();
        return Engine.RunUntil(() =>
        {
            Input.SetTouches(Finger(TouchPhase.Moved, 540f + 220f * Mathf.Sin(Time.unscaledTime * 2f)));
            return done();
        }, maxSeconds);
    }

    static bool Won()
    {
        return Scene.PageOf(Page.Victory).activeSelf;
    }

    [Fact]
    public void LevelOnePlayedToVictory()
    {
        Start();
        Launch(1);

        Assert.True(Fight(Won, 60f));

        GamePlay hud = GamePlay.Instance;
        Assert.True(hud.Coin > 0);
        Assert.Equal(2, PlayerPrefs.GetInt("MaxLV"));
        Assert.True(GameManager.Instance.ListLevelInfos[1].IsOpen);
        Assert.Equal(100 + hud.Coin, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(hud.Score, GameManager.Instance.ListLevelInfos[0].Score);
    }
}
