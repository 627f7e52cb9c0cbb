/*
 * Boss levels and drones: the boss prefabs (B1..B7 with their parts, skills and warnings), the boss
 * icon, the drones' and bosses' bullets in BulletManager, the effects they use, and the reward-drone
 * panel of UnlockDrone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    // Every boss class: B1, B2, B3, B3Fixed, B4, B5, B6, B7. ArrBoss (levels 7..35) holds five of them.
    public static GameObject[] Bosses;

    /// <summary>
    /// Build calls this last among the wiring steps, after the menu, map, gameplay, shop, quest,
    /// spin and play wiring.
    /// </summary>
    static partial void WireBosses()
    {
        BossWiring.Wire();
    }

    /// <summary>
    /// Keeps the boss builders' helpers out of Scene's own members.
    /// </summary>
    static class BossWiring
    {
        // The layer of enemies, bosses and their guards, that rays look for (the ship is on 9).
        const int EnemyLayer = 8;

        public static void Wire()
        {
            // Root<T> works here because Build wires everything before the roots are activated.
            EffectManager fx = Root<EffectManager>();
            fx.Fx_Boss_Die = Fx("Fx_Boss_Die");
            // The boss warning gets a longer-lived effect than the others and an added WarningBoss
            // script.
            fx.Fx_War_Boss = WarningBossFx();
            fx.Fx_Ice_Tu = Fx("Fx_Ice_Tu");
            fx.Fx_Ice_Explosive = Fx("Fx_Ice_Explosive");
            fx.Fx_FireDron2 = Fx("Fx_FireDron2");
            fx.Fx_Bullet_Boss = Fx("Fx_Bullet_Boss");

            BulletManager bm = Root<BulletManager>();
            // BulletDrone2 is a Bullet1, so Shell gives it a config: damage 30, speed 12, one shot
            // every 0.6.
            bm.BulletDrone2 = Shell<Bullet1>("BulletDrone2", 30, 0.6f);
            bm.BulletDrone2.gameObject.AddComponent<BulletD2>();
            // Shell attaches a config only when the component is a Bullet1; otherwise the damage
            // and rate passed here are not used.
            BulletD3 d3 = Shell<BulletD3>("BulletDrone3", 50, 0.5f);
            // 1 << 8 is 256, a mask that matches only the enemy layer.
            d3.LayerCollier = 1 << EnemyLayer;
            // MaxRayLength is set by field name, so renaming the field makes FieldOf return null
            // and this call throw.
            Set(d3, "MaxRayLength", 3f);
            bm.BulletDrone3 = d3;
            bm.BullletDrone6 = BulletD6();
            bm.BulletDrone8 = Shell<BulletD8>("BulletDrone8", 60, 0.8f);
            bm.BulletDrone10 = Boomerang();
            // A parent of null places the node under the prefab holder; the EnemyTrap tag marks it
            // as something that hurts the ship.
            bm.B1Skill1 = Node("B1Skill1", null, "EnemyTrap").AddComponent<B1_Skill1>();
            bm.B1Skill1.SpeedMove = 8;
            bm.B1Skill1.Damage = 10;
            Trigger(bm.B1Skill1.gameObject, 0.5f).AddComponent<SpriteRenderer>();
            bm.B3S1 = Trigger(Node("B3Skill1", null, "EnemyTrap"), 0.4f).AddComponent<B3Skill1>();
            bm.BlB2 = Shot("BulletB2", 6);
            // The two fists are mirror images, turned -30 and +30 degrees about Z.
            bm.NamDamL = Fist("NamDamL", new Vector3(0, 0, -30));
            bm.NamDamR = Fist("NamDamR", new Vector3(0, 0, 30));

            // The shield drone puts a fading shield around the ship.
            foreach (GameObject drone in Root<DataManager>().ArrDrones)
            {
                D9 d9 = drone.GetComponent<D9>();
                if (d9 != null)
                {
                    d9.Shield = Node("ShieldD9", null);
                    d9.Shield.AddComponent<SpriteMask>();
                    d9.Shield.AddComponent<ShieldMask>();
                }
            }

            // Index 3 is B3Fixed, 6 is B6 and 7 is B7.
            Bosses = new[] { B1(), B2(), B3(), B3Fixed(), B4(), B5(), B6(), B7() };
            DataManager data = Root<DataManager>();
            // Indices 0, 1, 2, 4 and 5 pick B1, B2, B3, B4 and B5, so B3Fixed, B6 and B7 are
            // reachable only through Bosses.
            data.ArrBoss = new[] { Bosses[0], Bosses[1], Bosses[2], Bosses[4], Bosses[5] };
            // The icon is a 0.6-unit trigger tagged IconBoss.
            GameObject icon = Trigger(Node("IconBoss", null, "IconBoss"), 0.6f);
            icon.AddComponent<IconBoss>();
            data.IconBoss = icon;

            // The reward panel shows the drone won; a tap anywhere goes on.
            UnlockDrone unlock = Root<UnlockDrone>();
            // The reward panel is made under Canvas but kept out of ListUI, so Shown never reports
            // it.
            GameObject reward = Page<Button>("PanelRewardDrone").gameObject;
            reward.GetComponent<Button>().onClick.AddListener(unlock.TapScreen);
            unlock.RewardDrone = reward;
            // Each string is used both as an UnlockDrone field name and as the child's name under
            // the panel, so every entry must match an existing field.
            foreach (string d in new[] { "D4", "D6", "D8", "D9", "D10" })
            {
                Set(unlock, d, Node(d, reward.transform));
            }
        }

        // An object under parent (the prefab holder when null), active in itself.
        static GameObject Node(string name, Transform parent, string tag = null)
        {
            // The node is parented while inactive and then switched back on. This leaves
            // activeSelf true, but whether it actually runs depends on its parent being active.
            GameObject go = new GameObject(name);
            go.SetActive(false);
            go.transform.SetParent(parent != null ? parent : Engine.PrefabRoot, false);
            go.SetActive(true);
            if (tag != null)
            {
                go.tag = tag;
            }
            return go;
        }

        // A script on its own object with its engine references filled.
        static T Part<T>(string name, Transform parent, string tag = null) where T : Component
        {
            T c = Node(name, parent, tag).AddComponent<T>();
            // Fill runs after the component is added, so it works on the finished component.
            Placeholder.Fill(c);
            return c;
        }

        static GameObject Trigger(GameObject go, float size)
        {
            // A square trigger whose side is the given size.
            go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
            go.GetComponent<BoxCollider2D>().isTrigger = true;
            return go;
        }

        static BulletConfig Config(int damage, float speed, float rate)
        {
            BulletConfig c = ScriptableObject.CreateInstance<BulletConfig>();
            // Five copies of the same damage, so whichever of the five slots is read gives the
            // same value. FireRate holds a single entry.
            c.Damage = new[] { damage, damage, damage, damage, damage };
            c.SpeedMove = speed;
            c.FireRate = new[] { rate };
            return c;
        }

        // An effect that hands itself back to the effect pool.
        static GameObject Fx(string name, float life = 0.5f)
        {
            // Lasts 0.5 unless the caller passes another life.
            GameObject go = Node(name, null);
            go.AddComponent<ParticleSystem>();
            go.AddComponent<FX_AutoDeactive>().timeAlive = life;
            return go;
        }

        static GameObject WarningBossFx()
        {
            // The boss warning stays up for 2.6, much longer than the default effect.
            GameObject go = Fx("Fx_War_Boss", 2.6f);
            Placeholder.Fill(go.AddComponent<WarningBoss>());
            return go;
        }

        // A drone bullet: a trigger body tagged Bullet.
        static T Shell<T>(string name, int damage, float rate) where T : Component
        {
            // Every drone shell is a 0.3 trigger tagged Bullet. The Rigidbody2D gives it a body,
            // which 2D trigger contacts need.
            GameObject go = Trigger(Node(name, null, "Bullet"), 0.3f);
            go.AddComponent<Rigidbody2D>();
            T c = go.AddComponent<T>();
            Bullet1 b = c as Bullet1;
            // Only Bullet1 types get a config here, and all of them move at speed 12.
            if (b != null)
            {
                b.BulletConfig = Config(damage, 12, rate);
            }
            return c;
        }

        static BulletD6 BulletD6()
        {
            // The zeros reach a config only if BulletD6 is a Bullet1. Its own speed of 8 and
            // damage of 30 are set just below.
            BulletD6 b = Shell<BulletD6>("BulletDrone6", 0, 0);
            b.gameObject.AddComponent<SpriteRenderer>();
            b.SpeedMove = 8;
            b.Damage = 30;
            Node("Trail", b.transform).AddComponent<TrailRenderer>();
            return b;
        }

        static BulletD10 Boomerang()
        {
            BulletD10 b = Shell<BulletD10>("BulletDrone10", 0, 0);
            // This replaces whatever config Shell attached: damage 60, speed 10, rate 0.9.
            b.BulletConfig = Config(60, 10, 0.9f);
            return b;
        }

        // A boss bullet flying down its own rotation.
        static GameObject Shot(string name, float speed)
        {
            GameObject go = Trigger(Node(name, null, "EnemyTrap"), 0.3f);
            // Speed is the only setting given to the BulletMove.
            go.AddComponent<BulletMove>().Speed = speed;
            return go;
        }

        static GameObject Fist(string name, Vector3 angle)
        {
            GameObject go = Trigger(Node(name, null, "EnemyTrap"), 0.8f);
            // The angle passed in decides which way the fist turns.
            go.AddComponent<B2Skill2>().RotateAngle = angle;
            return go;
        }

        // A boss: a trigger body tagged Enemy on the enemy layer, with its health and its own parts.
        static T Boss<T>(string name, float hp) where T : Boss
        {
            // Every boss body is a 1.6 trigger tagged Enemy on layer 8, which is what the drone
            // rays' mask looks for.
            GameObject go = Trigger(Node(name, null, "Enemy"), 1.6f);
            go.layer = EnemyLayer;
            go.AddComponent<Rigidbody2D>();
            T b = go.AddComponent<T>();
            // The health sits on the boss's own object, and its maximum is the hp passed in; every
            // builder here passes 1500.
            b.HealthBoss = go.AddComponent<HealthController>();
            b.HealthBoss.MaxHealth = hp;
            return b;
        }

        /// <summary>
        /// Four traps parented to the boss, named Mace0 to Mace3.
        /// </summary>
        static List<GameObject> Maces(Transform boss)
        {
            List<GameObject> maces = new List<GameObject>();
            for (int i = 0; i < 4; i++)
            {
                maces.Add(Trigger(Node("Mace" + i, boss, "EnemyTrap"), 0.5f));
            }
            return maces;
        }

        // A line that warns before a strike; its WarningB2 sits on a child.
        static GameObject LineWarning(string name, bool despawn)
        {
            GameObject go = Node(name, null);
            // The WarningB2 sits on a child named Line, so callers receive its parent.
            WarningB2 w = Node("Line", go.transform).AddComponent<WarningB2>();
            w.gameObject.AddComponent<SpriteRenderer>();
            // Only B4 asks for despawn; the warnings for B2, B3 and B3Fixed pass false.
            w.IsDespawn2 = despawn;
            Set(w, "TimeDespawn", 0.6f);
            return go;
        }

        static ShieldMaskBoss Shield(string name)
        {
            // Tagged ProtectedBoss, with a 1.2-radius circle trigger and two sprite children the
            // ShieldMaskBoss holds.
            GameObject go = Node(name, null, "ProtectedBoss");
            go.AddComponent<SpriteMask>();
            go.AddComponent<CircleCollider2D>().radius = 1.2f;
            go.GetComponent<CircleCollider2D>().isTrigger = true;
            ShieldMaskBoss s = go.AddComponent<ShieldMaskBoss>();
            s.Sprite = Node("Sprite", go.transform).AddComponent<SpriteRenderer>();
            s.SpriteCol = Node("SpriteCol", go.transform).AddComponent<SpriteRenderer>();
            return s;
        }

        static GameObject Lighting(string name)
        {
            // Fx makes the object untagged, so the EnemyTrap tag is set afterwards, together with
            // a 0.6 trigger and a 0.6 life.
            GameObject go = Trigger(Fx(name, 0.6f), 0.6f);
            go.tag = "EnemyTrap";
            go.AddComponent<LightingB3>();
            return go;
        }

        static MiniBoss Mini(string name)
        {
            // Each mini boss is built separately: 100 health, its own bullet at speed 5, a
            // 6-second despawn and its own hit effect.
            GameObject go = Trigger(Node(name, null, "Enemy"), 0.8f);
            go.layer = EnemyLayer;
            go.AddComponent<HealthController>().MaxHealth = 100;
            MiniBoss m = go.AddComponent<MiniBoss>();
            Set(m, "Bullet", Shot("BulletMiniBoss", 5));
            Set(m, "TimeDespawn", 6f);
            Set(m, "Hut", Fx("Fx_Hut"));
            return m;
        }

        static GameObject B1()
        {
            B1 b = Boss<B1>("B1", 1500);
            // Its shield takes the bullets that reach it and no damage.
            b.ShieldBoss = Trigger(Node("ShieldBoss", b.transform, "Enemy"), 1f);
            b.ShieldBoss.AddComponent<BossController>();
            // Vector3.down puts the shield one unit below the boss's centre.
            b.ShieldBoss.transform.localPosition = Vector3.down;
            b.Ice1 = Node("Ice1", b.transform);
            b.Ice1.AddComponent<SpriteRenderer>();
            b.Ice2 = Node("Ice2", b.transform);
            b.Ice2.AddComponent<SpriteRenderer>();
            // Fill runs last, after the boss's own parts are assigned.
            Placeholder.Fill(b);
            return b.gameObject;
        }

        static GameObject B2()
        {
            B2 b = Boss<B2>("B2", 1500);
            b.Warning = LineWarning("WarningB2", false);
            b.ShieldMask = Shield("ShieldB2");
            Placeholder.Fill(b);
            return b.gameObject;
        }

        static GameObject B3()
        {
            B3 b = Boss<B3>("B3", 1500);
            // Part fills the hammer before Trigger gives it a 0.6 collider.
            b.B3S2 = Part<B3Skill2>("ThorHammer", null, "EnemyTrap");
            Trigger(b.B3S2.gameObject, 0.6f);
            // RotateSpeed is private, so it is set by field name.
            Set(b.B3S2, "RotateSpeed", 4f);
            b.Lighting = Lighting("LightingB3");
            b.Lighting2 = Fx("Lighting2");
            b.LineWarning = LineWarning("LineWarningB3", false);
            // The four maces are handed over as a List<GameObject>.
            Set(b, "Maces", Maces(b.transform));
            Placeholder.Fill(b);
            return b.gameObject;
        }

        static GameObject B3Fixed()
        {
            B3Fixed b = Boss<B3Fixed>("B3Fixed", 1500);
            // Only the hammer's GameObject is kept, so its B3Skill2 is fetched again on the next
            // line.
            b.ThorHammer = Part<B3Skill2>("ThorHammerFixed", null, "EnemyTrap").gameObject;
            Set(b.ThorHammer.GetComponent<B3Skill2>(), "RotateSpeed", 4f);
            b.Lighting = Lighting("LightingB3Fixed");
            b.LineWarning = LineWarning("LineWarningB3Fixed", false);
            Set(b, "Maces", Maces(b.transform));
            Placeholder.Fill(b);
            // Its maces fire from four points around it.
            b.PosFireLU.localPosition = new Vector3(-1, 1);
            b.PosFireLD.localPosition = new Vector3(-1, -1);
            b.PosFireRU.localPosition = new Vector3(1, 1);
            b.PosFireRD.localPosition = new Vector3(1, -1);
            return b.gameObject;
        }

        static GameObject B4()
        {
            B4 b = Boss<B4>("B4", 1500);
            // A 0.3 trap moving at speed 5.
            b.B4S1 = Trigger(Node("B4Skill1", null, "EnemyTrap"), 0.3f).AddComponent<B4Skill1>();
            b.B4S1.Speed = 5;
            b.SuperMan = Mini("SuperMan");
            b.BatMan = Mini("BatMan");
            b.ShieldMask = Shield("ShieldB4");
            // Sets the fields BS1 to BS6, each to a shot moving at speed 4.
            for (int i = 1; i <= 6; i++)
            {
                Set(b, "BS" + i, Shot("BulletB4S" + i, 4));
            }
            // Against ship 4 it turns six lasers with it.
            LaserBeamB4 laser = Part<LaserBeamB4>("LaserB4", null, "EnemyTrap");
            laser.gameObject.AddComponent<LineRenderer>();
            // 1 << 9 is 512, which matches only the ship's layer.
            laser.playerHitLayer = 1 << 9;
            laser.maxLaserSize = 12;
            Set(laser, "TimeLife", 1.5f);
            Set(laser, "LaserWidth", 0.2f);
            Set(laser, "TimeScale", 0.01f);
            // Coming after the loop, this replaces the shot the loop put in BS4 with the laser.
            Set(b, "BS4", laser.gameObject);
            // This is the only warning built with despawn on.
            Set(b, "LineWarning", LineWarning("LineWarningB4", true));
            Set(b, "FxSpawnMiniBoss", Fx("FxSpawnMiniBoss"));
            Placeholder.Fill(b);
            return b.gameObject;
        }

        static GameObject B5()
        {
            B5 b = Boss<B5>("B5", 1500);
            // The two guards differ only in their name and isRight.
            b.ProtectedL = Guard("ProtectedL", false);
            b.ProtectedR = Guard("ProtectedR", true);
            KryptonB5 k = Node("Krypton", null).AddComponent<KryptonB5>();
            k.Shield = Node("Shield", k.transform);
            k.Shield.AddComponent<SpriteRenderer>();
            b.Krypton = k.gameObject;
            // The two lasers are built the same way and differ only in name.
            b.Laser = LaserB5("LaserB5");
            b.Laser2 = LaserB5("LaserB5Long");
            b.Emetter = Fx("Emetter");
            // TimeRevialProtect is set to 6.
            Set(b, "TimeRevialProtect", 6f);
            Placeholder.Fill(b);
            return b.gameObject;
        }

        static GameObject Guard(string name, bool right)
        {
            // Each guard is a 0.8 trigger on the enemy layer with 200 health and two blank
            // sprites.
            GameObject go = Trigger(Node(name, null, "Enemy"), 0.8f);
            go.layer = EnemyLayer;
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<HealthController>().MaxHealth = 200;
            ProtectedB5 p = go.AddComponent<ProtectedB5>();
            p.isRight = right;
            p.Sprites = new[] { new Sprite(), new Sprite() };
            return go;
        }

        static GameObject LaserB5(string name)
        {
            // The LineRenderer sits on a child named Line; the private timing and size values
            // below are set by field name.
            GameObject go = Trigger(Node(name, null, "EnemyTrap"), 0.3f);
            Node("Line", go.transform).AddComponent<LineRenderer>();
            LaserB5 l = go.AddComponent<LaserB5>();
            Set(l, "TimeScaleLaser", 0.02f);
            Set(l, "LaserWidth", 0.3f);
            Set(l, "TimeDespawn", 3f);
            Set(l, "LenghtLaser", 12f);
            return go;
        }

        static GameObject B6()
        {
            B6 b = Boss<B6>("B6", 1500);
            // BoxCol takes the box trigger that Boss already added, rather than a new one.
            b.BoxCol = b.GetComponent<BoxCollider2D>();
            b.WarLine = Node("WarLineB6", null);
            // Both the warning line and the danger marker carry a WarningB6.
            b.WarLine.AddComponent<WarningB6>();
            b.Danger = Node("DangerB6", null);
            b.Danger.AddComponent<WarningB6>();
            B6Virtual v = Trigger(Node("FlashVirtual", null, "EnemyTrap"), 0.8f).AddComponent<B6Virtual>();
            // The skeleton animation sits on a child named Spine.
            Node("Spine", v.transform).AddComponent<Spine.Unity.SkeletonAnimation>();
            b.FlashVirtual = v.gameObject;
            // The lightning effect is made a 1-unit trigger and retagged EnemyTrap, so it hurts on
            // contact.
            b.Fx_Lighting = Trigger(Fx("Fx_LightingB6"), 1f);
            b.Fx_Lighting.tag = "EnemyTrap";
            b.Fx_Spawn = Fx("Fx_SpawnB6");
            b.Fx_Start = Fx("Fx_StartB6");
            Placeholder.Fill(b);
            return b.gameObject;
        }

        static GameObject B7()
        {
            B7 b = Boss<B7>("B7", 1500);
            b.BoxCol = b.GetComponent<BoxCollider2D>();
            // B7 carries a polygon trigger in addition to the box one from Boss.
            b.PolyCol = b.gameObject.AddComponent<PolygonCollider2D>();
            b.PolyCol.isTrigger = true;
            b.BulletS2_1 = Dollar("Dola1");
            b.BulletS2_2 = Dollar("Dola2");
            b.BulletS2_3 = Dollar("Dola3");
            // Each of these is a separate mini boss built by Mini.
            b.E12 = Mini("E12").gameObject;
            b.E13 = Mini("E13").gameObject;
            b.E14 = Mini("E14").gameObject;
            b.Fx_Dola1 = Fx("Fx_Dola1");
            b.Fx_Dola2 = Fx("Fx_Dola2");
            // A speed of 0 means this shot stays where it is spawned.
            b.Fx_Skill2 = Shot("Fx_Skill2B7", 0);
            b.Fx_Skill3 = Fx("Fx_Skill3B7");
            b.Darts = Shot("DartsB7", 6);
            // The rocket is a 0.3 trap moving at 1.5.
            B7Rocket r = Trigger(Node("RocketB7", null, "EnemyTrap"), 0.3f).AddComponent<B7Rocket>();
            r.Speed = 1.5f;
            b.Rocket = r.gameObject;
            Placeholder.Fill(b);
            return b.gameObject;
        }

        static GameObject Dollar(string name)
        {
            // Each dollar is a 0.4 trap moving at speed 4.
            GameObject go = Trigger(Node(name, null, "EnemyTrap"), 0.4f);
            go.AddComponent<B7_Skill2>().Speed = 4;
            return go;
        }
    }
}
