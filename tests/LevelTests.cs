/*
 * Classic levels: launched as the Play button does, then played with a finger on the screen
 * until the waves are cleared and the Victory page shows.
 */
using System.Linq;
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

    // Level 3 opens with missiles and a bomb, 4 with gift boxes, 5 with a portal of balloons.
    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void LevelWithTrapGiftOrSpawnWaveReachesVictory(int level)
    {
        Start();
        Launch(level);

        Assert.True(Fight(Won, 90f));

        Assert.Equal(level + 1, PlayerPrefs.GetInt("MaxLV"));
    }

    [Fact]
    public void NextStartsLevelTwo()
    {
        Start();
        Launch(1);
        Fight(Won, 60f);
        Input.SetTouches();

        Scene.PageOf(Page.Victory).GetComponent<Victory>().NextLevel();
        Run(1.5f);

        Assert.Equal(2, GameManager.Instance.LevelCurrent);
        Assert.True(Scene.PageOf(Page.GamePlay).activeSelf);
        Assert.True(Fight(Won, 60f));
        Assert.Equal(3, PlayerPrefs.GetInt("MaxLV"));
    }

    // Drops item k of ItemManager on the ship, as a dying enemy does, and lets it be picked up.
    static void Eat(int k)
    {
        PoolManagerController.Item.Spawn(ItemManager.Instance.arrItem[k], PlayerController.Instance.transform.position, Quaternion.identity);
        Run(0.1f);
    }

    static int ShipBullets()
    {
        return Object.FindObjectsOfType<Bullet1>().Count(b => b.name == "Bullet1(Clone)");
    }

    [Fact]
    public void PickupsAddCoinsGiveFullFireAndRaiseTheBullet()
    {
        Start();
        Launch(1);
        Input.SetTouches(Finger(TouchPhase.Began, 540f));
        Run(0.5f);
        int single = ShipBullets();
        Assert.True(single > 0);

        Eat(0);
        Eat(1);
        Eat(2);
        Assert.Equal(17, GamePlay.Instance.Coin);
        Assert.Equal("17", GamePlay.Instance.TextCoin.text);

        Eat(3);
        Run(0.5f);
        Assert.True(ShipBullets() >= 4 * single);
        Run(3f);
        Assert.Equal(single, ShipBullets());

        for (int i = 0; i < 6; i++)
        {
            Eat(4);
        }
        Assert.Equal(5, PlayerController.Instance.levelBullet);
    }
}
