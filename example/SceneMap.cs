/*
 * The scene's part for the level map and ship select: the Map page with its level items, the
 * ship select page with its two carousels, and the ship and drone prefabs that the launch spawns.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    public const int MapLevels = 50;

    static partial void WireMap()
    {
        WireMapPage();
        WireSelectShip();
        DataManager data = Root<DataManager>();
        data.ArrPlayer = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            data.ArrPlayer[i] = Ship(i);
        }
        // Drone slots 0..7 as the shop and the rewards number them (slot 6 sits on the ship).
        Type[] drones = { typeof(D1), typeof(D2), typeof(D3), typeof(D4), typeof(D6), typeof(D8), typeof(D9), typeof(D10) };
        data.ArrDrones = Array.ConvertAll(drones, DronePrefab);

        // The ship waits below the screen until a launch flies it in.
        Player.transform.position = Vector3.down * 8;
    }

    static void WireMapPage()
    {
        ArcadeMapPage map = PageOf(global::Page.Map).GetComponent<ArcadeMapPage>();
        RectTransform content = Make<RectTransform>("Content", map.ScrollRect.transform);
        content.sizeDelta = new Vector2(1080, MapLevels * 250 + 1280);
        content.gameObject.SetActive(true);
        map.Contain = content;
        map.ScrollRect.content = content;
        map.Items = new List<LevelItemUI>();
        for (int level = 1; level <= MapLevels; level++)
        {
            LevelItemUI item = Make<LevelItemUI>("Level" + level, content);
            item.gameObject.AddComponent<Image>();
            item.img2.gameObject.AddComponent<Animation>();
            item.Font = new[] { new TMP_FontAsset(), new TMP_FontAsset(), new TMP_FontAsset() };
            item.Level = level;
            item.IsBoss = level % 7 == 0;
            ((RectTransform)item.transform).anchoredPosition = new Vector2(0, level * 250);
            item.gameObject.SetActive(true);
            map.Items.Add(item);
        }
        // The page's buttons call its handlers, as the editor wires them.
        Child(map.transform, "HomeObj").gameObject.AddComponent<Button>().onClick.AddListener(map.GoHome);
        Child(map.transform, "EndlessObj").gameObject.AddComponent<Button>().onClick.AddListener(map.Endless);
        map.BtnBuyCoin.onClick.AddListener(map.BuyCoin);
    }

    static void WireSelectShip()
    {
        SelectShipNew select = PageOf(global::Page.SelectShip).GetComponent<SelectShipNew>();
        select.ScrollLoopC = Carousel("Ships", 6, select.transform);
        select.ScrollLoopD = Carousel("Drones", 8, select.transform);
        select.ArrCat = Children("ShipPreview", select.transform, 6);
        select.ArrDrone = Children("DronePreview", select.transform, 8);
        select.BtnPlay = UiButton("BtnPlay", select.transform);
        select.BtnShop = UiButton("BtnShop", select.transform);
        UiButton("BtnClose", select.transform).onClick.AddListener(select.CloseClick);
    }

    // The child of that name (the placeholders are named after their fields).
    public static Transform Child(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                return child;
            }
        }
        return null;
    }

    static Button UiButton(string name, Transform parent)
    {
        Button button = Make<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        button.gameObject.SetActive(true);
        return button;
    }

    // A ship: a Spine body (with its mesh) that the player carries; ship 6 also swings a sword.
    static GameObject Ship(int index)
    {
        GameObject ship = Make<Transform>("S" + (index + 1), Engine.PrefabRoot).gameObject;
        GameObject body = new GameObject("Body");
        body.transform.SetParent(ship.transform, false);
        body.AddComponent<MeshRenderer>();
        body.AddComponent<SkeletonAnimation>();
        if (index == 5)
        {
            PlayerSword sword = Make<PlayerSword>("Sword", ship.transform);
            // The slash reaches over the ship's front.
            BoxCollider2D reach = sword.gameObject.AddComponent<BoxCollider2D>();
            reach.isTrigger = true;
            reach.size = new Vector2(4f, 6f);
            reach.offset = new Vector2(0f, 3.5f);
            sword.BulletConfig = Config(60, 1.333f);
            sword.gameObject.SetActive(true);
        }
        ship.SetActive(true);
        return ship;
    }

    // A drone: its script (fire point filled in), a Spine body for those that animate.
    static GameObject DronePrefab(Type script)
    {
        GameObject drone = new GameObject(script.Name);
        drone.SetActive(false);
        drone.tag = "Drone";
        drone.transform.SetParent(Engine.PrefabRoot, false);
        Drone d = (Drone)drone.AddComponent(script);
        Placeholder.Fill(d);
        d.PosFire.transform.localPosition = Vector3.up * 0.5f;
        d.FireRate = 0.5f;
        if (d is D2)
        {
            JsonUtility.FromJsonOverwrite("{\"DelaySpawn\":0.05,\"Angle\":10,\"NumberBulletOfTurn\":3}", d);
        }
        if (d is D8 || d is D10)
        {
            new GameObject("Body").AddComponent<SkeletonAnimation>().transform.SetParent(drone.transform, false);
        }
        drone.SetActive(true);
        return drone;
    }

    // Damage for ship levels 1 to 10 and the time between shots.
    static BulletConfig Config(int damage, float rate)
    {
        BulletConfig config = ScriptableObject.CreateInstance<BulletConfig>();
        config.Damage = new int[10];
        for (int i = 0; i < 10; i++)
        {
            config.Damage[i] = damage + i;
        }
        config.FireRate = new[] { rate };
        return config;
    }
}
