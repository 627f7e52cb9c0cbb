/*
 * Gameplay wiring: the prefabs a level spawns (bullets, enemies, balloons, items, effects, traps,
 * gift boxes and portals), the enemy paths, the endless configs, the HUD's animated parts, the
 * player's health and layer.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Build calls this third, after the menu and map wiring.
    /// </summary>
    static partial void WireGameplay()
    {
        GameplayWiring.Wire();
    }

    /// <summary>
    /// Keeps the gameplay builders' helpers out of Scene's own members.
    /// </summary>
    static class GameplayWiring
    {
        // Enemies sit on the layer the bosses use; the player on its own, for the traps that look for it.
        const int EnemyLayer = 8;
        /// <summary>
        /// Layer 9 is the one targeted by the 1 &lt;&lt; 9 masks of E6 and the trap laser here, and
        /// of B4's laser in the boss wiring.
        /// </summary>
        const int PlayerLayer = 9;

        public static void Wire()
        {
            Player.layer = PlayerLayer;
            // The ship has 10 health, and its fire point sits 0.6 above its centre.
            Player.GetComponent<HealthController>().MaxHealth = 10;
            Player.GetComponent<PlayerController>().PosFire.localPosition = new Vector3(0f, 0.6f, 0f);
            // Bullets are wired before enemies because E10 takes ArrBulletEnemy[0].
            WireBullets(Root<BulletManager>());
            WireEffects(Root<EffectManager>());
            WireItems(Root<ItemManager>());
            WireEnemies(Root<EnemyManager>());
            WireTraps(Root<TrapManager>());
            // Three gift boxes: large, medium and small.
            Root<GiftBoxPrefabs>().ArrGift = new[] { GiftBox("GiftLarge"), GiftBox("GiftMedium"), GiftBox("GiftSmall") };
            WireLevels(Root<LevelManager>());
            // global:: is needed because inside Scene the name Page resolves to the Page<T>
            // method, not to the enum.
            WireHud(PageOf(global::Page.GamePlay).GetComponent<GamePlay>());
        }

        // A template under the prefab root: active itself, asleep until cloned.
        static T Prefab<T>(string name, string tag = "Untagged") where T : Component
        {
            // With a non-null parent, Make leaves the template out of roots, so Build's final loop
            // does not wake it and Root<T> cannot find it.
            T c = Make<T>(name, Engine.PrefabRoot);
            c.gameObject.SetActive(true);
            // When no tag is given, "Untagged" resets it to the default.
            c.gameObject.tag = tag;
            return c;
        }

        static void Box(GameObject go, float w, float h)
        {
            // Every box made here is a trigger.
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = true;
        }

        static CircleCollider2D Circle(GameObject go, float r)
        {
            CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
            circle.radius = r;
            circle.isTrigger = true;
            return circle;
        }

        static BulletConfig Config(int damage, float speed, float rate)
        {
            BulletConfig config = ScriptableObject.CreateInstance<BulletConfig>();
            // One damage per ship level (1 to 10), a fifth more each level.
            config.Damage = new int[10];
            for (int i = 0; i < 10; i++)
            {
                // The arithmetic is integer and multiplies before dividing: damage 20 gives 20,
                // 24, 28 and so on up to 56 at i = 9, while damage 3 gives 3 at i = 1 because 3 /
                // 5 is 0.
                config.Damage[i] = damage + damage * i / 5;
            }
            config.SpeedMove = speed;
            config.FireRate = new[] { rate };
            return config;
        }

        // A player or drone bullet: it carries the body, so it meets enemies, gift boxes and meteors.
        static T Bullet<T>(string name, int damage, float rate) where T : Bullet1
        {
            // Every player and drone bullet moves at 15 and is a 0.2 by 0.5 trigger with a trail.
            T b = Prefab<T>(name, "Bullet");
            b.BulletConfig = Config(damage, 15f, rate);
            b.gameObject.AddComponent<TrailRenderer>();
            b.gameObject.AddComponent<Rigidbody2D>();
            Box(b.gameObject, 0.2f, 0.5f);
            return b;
        }

        // Ship 4's beam: a ray up the screen that hurts what it meets on the enemy layer.
        static LaserBeam ShipLaser(string name, float width)
        {
            LaserBeam beam = Prefab<LaserBeam>(name, "Bullet");
            beam.gameObject.AddComponent<LineRenderer>();
            // Speed 0, because the beam does not travel.
            beam.BulletConfig = Config(10, 0f, 0.5f);
            // 1 << 8 is 256, so the beam hits only the enemy layer.
            beam.playerHitLayer = 1 << EnemyLayer;
            beam.LevelPlayer = 1;
            // The hit and melt particles are templates of their own under the prefab root.
            beam.laserHitEmitter = Prefab<ParticleSystem>(name + "Hit").gameObject;
            beam.laserMeltEmitter = Prefab<ParticleSystem>(name + "Melt").gameObject;
            Set(beam, "TimeLife", 0.3f);
            Set(beam, "LaserWidth", width);
            Set(beam, "TimeScale", 0.01f);
            return beam;
        }

        /// <summary>
        /// Enemy bullets are 0.15-radius circles tagged EnemyTrap.
        /// </summary>
        static GameObject EnemyBullet<T>(string name) where T : Component
        {
            T b = Prefab<T>(name, "EnemyTrap");
            b.gameObject.AddComponent<SpriteRenderer>();
            Circle(b.gameObject, 0.15f);
            return b.gameObject;
        }

        static void WireBullets(BulletManager bullets)
        {
            bullets.ArrBullet1Player1 = Bullet<Bullet1>("Bullet1", 20, 0.2f);
            // Ship 2 fires two bullets, with damage 20 and 40.
            bullets.ArrBullet1Player2 = new[] { Bullet<Bullet1>("Bullet2a", 20, 0.2f), Bullet<Bullet1>("Bullet2b", 40, 0.2f) };
            bullets.ArrBullet1Player3 = Bullet<Bullet1>("Bullet3", 20, 0.15f);
            // Ship 4's two beams are 0.6 and 1 wide.
            bullets.Bullet_Laser = new[] { ShipLaser("Laser4a", 0.6f), ShipLaser("Laser4b", 1f) };
            bullets.ArrBullet1Player5 = new Bullet1[5];
            for (int i = 0; i < 5; i++)
            {
                // Ship 5's five shells have damage 20, 40, 60, 80 and 100, and Ids 1 to 5.
                Bullet5 shell = Bullet<Bullet5>("Bullet5_" + (i + 1), 20 * (i + 1), 0.25f);
                shell.layerMask = 1 << EnemyLayer;
                Set(shell, "RadiusCollider", 1f);
                Set(shell, "Id", i + 1);
                bullets.ArrBullet1Player5[i] = shell;
            }
            // Six drone bullets, BulletD1_1 to BulletD1_6, each with damage 20 and a rate of 0.4.
            bullets.ListBulletD1 = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                bullets.ListBulletD1[i] = Bullet<Bullet1>("BulletD1_" + (i + 1), 20, 0.4f).gameObject;
            }
            // Beside ship 6 it fires twice as fast.
            bullets.ListBulletD1[5].GetComponent<Bullet1>().BulletConfig.FireRate[0] = 0.2f;
            // Beside ship 4 the first drone fires a beam too.
            bullets.ListBulletD1[3] = ShipLaser("LaserD1", 0.3f).gameObject;
            // The order matters, since E10 takes index 0.
            bullets.ArrBulletEnemy = new[]
            {
                EnemyBullet<EnemyBullet>("EnemyBullet"),
                EnemyBullet<DanTuE3>("DanTuE3"),
                EnemyBullet<DanTuE5>("DanTuE5"),
                Prefab<SpriteRenderer>("ChargeE4").gameObject
            };
        }

        // Effects go back to their pool on their own.
        static GameObject Effect(string name)
        {
            // Each effect lives 0.5 and is named after the field or label it is made for.
            FX_AutoDeactive fx = Prefab<FX_AutoDeactive>(name);
            fx.gameObject.AddComponent<ParticleSystem>();
            fx.timeAlive = 0.5f;
            return fx.gameObject;
        }

        static void WireEffects(EffectManager effects)
        {
            // The boss and drone effects are left to the boss wiring.
            string[] bosses = { "Fx_War_Boss", "Fx_Boss_Die", "Fx_Bullet_Boss", "Fx_Ice_Tu", "Fx_Ice_Explosive", "Fx_FireDron2" };
            // Every public GameObject field of EffectManager that is not in the boss list gets a
            // fresh effect named after the field. Fields of any other type, such as the EnemyDie
            // array, are skipped by this loop.
            foreach (FieldInfo f in typeof(EffectManager).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // IndexOf returns -1 when a name is absent, which means the field is not a boss
                // effect.
                if (f.FieldType == typeof(GameObject) && System.Array.IndexOf(bosses, f.Name) < 0)
                {
                    f.SetValue(effects, Effect(f.Name));
                }
            }
            effects.EnemyDie = new[] { Effect("EnemyDie1"), Effect("EnemyDie2") };
            // The player's death colours the effect and three children; ship 5's blast tints its eighth.
            Parts(effects.Fx_PlayerDie, 3);
            Parts(effects.Fx_Bullet5_Explosive, 8);
        }

        static void Parts(GameObject fx, int count)
        {
            // The children are named Part0 up to Part(count - 1).
            for (int i = 0; i < count; i++)
            {
                GameObject part = new GameObject("Part" + i);
                part.AddComponent<ParticleSystem>();
                part.transform.SetParent(fx.transform, false);
            }
        }

        static GameObject Item(string name, TypeItem item, TypeCoin coin, int score)
        {
            // Items are 0.3-radius triggers tagged Item; coins leave the item type at None, and
            // the powers leave the coin type at None.
            ItemConfig config = Prefab<ItemConfig>(name, "Item");
            config.typeItem = item;
            config.typeCoin = coin;
            config.Score = score;
            config.gameObject.AddComponent<ItemDrop>();
            Circle(config.gameObject, 0.3f);
            return config.gameObject;
        }

        static void WireItems(ItemManager items)
        {
            // Coins come first, worth 10, 20 and 50, then Super and Power at 100 each.
            items.arrItem = new[]
            {
                Item("Coin1", TypeItem.None, TypeCoin.Coin1, 10),
                Item("Coin2", TypeItem.None, TypeCoin.Coin2, 20),
                Item("Coin5", TypeItem.None, TypeCoin.Coin5, 50),
                Item("Super", TypeItem.Super, TypeCoin.None, 100),
                Item("Power", TypeItem.Power, TypeCoin.None, 100)
            };
        }

        static T Enemy<T>(string name, bool box = true) where T : Enemy
        {
            T e = Prefab<T>(name, "Enemy");
            e.gameObject.layer = EnemyLayer;
            // Each enemy gets its own HealthController, and its fire point sits 0.5 below its
            // centre.
            e.healthEnemy = e.gameObject.AddComponent<HealthController>();
            e.PosFire.localPosition = new Vector3(0f, -0.5f, 0f);
            if (box)
            {
                Box(e.gameObject, 0.8f, 0.8f);
            }
            return e;
        }

        // E9 and its kin switch between two circles as they explode.
        static T Exploder<T>(string name) where T : E9
        {
            T e = Enemy<T>(name, false);
            // The larger 0.6 circle starts disabled and the 0.4 circle starts enabled.
            Circle(e.gameObject, 0.6f).enabled = false;
            Circle(e.gameObject, 0.4f);
            return e;
        }

        static void WireEnemies(EnemyManager enemies)
        {
            E4 e4 = Enemy<E4>("E4");
            GameObject beam = Prefab<SpriteRenderer>("LaserE4", "EnemyTrap").gameObject;
            // A tall, thin 0.3 by 15 beam.
            Box(beam, 0.3f, 15f);
            e4.Laser = beam;
            e4.Fx_Laser = Effect("Fx_LaserE4");
            E6 e6 = Enemy<E6>("E6");
            // 1 << 9 is 512, so E6 looks only for the player's layer.
            e6.layerMask = 1 << PlayerLayer;
            e6.SpeedMoveAttack = 3f;
            E10 e10 = Exploder<E10>("E10");
            // This reads the list WireBullets filled, which is why bullets are wired first.
            e10.BulletE = Root<BulletManager>().ArrBulletEnemy[0];
            // Types 12 to 14 have no script of their own: they reuse the plain ones.
            enemies.listEnemy = new Enemy[]
            {
                Enemy<E1>("E1"), Enemy<E2>("E2"), Enemy<E3>("E3"), e4, Enemy<E5>("E5"), e6, Enemy<E7>("E7"),
                Enemy<E8>("E8"), Exploder<E9>("E9"), e10, Exploder<E11>("E11"), Enemy<E7>("E12"),
                Enemy<E8>("E13"), Exploder<E11>("E14"), Enemy<E15_16>("E15"), Enemy<E15_16>("E16")
            };
            // Balloons are enemies too, with the same layer, health and 0.8 box.
            enemies.ListBalloon = new[] { Enemy<EnemyBalloon>("Balloon1").gameObject, Enemy<EnemyBalloon>("Balloon2").gameObject, Enemy<EnemyBalloon>("Balloon3").gameObject };
            enemies.DangerObj = Marker("Danger");
            enemies.SafeObj = Marker("Safe");
        }

        static GameObject Marker(string name)
        {
            DangerSafe marker = Prefab<DangerSafe>(name);
            // TimeDespawn is set by field name.
            Set(marker, "TimeDespawn", 2.5f);
            return marker.gameObject;
        }

        static void WireTraps(TrapManager traps)
        {
            RocketController rocket = Prefab<RocketController>("Missile");
            // A sprite goes on the warning line; the rocket's sprite is tagged EnemyTrap and given
            // a 0.4 by 1 trigger.
            rocket.LineWaring.AddComponent<SpriteRenderer>();
            rocket.RocketSprite.tag = "EnemyTrap";
            rocket.RocketSprite.AddComponent<RocketCollider>();
            Box(rocket.RocketSprite, 0.4f, 1f);
            traps.MissilesPrefabs = rocket;
            BoombController bomb = Prefab<BoombController>("Bomb", "EnemyTrap");
            Circle(bomb.gameObject, 0.4f);
            traps.BombPrefabs = bomb;
            LaserController laser = Prefab<LaserController>("Laser");
            // Two blank slots each for the beam sprites and the decoration sprites.
            laser.SpriteLaser = new Sprite[2];
            laser.LaserDecorate = new Sprite[2];
            // 1 << 9, so the trap laser targets only the player's layer.
            laser.layerMask = 1 << PlayerLayer;
            traps.LaserPrefabs = laser;
            // Meteor IDs 0, 1 and 2 go with radii 0.7, 0.5 and 0.3.
            traps.MeteorsPrefabs = new[] { Meteor("MeteorLarge", 0, 0.7f), Meteor("MeteorMedium", 1, 0.5f), Meteor("MeteorSmall", 2, 0.3f) };
            SpawnTrap portal = Prefab<SpawnTrap>("Portal");
            traps.SpawnTrapPre = portal;
        }

        static MeteorsController Meteor(string name, int id, float radius)
        {
            // Meteors sit on the enemy layer and get health, so player bullets can damage them.
            MeteorsController meteor = Prefab<MeteorsController>(name, "Enemy");
            meteor.IDMeteor = id;
            meteor.gameObject.layer = EnemyLayer;
            meteor.gameObject.AddComponent<HealthController>();
            Circle(meteor.gameObject, radius);
            return meteor;
        }

        static GameObject GiftBox(string name)
        {
            // Gift boxes are 0.8 triggers on the enemy layer, with health.
            GiftBoxController gift = Prefab<GiftBoxController>(name, "GiftBox");
            gift.gameObject.layer = EnemyLayer;
            gift.gameObject.AddComponent<HealthController>();
            Box(gift.gameObject, 0.8f, 0.8f);
            return gift.gameObject;
        }

        // Paths on screen (the view is 5.6 by 10 units); classic levels come from Resources, endless from these.
        static void WireLevels(LevelManager level)
        {
            // Made with no parent, so unlike the templates it is a root that Build wakes.
            PathController paths = Make<PathController>("Paths");
            // Path 0 and path 1 mirror each other across x = 0, and path 3 has four points instead
            // of three.
            paths.Paths = new List<PathInfor>
            {
                Path(0, new Vector3(-3f, 6f), new Vector3(-1f, 2f), new Vector3(1f, 3f)),
                Path(1, new Vector3(3f, 6f), new Vector3(1f, 2f), new Vector3(-1f, 3f)),
                Path(2, new Vector3(-3f, 4f), new Vector3(0f, 1f), new Vector3(2f, 3f)),
                Path(3, new Vector3(0f, 6f), new Vector3(-2f, 2f), new Vector3(2f, 2f), new Vector3(0f, 3f))
            };
            // PathsResources is private, so it is set by field name.
            Set(level, "PathsResources", paths);
            WayConfigData[] endless = new WayConfigData[6];
            for (int i = 0; i < endless.Length; i++)
            {
                // Loads Levels/Level1 to Levels/Level6. Resources.Load returns null when an asset
                // is missing.
                endless[i] = Resources.Load<WayConfigData>("Levels/Level" + (i + 1));
            }
            Set(level, "WaveCFs", endless);
        }

        static PathInfor Path(int index, params Vector3[] points)
        {
            // A path's name is "Path" followed by its index, for example Path2.
            return new PathInfor { PathName = "Path" + index, PathIndex = index, Points = new List<Vector3>(points) };
        }

        // The wave text plays an animation and the ready banner runs its own.
        static void WireHud(GamePlay hud)
        {
            hud.TextWaveInfo.gameObject.AddComponent<Animation>();
            // ReadyObj is a private field, so it is read by name.
            RectTransform ready = Field<RectTransform>(hud, "ReadyObj");
            Placeholder.Fill(ready.gameObject.AddComponent<ReadyAniamation>());
        }
    }
}
