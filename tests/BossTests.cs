/*
 * Boss levels and drones: a boss level ends with its boss, every boss class fights and dies in a
 * boss slot, B3's first defeat unlocks drone 8 through the reward panel, and every drone fires.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    // A new game; a level-node tap on level n, the drone chosen, Play; a touch starts the level.
    void Launch(int level, int drone = 0, bool touch = true)
    {
        PlayerPrefs.DeleteAll();
        Restart();
        GameManager.Instance.LevelCurrent = level;
        GameObject page = Scene.PageOf(Page.SelectShip);
        page.SetActive(true);
        Run(0.1f);
        SelectShipNew select = page.GetComponent<SelectShipNew>();
        select.idDrone = drone;
        select.BtnPlay.onClick.Invoke();
        Run(1.5f);
        if (touch)
        {
            Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(540, 400), phase = TouchPhase.Began });
            Run(0.5f);
        }
    }

    // What a bullet does to every enemy on screen.
    static void Hit(int damage)
    {
        foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (m is IHealth health && (m.tag == "Enemy" || m.tag == "GiftBox"))
            {
                health.TakeDamage(damage);
            }
        }
    }

    // LevelManager's boss spawn for the current level: warning, then the boss of its slot.
    static void SpawnBoss()
    {
        LevelManager level = Object.FindObjectOfType<LevelManager>();
        MethodInfo spawn = typeof(LevelManager).GetMethod("SpawnBoss", BindingFlags.Instance | BindingFlags.NonPublic);
        level.StartCoroutine((IEnumerator)spawn.Invoke(level, null));
    }

    // A boss's shot, laser, lightning or mace is out.
    static bool Attacking()
    {
        return System.Array.Exists(Object.FindObjectsOfType<Transform>(), t => t.tag == "EnemyTrap");
    }

    [Fact]
    public void BossLevelSpawnsItsBossAfterTheLastWaveAndWins()
    {
        Launch(7);
        Assert.True(Engine.RunUntil(() => { Hit(5); return Object.FindObjectOfType<Boss>() != null; }, 240));
        Assert.IsType<B1>(Object.FindObjectOfType<Boss>());
        Assert.True(Engine.RunUntil(() => { Hit(20); return Scene.Shown() == "PanelVictory"; }, 120));
        Assert.Equal(8, PlayerPrefs.GetInt("MaxLV"));
    }

    [Fact]
    public void EachBossClassFightsInABossSlotAndDies()
    {
        for (int i = 0; i < 8; i++)
        {
            Launch(7, touch: false);
            GameObjectManager.Instance.Player.GetComponent<HealthController>().isProtected = true;
            GameObject prefab = Scene.Bosses[i];
            DataManager.Instance.ArrBoss[0] = prefab;
            SpawnBoss();
            Assert.True(Engine.RunUntil(Attacking, 20), prefab.name + " attacks");
            Assert.True(Engine.RunUntil(() => { Hit(2); return PlayerPrefs.GetInt("MaxLV") == 8; }, 400), prefab.name + " dies");
        }
    }

    [Fact]
    public void FirstDefeatOfB3MakesDrone8Buyable()
    {
        Launch(21, touch: false);
        SpawnBoss();
        Assert.True(Engine.RunUntil(() => { Hit(10); return UnlockDrone.Instance.RewardDrone.activeSelf; }, 200));
        Assert.Equal(1, PlayerPrefs.GetInt("Boss3Die"));
        Assert.Equal(2, PlayerPrefs.GetInt("Dro8"));
        Assert.Equal(2, GameData.Instance.ArrayDroneState[7]);
        UnlockDrone.Instance.RewardDrone.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.True(Engine.RunUntil(() => Scene.Shown() == "PanelVictory", 10));
    }

    [Fact]
    public void EachDroneFires()
    {
        for (int d = 0; d < 8; d++)
        {
            Launch(1, d);
            Drone drone = Object.FindObjectOfType<Drone>();
            BulletManager bm = BulletManager.Instance;
            HashSet<string> shots = new HashSet<string> { bm.BulletDrone2.name, bm.BulletDrone3.name, bm.BullletDrone6.name, bm.BulletDrone8.name, bm.BulletDrone10.name, bm.Bullet_Laser[0].name, "ShieldD9" };
            foreach (GameObject b in bm.ListBulletD1)
            {
                shots.Add(b.name);
            }
            Assert.True(Engine.RunUntil(() => Fired(shots, drone.transform), 5), drone.name + " fires");
        }
    }

    static bool Fired(HashSet<string> shots, Transform drone)
    {
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            if (shots.Contains(t.name.Replace("(Clone)", "")))
            {
                return true;
            }
        }
        return false;
    }
}
