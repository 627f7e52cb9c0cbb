/*
 * Classic levels: launched as the Play button does, then played with a finger on the screen
 * until the waves are cleared and the Victory page shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    // Opens levels 1 to n on a first run, then Home, Map, level n and Play, as a player does.
    void Launch(int level)
    {
        if (level > 1)
        {
            OpenLevels(level);
        }
        Start();
        OpenMap();
        TapLevel(level);
        Scene.PageOf(Page.SelectShip).GetComponent<SelectShipNew>().BtnPlay.onClick.Invoke();
        Run(1.5f);
    }

    static Touch Finger(TouchPhase phase, float x)
    {
        return new Touch { fingerId = 0, phase = phase, position = new Vector2(x, 288f) };
    }

    // Puts a finger down and sweeps it left and right under the formation until the Victory page
    // shows, then lifts it; every sixth ending an interstitial comes before the figures.
    static bool PlayToVictory(float maxSeconds)
    {
        Input.SetTouches(Finger(TouchPhase.Began, 540f));
        Engine.Frame();
        bool won = Engine.RunUntil(() =>
        {
            Input.SetTouches(Finger(TouchPhase.Moved, 540f + 220f * Mathf.Sin(Time.unscaledTime * 2f)));
            return Scene.Shown() == "PanelVictory";
        }, maxSeconds);
        Input.SetTouches();
        Run(1f);
        return won;
    }

    [Fact]
    public void LevelOnePlayedToVictory()
    {
        Launch(1);

        Assert.True(PlayToVictory(60f));

        GamePlay hud = GamePlay.Instance;
        Assert.True(hud.Coin > 0);
        Assert.Equal(2, PlayerPrefs.GetInt("MaxLV"));
        Assert.True(GameManager.Instance.ListLevelInfos[1].IsOpen);
        Assert.Equal(100 + hud.Coin, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(hud.Score, GameManager.Instance.ListLevelInfos[0].Score);
        Assert.Equal("WAVE 2/2", hud.TextWaveInfo.text);
        Victory victory = Scene.PageOf(Page.Victory).GetComponent<Victory>();
        Assert.Equal(hud.Score.ToString(), victory.TextScore.text);
        Assert.Equal(hud.Coin.ToString(), victory.TextCoin.text);
    }

    [Fact]
    public void VideoDoublesTheRunCoins()
    {
        Launch(1);
        PlayToVictory(60f);
        int run = GamePlay.Instance.Coin;

        Victory victory = Scene.PageOf(Page.Victory).GetComponent<Victory>();
        victory.WachVideo();
        Run(1f);

        Assert.Equal(100 + 2 * run, PlayerPrefs.GetInt("Coin"));
        Assert.Equal((2 * run).ToString(), victory.TextCoin.text);
    }

    [Fact]
    public void RestartPlaysTheLevelAgainAndHomeGoesHome()
    {
        Launch(1);
        PlayToVictory(60f);
        Victory victory = Scene.PageOf(Page.Victory).GetComponent<Victory>();

        victory.Restart();
        Run(1f);
        Assert.Equal("PanelGamePlay", Scene.Shown());
        Assert.Equal("0", GamePlay.Instance.TextScore.text);
        Assert.True(PlayToVictory(60f));
        Assert.Equal(1, GameManager.Instance.LevelCurrent);

        victory.Home();
        Run(1f);
        Assert.Equal("PanelHome", Scene.Shown());
        Assert.False(Scene.Player.activeSelf);
    }

    // Level 3 opens with missiles and a bomb, 4 with gift boxes, 5 with a portal of balloons.
    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void LevelWithTrapGiftOrSpawnWaveReachesVictory(int level)
    {
        Launch(level);

        Assert.True(PlayToVictory(90f));

        Assert.Equal(level + 1, PlayerPrefs.GetInt("MaxLV"));
        Assert.Equal(level == 3 ? 3 : 1, GameData.Instance.ArrayShipState[1]);
    }

    [Fact]
    public void NextStartsLevelTwo()
    {
        Launch(1);
        PlayToVictory(60f);

        Scene.PageOf(Page.Victory).GetComponent<Victory>().NextLevel();
        Run(1.5f);

        Assert.Equal(2, GameManager.Instance.LevelCurrent);
        Assert.True(Scene.PageOf(Page.GamePlay).activeSelf);
        Assert.True(PlayToVictory(60f));
        Assert.Equal(3, PlayerPrefs.GetInt("MaxLV"));
    }

    [Fact]
    public void EndlessAfterAWonLevelStartsAtItsFirstWave()
    {
        Launch(1);
        PlayToVictory(60f);
        Scene.PageOf(Page.Victory).GetComponent<Victory>().Home();
        Run(1f);
        OpenMap();
        Scene.PageOf(Page.Map).GetComponent<ArcadeMapPage>().Endless();
        Run(0.5f);
        Scene.PageOf(Page.SelectShip).GetComponent<SelectShipNew>().BtnPlay.onClick.Invoke();
        Run(1.5f);
        Assert.Empty(Object.FindObjectsOfType<Enemy>());

        Input.SetTouches(Finger(TouchPhase.Began, 540f));
        int most = 0;
        Engine.RunUntil(() => (most = System.Math.Max(most, Object.FindObjectsOfType<Enemy>().Length)) < 0, 3f);

        Assert.Equal(3, most); // the first wave of the first endless config
    }

    // Level 16's E6s dive at a point beside the ship from their first attack on, not onto it: the ship
    // sits at the left edge, out of the formation's fire, until one dives and bursts.
    [Fact]
    public void EnemySixDivesBesideTheShip()
    {
        Launch(16);
        Input.SetTouches(Finger(TouchPhase.Began, 540f));
        Run(0.2f);
        Input.SetTouches(Finger(TouchPhase.Moved, 60f));
        Transform burst = null;
        Assert.True(Engine.RunUntil(() => (burst = Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name.StartsWith("EnemyDie2(Clone)"))) != null, 20f));

        Assert.True(burst.position.y - Scene.Player.transform.position.y >= 1f);
        Assert.True(Scene.Player.GetComponent<HealthController>().CurrentHealth > 0);
    }

    // Level 19 opens with a ShapeMove1 formation that carries the level's only power item: shot down, it drops it.
    [Fact]
    public void ShapeMoveOneFormationDropsItsPowerItem()
    {
        Launch(19);
        Input.SetTouches(Finger(TouchPhase.Began, 540f));
        Engine.Frame();

        Assert.True(Engine.RunUntil(() =>
        {
            Input.SetTouches(Finger(TouchPhase.Moved, 540f + 220f * Mathf.Sin(Time.unscaledTime * 2f)));
            return Object.FindObjectsOfType<ItemConfig>().Any(item => item.typeItem == TypeItem.Power);
        }, 30f));
        Assert.Equal("WAVE 1/2", GamePlay.Instance.TextWaveInfo.text);
    }

    // Drops item k of ItemManager on the ship, as a dying enemy does, and lets it be picked up.
    static void Eat(int k)
    {
        PoolManagerController.Item.Spawn(ItemManager.Instance.arrItem[k], PlayerController.Instance.transform.position, Quaternion.identity);
        Run(0.1f);
    }

    static int ShipBullets()
    {
        return Object.FindObjectsOfType<Bullet1>().Count(b => b.name.StartsWith("Bullet1(Clone)"));
    }

    [Fact]
    public void PickupsAddCoinsGiveFullFireAndRaiseTheBullet()
    {
        Launch(1);
        Input.SetTouches(Finger(TouchPhase.Began, 540f));
        Run(0.5f);

        Eat(0);
        Eat(1);
        Eat(2);
        Assert.Equal(17, GamePlay.Instance.Coin);
        Assert.Equal("17", GamePlay.Instance.TextCoin.text);

        Eat(3);
        Run(0.5f);
        // A volley leaves the screen in about three shots: one bullet each, six under full fire.
        Assert.True(ShipBullets() >= 12);
        Run(3f);
        Assert.InRange(ShipBullets(), 1, 3);

        for (int i = 0; i < 6; i++)
        {
            Eat(4);
        }
        Assert.Equal(5, PlayerController.Instance.levelBullet);
    }

    [Fact]
    public void ShipFollowsTheFingerAndTimeSlowsWhileItIsLifted()
    {
        Launch(1);
        Input.SetTouches(Finger(TouchPhase.Began, 540f));
        Run(0.2f);
        Input.SetTouches(Finger(TouchPhase.Moved, 700f));
        Run(1f);
        Assert.Equal(0.83f, Scene.Player.transform.position.x, 2);
        Assert.Equal(-3.5f, Scene.Player.transform.position.y, 2);

        Input.SetTouches(Finger(TouchPhase.Ended, 700f));
        Run(0.2f);
        Assert.Equal(GameHelper.DelayTimeScale, Time.timeScale);

        Input.SetTouches(Finger(TouchPhase.Began, 700f));
        Run(0.2f);
        Assert.Equal(1f, Time.timeScale);
    }

    // Boss parts taken back to their pools early, as the ship's bullets or a restart do, then reused.
    [Fact]
    public void BossPartsTakenBackEarlyStartAfreshWhenReused()
    {
        Launch(1);
        PlayerController.Instance.healthPlayer.isProtected = true; // the ship's shield holds

        // A mini boss of B4 felled before its 6 s are up, then summoned again: it gets its full time.
        GameObject superMan = Scene.Bosses[4].GetComponent<B4>().SuperMan.gameObject;
        Transform mini = PoolManagerController.Enemy.Spawn(superMan, new Vector3(2f, 0f), Quaternion.identity);
        Run(2f);
        mini.GetComponent<MiniBoss>().TakeDamage(100);
        Run(0.1f);
        Assert.Same(mini, PoolManagerController.Enemy.Spawn(superMan, new Vector3(2f, 0f), Quaternion.identity));
        Run(5.5f);
        Assert.True(PoolManagerController.Enemy.IsSpawned(mini));

        // B1's shield shot on its way back when the player restarts from Pause: it stays in its pool.
        PoolManagerController.Enemy.Spawn(DataManager.Instance.ArrBoss[0], Vector3.up * 8, Quaternion.identity);
        B1_Skill1 shot = null;
        Assert.True(Engine.RunUntil(() => (shot = Object.FindObjectOfType<B1_Skill1>()) != null && shot.NumCollider >= 4, 20f));
        Run(0.1f);
        GamePlay.Instance.BtnPause.onClick.Invoke();
        Run(0.1f);
        Pause pause = Scene.PageOf(Page.Pause).GetComponent<Pause>();
        pause.Restart();
        Run(0.1f);
        pause.PuDefine.BtnYes.onClick.Invoke();
        Run(0.1f);
        Vector3 at = shot.transform.position;
        Run(1f);
        Assert.False(shot.gameObject.activeSelf);
        Assert.Equal(at, shot.transform.position);
        Assert.False(shot.isCom);
    }
}
