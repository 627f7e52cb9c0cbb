/*
 * The engine's part for the game's one scene: builds its objects in code with the game's own
 * components, sets the references the start needs, and leaves the rest as blank placeholders.
 * Each job's wiring lives in a partial file beside this one.
 */
using System.Collections.Generic;
using System.Reflection;
using Com.LuisPedroFonseca.ProCamera2D;
using PathologicalGames;
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Scene
{
    /// <summary>
    /// Parent of every page made by Page. Build assigns it before its first Page call, so a page
    /// made earlier would have no parent and would land in roots instead.
    /// </summary>
    public static Transform Canvas;
    public static UIManager UI;
    public static GameObject Player;

    /// <summary>
    /// Parentless objects made by Make, in creation order. Root&lt;T&gt; searches this list and
    /// Build's last loop activates each entry. Clearing it at the start of Build means a second
    /// Build searches and wakes only its own objects.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Only an object made with no parent is recorded in roots. Anything made under Canvas or the
    /// prefab root is therefore neither found by Root&lt;T&gt; nor activated by Build's final loop.
    /// </summary>
    public static T Make<T>(string name, Transform parent = null) where T : Component
    {
        T c = Placeholder.Make<T>(name, parent);
        if (parent == null)
        {
            roots.Add(c.gameObject);
        }
        return c;
    }

    /// <summary>
    /// Depends on Canvas, so it is valid only once Build has assigned it.
    /// </summary>
    public static T Page<T>(string name) where T : Component
    {
        return Make<T>(name, Canvas);
    }

    // Builds the scene and wakes it; the first frame runs the Start methods.
    public static void Build()
    {
        roots.Clear();
        // The MainCamera tag is what Camera.main looks up.
        Make<Camera>("Main Camera").tag = "MainCamera";
        Make<EventSystem>("EventSystem");
        Make<ProCamera2DShake>("Shake");

        Make<GameManager>("GameManager");
        Make<GameData>("GameData");
        Make<DataManager>("DataManager");
        Make<SoundController>("SoundController");
        Make<UnityIap>("UnityIap");
        Make<API>("API");
        Make<PoolManagerController>("PoolManager");
        Make<EffectManager>("EffectManager").tag = "EffectManager";
        Make<BulletManager>("BulletManager").tag = "BulletManager";
        Make<ItemManager>("ItemManager");
        Make<TrapManager>("TrapManager").tag = "Trap";
        Make<EnemyManager>("EnemyManager").tag = "EnemyManager";
        Make<GiftBoxPrefabs>("GiftBoxPrefabs");
        Make<SpawnDrone>("SpawnDrone");
        Make<BackgroundScroll>("Background");
        Make<UnlockDrone>("UnlockDrone");
        Make<StartAppBackPlugin>("StartAppBack");

        // The player is made before GameObjectManager and LevelManager so each can be handed the
        // same object right away.
        PlayerController player = Make<PlayerController>("Player");
        Player = player.gameObject;
        Player.tag = "Player";
        Player.AddComponent<HealthController>();
        Player.AddComponent<BoxCollider2D>();
        Player.AddComponent<Rigidbody2D>();
        Make<GameObjectManager>("GameObjectManager").Player = Player;
        LevelManager level = Make<LevelManager>("LevelManager");
        level.Player = Player;

        // Canvas has to exist before the first Page call below. UIManager comes after it and is
        // itself a parentless root.
        Canvas = Make<RectTransform>("Canvas");
        UI = Make<UIManager>("UIManager");
        // PageOf reads this array by the numeric value of a Page, so each entry's position is the
        // number that finds it. Shown also walks it in this order.
        UI.ListUI = new GameObject[]
        {
            Page<Victory>("PanelVictory").gameObject,
            Page<GameOver>("PanelGameOver").gameObject,
            Page<Revive>("PanelRevive").gameObject,
            Page<GamePlay>("PanelGamePlay").gameObject,
            Page<Home>("PanelHome").gameObject,
            Page<Setting>("PanelSetting").gameObject,
            Page<Pause>("PanelPause").gameObject,
            Page<ShopControllerNew>("PanelShop").gameObject,
            Page<ArcadeMapPage>("PanelMap").gameObject,
            Page<CoinPackage>("PanelCoinPackage").gameObject,
            Page<SelectShipNew>("PanelSelectShip").gameObject,
            Page<QuestManager>("PanelQuest").gameObject,
            Page<XengController>("PanelJackpot").gameObject,
            Page<RectTransform>("Overlay").gameObject,
            Page<BuyCoinPU>("PopupBuyCoin").gameObject
        };
        // These four pages are kept outside ListUI, so PageOf cannot reach them and Shown never
        // reports them.
        UI.Loading = Page<LoadingController>("Loading");
        UI.DebugPage = Page<DebugPage>("DebugPage");
        UI.GiftCodePage = Page<GiftCodePage>("GiftCodePage");
        UI.PanelCreatedit = Page<CreaditPanel>("PanelCredits").gameObject;

        // The wiring runs once every root exists, because it finds managers through Root<T>, and
        // before anything is activated. A partial method that no file implements is removed by the
        // compiler along with its call.
        WireMenus();
        WireMap();
        WireGameplay();
        WireShop();
        WireQuest();
        WireSpin();
        WirePlay();
        WireBosses();

        // Activation follows creation order, so the managers near the top wake before the player
        // and the UI.
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
        Player.SetActive(true);
    }

    // A scene object made by the start, found among the top-level objects (they are not awake yet).
    static T Root<T>() where T : Component
    {
        // Find returns the first root that has a T, so if two roots carry one, the earlier-made
        // one wins. If no root has a T, Find returns null and the second GetComponent throws.
        return roots.Find(r => r.GetComponent<T>() != null).GetComponent<T>();
    }

    // A carousel whose children each hold an icon (child 0) and a lock overlay (child 1).
    static ScrollLoop Carousel(string name, int count, Transform parent)
    {
        // Icon is created before Lock in each slot, which is what makes Icon child 0 and Lock
        // child 1.
        ScrollLoop scroll = Make<ScrollLoop>(name, parent);
        for (int i = 0; i < count; i++)
        {
            Transform slot = new GameObject(name + i).transform;
            slot.SetParent(scroll.transform, false);
            new GameObject("Icon").transform.SetParent(slot, false);
            new GameObject("Lock").transform.SetParent(slot, false);
        }
        // The carousel is activated only after its slots exist, so whatever it does on waking
        // already sees them.
        scroll.gameObject.SetActive(true);
        return scroll;
    }

    // count active children of parent, named name1, name2 ...
    static GameObject[] Children(string name, Transform parent, int count)
    {
        // Numbering starts at 1: a count of 3 under the name "Item" gives Item1, Item2 and Item3.
        GameObject[] items = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            items[i] = new GameObject(name + (i + 1));
            items[i].transform.SetParent(parent, false);
        }
        return items;
    }

    // A private serialized field, as the editor reads and sets it.
    static T Field<T>(object o, string field)
    {
        // If the field is missing, FieldOf returns null and this throws. A field of a different
        // type makes the cast throw.
        return (T)FieldOf(o, field).GetValue(o);
    }

    static void Set(object o, string field, object value)
    {
        FieldOf(o, field).SetValue(o, value);
    }

    static FieldInfo FieldOf(object o, string field)
    {
        // Public fields come from the runtime type and its bases, but reflection returns private
        // fields only from the runtime type itself, not from its base classes.
        return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }

    public static GameObject PageOf(Page page)
    {
        // The cast turns the Page value into its index in ListUI.
        return UI.ListUI[(int)page];
    }

    // The page a player sees: the last active one in Page order.
    public static string Shown()
    {
        // "none" is returned when no listed page is active.
        string shown = "none";
        foreach (GameObject page in UI.ListUI)
        {
            // The Overlay layer is skipped. Because later entries overwrite earlier ones, a Home
            // page and a Setting page active together report PanelSetting.
            if (page.activeInHierarchy && page.name != "Overlay")
            {
                shown = page.name;
            }
        }
        return shown;
    }

    /// <summary>
    /// Each wiring step is implemented in its own partial file and runs in the order Build calls
    /// them.
    /// </summary>
    static partial void WireMenus();
    static partial void WireMap();
    static partial void WireGameplay();
    static partial void WireShop();
    static partial void WireQuest();
    static partial void WireSpin();
    static partial void WirePlay();
    static partial void WireBosses();
}
