/*
 * The play states: pause, death and revive, game over, and endless mode.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayStateTests : GameTest
{
    static GameObject Hud => Scene.PageOf(Page.GamePlay);
    static GameObject PausePage => Scene.PageOf(Page.Pause);
    static GameObject RevivePage => Scene.PageOf(Page.Revive);
    static GameObject GameOverPage => Scene.PageOf(Page.GameOver);
    static Pause PauseScript => PausePage.GetComponent<Pause>();
    static Revive ReviveScript => RevivePage.GetComponent<Revive>();
    static PlayerController Ship => PlayerController.Instance;

    // Home → map → level 1 (or Endless) → ship select → Play; a finger held on the screen starts the waves.
    void Launch(bool endless = false)
    {
        API.CoutGameoverAndVictory = 0; // a new run of the game counts game ends from 0
        Start();
        OpenMap();
        if (endless)
        {
            Scene.PageOf(Page.Map).GetComponent<ArcadeMapPage>().Endless();
            Run(0.5f);
        }
        else
        {
            TapLevel(1);
        }
        Scene.PageOf(Page.SelectShip).GetComponent<SelectShipNew>().BtnPlay.onClick.Invoke();
        Run(1.5f);
        Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(540, 400), phase = TouchPhase.Began });
        Run(2.5f); // past the start's two seconds of protection
    }

    // A hit as an enemy bullet gives it; the explosion reaches the pages 0.65 s later.
    static void Die()
    {
        ((IHealth)Ship).TakeDamage(10);
        Run(1f);
    }

    // A five-coin piece (10 coins) dropped onto the ship, as a dying enemy drops it.
    static void DropCoin()
    {
        PoolManagerController.Item.Spawn(ItemManager.Instance.arrItem[2], Ship.transform.position, Quaternion.identity);
        Run(0.1f);
    }

    // Every enemy on screen takes a deadly hit, as the debug page's Kill does.
    static void KillEnemies()
    {
        UIManager.Instance.DebugPage.KillEnemy();
        Run(0.1f);
    }

    [Fact]
    public void PauseStopsTimeAndContinueResumes()
    {
        Launch();
        Assert.True(GamePlay.Instance.BtnPause.interactable);

        GamePlay.Instance.BtnPause.onClick.Invoke();
        Run(0.5f);
        Assert.True(PausePage.activeSelf);
        Assert.False(Hud.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameState.Pause, GameManager.Instance.GameStates);

        PauseScript.Continue();
        Run(0.1f);
        Assert.False(PausePage.activeSelf);
        Assert.True(Hud.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameState.Playing, GameManager.Instance.GameStates);
    }

    [Fact]
    public void RestartFromPauseAsksThenResetsTheRun()
    {
        Launch();
        Run(4f);
        KillEnemies();
        DropCoin();
        Assert.True(GamePlay.Instance.Score > 0);
        Assert.Equal(10, GamePlay.Instance.Coin);
        GamePlay.Instance.BtnPause.onClick.Invoke();
        Run(0.1f);
        PopupDefinePause popup = PauseScript.PuDefine;

        PauseScript.Restart();
        Run(0.1f);
        Assert.True(popup.gameObject.activeSelf);
        popup.BtnNo.onClick.Invoke();
        Assert.False(popup.gameObject.activeSelf);
        Assert.True(PausePage.activeSelf);

        PauseScript.Restart();
        Run(0.1f);
        popup.BtnYes.onClick.Invoke();
        Assert.False(PausePage.activeSelf);
        Assert.True(Hud.activeSelf);
        Assert.Equal(0, GamePlay.Instance.Score);
        Assert.Equal(0, GamePlay.Instance.Coin);
        Assert.Equal(-8f, Ship.transform.position.y, 2);
        Assert.Empty(Object.FindObjectsOfType<Enemy>());
        Run(1f);
        Assert.Equal(-3.5f, Ship.transform.position.y, 2);
    }

    [Fact]
    public void MapFromPauseQuitsTheLevel()
    {
        Launch();
        GamePlay.Instance.BtnPause.onClick.Invoke();
        Run(0.1f);
        PauseScript.Map();
        Run(0.1f);
        PauseScript.PuDefine.BtnYes.onClick.Invoke();
        Run(0.5f);
        Assert.Equal("PanelMap", Scene.Shown());
        Assert.False(Hud.activeSelf);
        Assert.False(Scene.Player.activeSelf);
        Assert.Empty(Object.FindObjectsOfType<Enemy>());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void DeathOpensReviveAndVideoBringsTheShipBack()
    {
        Launch();
        Die();
        Assert.True(RevivePage.activeSelf);
        Assert.False(GamePlay.Instance.BtnPause.interactable);

        ReviveScript.BtnWatchVideo.onClick.Invoke();
        Run(0.2f);
        Assert.False(RevivePage.activeSelf);
        Assert.Equal(Ship.healthPlayer.MaxHealth, Ship.healthPlayer.CurrentHealth);
        Assert.True(Ship.healthPlayer.isProtected);
        Run(2f);
        Assert.False(Ship.healthPlayer.isProtected);
    }

    [Fact]
    public void ReviveWithCoinsTakesThousandAndIsRefusedBelowIt()
    {
        PlayerPrefs.SetInt("Coin", 1500);
        Launch();
        Die();
        ReviveScript.BtnCoinRevive.onClick.Invoke();
        Run(0.2f);
        Assert.False(RevivePage.activeSelf);
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(Ship.healthPlayer.MaxHealth, Ship.healthPlayer.CurrentHealth);

        PlayerPrefs.SetInt("Coin", 999);
        Run(2f);
        Die();
        ReviveScript.BtnCoinRevive.onClick.Invoke();
        Run(0.2f);
        Assert.True(RevivePage.activeSelf);
        Assert.Equal(999, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(0f, Ship.healthPlayer.CurrentHealth);
    }

    [Fact]
    public void ThirdDeathEndsTheRunAtOnce()
    {
        Launch();
        for (int i = 0; i < 2; i++)
        {
            Die();
            ReviveScript.BtnWatchVideo.onClick.Invoke();
            Run(2.2f);
        }
        Die();
        Run(1f);
        Assert.False(RevivePage.activeSelf);
        Assert.True(GameOverPage.activeSelf);

        GameOverPage.GetComponent<GameOver>().Restart();
        Run(1f);
        Assert.False(GameOverPage.activeSelf);
        Assert.True(Hud.activeSelf);
        Assert.Equal(Ship.healthPlayer.MaxHealth, Ship.healthPlayer.CurrentHealth);
    }

    [Fact]
    public void CountdownEndShowsGameOverWithTheCoinsCredited()
    {
        Launch();
        DropCoin();
        Die();
        Run(5.5f);
        Assert.True(RevivePage.activeSelf);

        Run(1f);
        Assert.False(RevivePage.activeSelf);
        Assert.True(GameOverPage.activeSelf);
        Assert.False(Hud.activeSelf);
        Assert.Equal(110, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("10", GameOverPage.GetComponent<GameOver>().TxtCoin.text);
        Assert.Equal(1, GameData.DataAchievements.ArrayAchievements[13]);
    }

    [Fact]
    public void EndlessRunPassesToTheNextConfigAndSavesItsHighScore()
    {
        Launch(endless: true);
        Assert.False(GamePlay.Instance.TextLevel.gameObject.activeSelf);
        FieldInfo config = typeof(LevelManager).GetField("levelEndless", BindingFlags.Instance | BindingFlags.NonPublic);
        LevelManager levels = Object.FindObjectOfType<LevelManager>();
        FieldInfo configs = typeof(LevelManager).GetField("WaveCFs", BindingFlags.Instance | BindingFlags.NonPublic);
        configs.SetValue(levels, ((WayConfigData[])configs.GetValue(levels))[..2]); // the next config is the last
        for (int i = 0; i < 60 && (int)config.GetValue(levels) == 0; i++)
        {
            Run(1f);
            KillEnemies();
        }
        Assert.Equal(1, (int)config.GetValue(levels));
        int score = GamePlay.Instance.Score;
        Assert.True(score > 0);

        Die();
        ReviveScript.BtnClose.onClick.Invoke();
        Run(0.5f);
        Assert.True(GameOverPage.activeSelf);
        Assert.Equal(score, PlayerPrefs.GetInt("HightScoreEL"));

        // Restart: the new run starts at the first config again.
        GameOverPage.GetComponent<GameOver>().Restart();
        Run(1f);
        Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(540, 400), phase = TouchPhase.Began });
        Run(0.5f);
        Assert.Equal(0, (int)config.GetValue(levels));
    }

    [Fact]
    public void LastEnemyFallingWhileTheShipIsDownEndsTheLevelOnRevive()
    {
        Launch();
        Assert.True(Engine.RunUntil(() =>
        {
            KillEnemies();
            return GamePlay.Instance.TextWaveInfo.text == "WAVE 2/2" && Object.FindObjectsOfType<Enemy>().Length > 0;
        }, 60f));
        Die();
        KillEnemies();
        Assert.Empty(Object.FindObjectsOfType<Enemy>());

        ReviveScript.BtnWatchVideo.onClick.Invoke();
        Assert.True(Engine.RunUntil(() => Scene.Shown() == "PanelVictory", 20f));
    }

    // The dispatcher's callbacks that still call into script.
    static int Listening(MonoBehaviour script)
    {
        int n = 0;
        FieldInfo field = typeof(EventDispatcher).GetField("_listeners", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (System.Collections.IEnumerable list in ((System.Collections.IDictionary)field.GetValue(EventDispatcher.Instance)).Values)
        {
            foreach (System.Delegate callback in list)
            {
                n += callback.Target == (object)script ? 1 : 0;
            }
        }
        return n;
    }

    static T Spawn<T>(PathologicalGames.SpawnPool pool, GameObject prefab) where T : Component
    {
        return pool.Spawn(prefab, Vector3.up * 3, Quaternion.identity).GetComponent<T>();
    }

    [Fact]
    public void DestroyedOrPooledPartsStopListening()
    {
        Launch();
        // A missile back in its pool listens no more, and once again when reused.
        RocketController rocket = Spawn<RocketController>(PoolManagerController.Enemy, TrapManager.Instance.MissilesPrefabs.gameObject);
        PoolManagerController.Enemy.Despawn(rocket.transform);
        Assert.Equal(0, Listening(rocket));
        Assert.Same(rocket, Spawn<RocketController>(PoolManagerController.Enemy, TrapManager.Instance.MissilesPrefabs.gameObject));
        Assert.Equal(1, Listening(rocket));

        // The run's managers and drone, and what waves, traps and bosses spawn, all destroyed.
        Boss boss = Spawn<Boss>(PoolManagerController.Enemy, DataManager.Instance.ArrBoss[0]);
        MonoBehaviour[] parts =
        {
            GamePlay.Instance, Object.FindObjectOfType<LevelManager>(), GameObjectManager.Instance,
            Object.FindObjectOfType<SpawnDrone>(), Object.FindObjectOfType<Drone>(), boss,
            Spawn<D9>(PoolManagerController.Drone, DataManager.Instance.ArrDrones[6]),
            Spawn<B1_Skill1>(PoolManagerController.Bullet, BulletManager.Instance.B1Skill1.gameObject),
            Spawn<BulletMove>(PoolManagerController.Bullet, BulletManager.Instance.BlB2),
            Spawn<EnemyBullet>(PoolManagerController.Bullet, BulletManager.Instance.ArrBulletEnemy[0]),
            Spawn<B7_Skill2>(PoolManagerController.Bullet, Scene.Bosses[7].GetComponent<B7>().BulletS2_1),
            Spawn<MiniBoss>(PoolManagerController.Enemy, Scene.Bosses[4].GetComponent<B4>().SuperMan.gameObject),
            Spawn<DangerSafe>(PoolManagerController.Others, EnemyManager.Intance.DangerObj),
            Spawn<GiftBoxController>(PoolManagerController.Item, GiftBoxPrefabs.Instance.ArrGift[2]),
        };
        Run(0.1f);
        foreach (MonoBehaviour part in parts)
        {
            Assert.True(Listening(part) > 0, part.name);
            Object.Destroy(part.gameObject);
        }
        Run(0.1f);

        int coin = GamePlay.Instance.Coin;
        EventDispatcher.Instance.PostEvent(EventID.OnEatCoin, 10);
        Assert.Equal(coin, GamePlay.Instance.Coin);
        foreach (MonoBehaviour part in parts)
        {
            Assert.True(Listening(part) == 0, part.name);
        }
    }
}
