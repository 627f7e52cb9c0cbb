/*
 * The shop's part of the scene: the ship and drone shop with its configs, carousels and buy popups,
 * the coin packs page and the not-enough-coins popup. Buttons get the listeners the editor would set.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    static readonly int[] ShipCost = { 0, 0, 0, 10000, 20000, 30000 };
    static readonly string[] ShipPrice = { "", "", "", "$1.99", "$2.99", "$4.99" };

    static partial void WireShop()
    {
        ShopControllerNew shop = PageOf(global::Page.Shop).GetComponent<ShopControllerNew>();
        Transform t = shop.transform;
        shop.ShopPlayerDatas = new PlayerConfigShop[6];
        for (int i = 0; i < 6; i++)
        {
            PlayerConfigShop c = ShopConfig("Ship" + (i + 1), ShipCost[i], ShipPrice[i]);
            c.Name = (PlayerName)i;
            c.CoinUpdare = new int[10];
            for (int lv = 0; lv < 10; lv++)
            {
                c.CoinUpdare[lv] = 500 * (lv + 1) * (i + 1);
            }
            shop.ShopPlayerDatas[i] = c;
        }
        shop.ShopDroneDatas = new PlayerConfigShop[8];
        for (int i = 0; i < 8; i++)
        {
            shop.ShopDroneDatas[i] = ShopConfig("Drone" + (i + 1), i == 0 ? 0 : 1000 * (i + 1), i == 0 ? "" : "$0.99");
        }
        shop.ScrollLoopC = Carousel("ScrollLoopC", 6, t);
        shop.ScrollLoopD = Carousel("ScrollLoopD", 8, t);
        shop.ArrCat = Children("Cats", t, 6);
        shop.ArrDrone = Children("Drones", t, 8);
        shop.ImgTriangle = Children("Triangles", t, 6);
        shop.ImgUpgrade = Children("Levels", shop.UpgradeObj, 10);
        shop.PuDefineBuyShip = Make<PopupDefineBuy>("PuDefineBuyShip", t);
        shop.PuDefineBuyDrone = Make<PopupDefineBuy>("PuDefineBuyDrone", t);
        // The ship's buy buttons show only while it is for sale, its upgrade only once it is owned.
        foreach (Component c in new Component[] { shop.BtnBuyCoinS, shop.BtnbuyDolaS, shop.TxtCoinS, shop.TxtDolaS })
        {
            c.transform.SetParent(shop.LockObj.transform, false);
        }
        shop.BtnUpgrade.transform.SetParent(shop.UnlockObj.transform, false);
        shop.BtnShip.onClick.AddListener(shop.ShipUI);
        shop.BtnDrone.onClick.AddListener(shop.DoneUI);

        CoinPackage packs = PageOf(global::Page.CoinPackage).GetComponent<CoinPackage>();
        packs.BtnClose.onClick.AddListener(packs.GoHome);
    }

    static PlayerConfigShop ShopConfig(string name, int coin, string price)
    {
        PlayerConfigShop c = ScriptableObject.CreateInstance<PlayerConfigShop>();
        c.name = name;
        c.CostCoin = coin;
        c.CostDola = price;
        return c;
    }
}
