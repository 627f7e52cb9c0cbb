/*
 * Boss levels and drones: a boss level ends with its boss, every boss class fights and dies in a
 * boss slot, B3's first defeat unlocks drone 8 through the reward panel, and every drone fires.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    // A new game with levels 1..n open; Home, Map, level n, the ship and drone chosen, Play; a touch starts it.
    void Launch(int level, int drone = 0, bool touch = true, int ship = 0)
    {
        PlayerPrefs.DeleteAll();
        OpenLevels(level);
        Restart();
        OpenMap();
        TapLevel(level);
        SelectShipNew select = Scene.PageOf(Page.SelectShip).GetComponent<SelectShipNew>();
        select.idDrone = drone;
        select.idCat = ship;
        select.BtnPlay.onClick.Invoke();
        Run(1.5f);
        if (touch)
        {
            Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(540, 288), phase = TouchPhase.Began });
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

    // The ship's shield holds while LevelManager brings in the boss of the level's slot (or boss
    // class b of Scene.Bosses placed there): its warning, then the boss. The ship is number ship + 1.
    void Fight(int level, int b = -1, int ship = 0)
    {
        Launch(level, touch: false, ship: ship);
        GameObjectManager.Instance.Player.GetComponent<HealthController>().isProtected = true;
        if (b >= 0)
        {
            DataManager.Instance.ArrBoss[level / 7 - 1] = Scene.Bosses[b];
        }
        LevelManager manager = Object.FindObjectOfType<LevelManager>();
        MethodInfo spawn = typeof(LevelManager).GetMethod("SpawnBoss", BindingFlags.Instance | BindingFlags.NonPublic);
        manager.StartCoroutine((IEnumerator)spawn.Invoke(manager, null));
    }

    // The boss of the fight once it has come in and can be hurt.
    static T Engaged<T>() where T : Boss
    {
        T boss = null;
        Assert.True(Engine.RunUntil(() => (boss = Object.FindObjectOfType<T>()) != null && !boss.HealthBoss.isProtected, 20));
        return boss;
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
        Assert.NotNull(Object.FindObjectOfType<WarningBoss>());
        Drone drone = Object.FindObjectOfType<Drone>();
        Assert.True(drone.isFire);
        Assert.True(Engine.RunUntil(() => GamePlay.Instance.BarHealthBoss.anchoredPosition.y == -50, 5));
        // The finger sweeps to dodge the boss's shots while the bullets hit it.
        Assert.True(Engine.RunUntil(() =>
        {
            Hit(20);
            Input.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(540f + 300f * Mathf.Sin(Time.time * 3f), 288f) });
            return Scene.Shown() == "PanelVictory";
        }, 60));
        Assert.Equal(8, PlayerPrefs.GetInt("MaxLV"));
        Assert.False(drone.isFire);
    }

    [Fact]
    public void EachBossClassFightsInABossSlotAndDies()
    {
        for (int i = 0; i < 8; i++)
        {
            Fight(7, i);
            string prefab = Scene.Bosses[i].name;
            Assert.True(Engine.RunUntil(Attacking, 20), prefab + " attacks");
            Assert.True(Engine.RunUntil(() => { Hit(2); return PlayerPrefs.GetInt("MaxLV") == 8; }, 400), prefab + " dies");
        }
    }

    [Fact]
    public void FirstDefeatOfB3MakesDrone8Buyable()
    {
        Fight(21);
        Assert.True(Engine.RunUntil(() => { Hit(10); return UnlockDrone.Instance.RewardDrone.activeSelf; }, 200));
        Assert.True(UnlockDrone.Instance.RewardDrone.transform.Cast<Transform>().First(t => t.name == "D10").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Boss3Die"));
        Assert.Equal(2, PlayerPrefs.GetInt("Dro8"));
        Assert.Equal(2, GameData.Instance.ArrayDroneState[7]);
        UnlockDrone.Instance.RewardDrone.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.True(Engine.RunUntil(() => Scene.Shown() == "PanelVictory", 10));
    }

    [Fact]
    public void LaterDefeatsOfB3GoStraightToVictory()
    {
        Fight(21);
        // B3 fell in an earlier run (the count is read when it dies).
        PlayerPrefs.SetInt("Boss3Die", 1);
        Assert.True(Engine.RunUntil(() => { Hit(10); return Scene.Shown() == "PanelVictory"; }, 200));
        Assert.False(UnlockDrone.Instance.RewardDrone.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Boss3Die"));
    }

    [Fact]
    public void B3KeepsAttackingBetween80And90PercentHealth()
    {
        Fight(21);
        Engaged<B3>().TakeDamage(225);
        // Past its first round of attacks, the next comes.
        Run(20f);
        Assert.True(Engine.RunUntil(Attacking, 10));
    }

    [Fact]
    public void B3ThrowsItsHammerTheSameWayEachTime()
    {
        Fight(21);
        // The hammer eases out onto its circle around the boss: 0.2 s into a throw it is as far out as in the first.
        float[] reach = new float[2];
        for (int i = 0; i < 2; i++)
        {
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<B3Skill2>() != null, 30));
            Run(0.2f);
            reach[i] = Vector2.Distance(Object.FindObjectOfType<B3Skill2>().transform.position, Object.FindObjectOfType<B3>().transform.position);
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<B3Skill2>() == null, 30));
        }
        Assert.Equal(reach[0], reach[1], 3);
    }

    [Fact]
    public void B3FixedHammerSlidesOutToTheRightEdge()
    {
        Fight(7, 3);
        // Down at the lower right, the hammer slides out to x = 5 before it goes.
        float x = 0;
        Assert.True(Engine.RunUntil(() =>
        {
            B3Skill2 hammer = Object.FindObjectOfType<B3Skill2>();
            if (hammer != null && hammer.DoneMove)
            {
                x = hammer.transform.position.x;
            }
            return x > 0 && hammer == null;
        }, 40));
        Assert.True(x > 4.9f, "last seen at x = " + x);
    }

    [Fact]
    public void B3FixedWarnsWhereTheLowerLeftMaceStrikes()
    {
        Fight(7, 3);
        B3Fixed boss = Engaged<B3Fixed>();
        boss.TakeDamage(375);
        Assert.True(Engine.RunUntil(() => System.Array.Exists(Object.FindObjectsOfType<Transform>(),
            t => t.name.StartsWith("LineWarningB3Fixed(Clone)") && Vector3.Distance(t.position, boss.PosFireLD.position) < 0.01f), 40));
    }

    [Fact]
    public void B4ShieldSkillFlashesItsWarningsEachTimeAndTakesBackItsLasers()
    {
        Fight(28, ship: 3);
        B4 boss = Engaged<B4>();
        // Twice, hurt in a round of shots, it shows six flashing warning lines, then six lasers (against ship 4) sweep.
        for (int i = 0; i < 2; i++)
        {
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<B4Skill1>() != null, 20));
            boss.TakeDamage(200);
            Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<WarningB2>().Length == 6, 20));
            WarningB2[] lines = Object.FindObjectsOfType<WarningB2>();
            Color[] colors = lines.Select(w => w.GetComponent<SpriteRenderer>().color).ToArray();
            Run(0.1f);
            Assert.All(lines, (w, k) => Assert.NotEqual(colors[k], w.GetComponent<SpriteRenderer>().color));
            Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<WarningB2>().Length + Object.FindObjectsOfType<LaserBeamB4>().Length == 0, 10));
        }
    }

    [Fact]
    public void SpaceKeyDoesNotHurtTheBossInAReleaseBuild()
    {
        // B3Fixed and B7.
        foreach (int b in new[] { 3, 7 })
        {
            Fight(7, b);
            Boss boss = Engaged<Boss>();
            float health = boss.HealthBoss.CurrentHealth;
            Input.PressKey(KeyCode.Space);
            Engine.Frame();
            Assert.Equal(health, boss.HealthBoss.CurrentHealth);
        }
    }

    [Fact]
    public void EachDroneFires()
    {
        for (int d = 0; d < 8; d++)
        {
            Launch(1, d);
            BulletManager bm = BulletManager.Instance;
            // Drones D1, D2, D3, D4, D6, D8, D9 and D10, by their slots.
            string[] shots = { bm.ListBulletD1[0].name, bm.BulletDrone2.name, bm.BulletDrone3.name, bm.Bullet_Laser[0].name, bm.BullletDrone6.name, bm.BulletDrone8.name, "ShieldD9", bm.BulletDrone10.name };
            string shot = shots[d] + "(Clone)";
            Assert.True(Engine.RunUntil(() => System.Array.Exists(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith(shot)), 5), shot);
            // It flies beside the ship (D9 on it).
            Vector3 beside = Object.FindObjectOfType<Drone>().transform.position - GameObjectManager.Instance.Player.transform.position;
            Assert.True(beside.magnitude < 1.2f, shot + " beside the ship");
        }
    }

    // D1 fires the bullet of the ship beside it at that bullet's rate: ship 6's, 0.2 s, ten in two seconds.
    [Fact]
    public void DroneOneFiresAtTheRateOfShipSixsBullet()
    {
        Launch(1, 0, ship: 5);
        // Those already out are seen first; only those fired from here count.
        int shots = -Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("BulletD1_6(Clone)"));
        System.Collections.Generic.Dictionary<Transform, float> seen = new System.Collections.Generic.Dictionary<Transform, float>();
        Engine.RunUntil(() =>
        {
            // A pooled bullet fired again is back below where it was.
            foreach (Transform t in Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("BulletD1_6(Clone)")))
            {
                if (!seen.TryGetValue(t, out float y) || t.position.y < y)
                {
                    shots++;
                }
                seen[t] = t.position.y;
            }
            return false;
        }, 2f);
        Assert.InRange(shots, 9, 11);
    }

    [Fact]
    public void DroneStopsWhenTheShipDies()
    {
        Launch(1, 1);
        Run(2.5f);
        Drone drone = Object.FindObjectOfType<Drone>();
        GameObjectManager.Instance.Player.GetComponent<PlayerController>().TakeDamage(10);
        Run(3f);
        Assert.False(drone.isFire);
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("BulletDrone2(Clone)"));
    }
}
