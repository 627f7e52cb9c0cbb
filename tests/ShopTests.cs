/*
 * The shop: upgrading a ship and buying a drone with coins, the not-enough-coins popup, and coin
 * packs through the store, which answers unpaid unless the test completes the purchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
    // Starts the game with these coins and opens the shop from Home.
    ShopControllerNew OpenShop(int coins)
    {
        Start();
        PlayerPrefs.SetInt("Coin", coins);
        Home.Instance.ShopUI();
        Run(1f);
        Assert.Equal("PanelShop", Scene.Shown());
        return Scene.PageOf(Page.Shop).GetComponent<ShopControllerNew>();
    }

    [Fact]
    public void UpgradeTakesTheLevelsPriceAndRaisesTheShip()
    {
        ShopControllerNew shop = OpenShop(600);

        shop.BtnUpgrade.onClick.Invoke();

        Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(2, GameData.Instance.PiDatas.ShipInfos[0].Level);
        Assert.Contains("\"Level\":2", PlayerPrefs.GetString("ShipData"));
        Assert.Equal(1, GameData.DataAchievements.ArrayAchievements[10]);
        Assert.Equal("1000", shop.TxtCostUp.text);
    }

    [Fact]
    public void AShipUpgradesToLevelTenEvenAfterItIsFocusedAgainAtLevelNine()
    {
        ShopControllerNew shop = OpenShop(100000);
        for (int i = 0; i < 8; i++)
        {
            shop.BtnUpgrade.onClick.Invoke();
        }
        Swipe(shop.ScrollLoopC, -500);
        Swipe(shop.ScrollLoopC, 500);

        Assert.Equal(9, GameData.Instance.PiDatas.ShipInfos[0].Level);
        Assert.True(shop.BtnUpgrade.gameObject.activeInHierarchy);
        Assert.False(shop.ImgMaxlv.activeSelf);
        shop.BtnUpgrade.onClick.Invoke();
        Assert.Equal(10, GameData.Instance.PiDatas.ShipInfos[0].Level);
        Assert.False(shop.BtnUpgrade.gameObject.activeSelf);
        Assert.True(shop.ImgMaxlv.activeSelf);
    }

    [Fact]
    public void AnOwnedShipShowsOnlyItsUpgradeAShipForSaleOnlyItsBuyButtons()
    {
        ShopControllerNew shop = OpenShop(0);
        Assert.True(shop.BtnUpgrade.gameObject.activeInHierarchy);
        Assert.False(shop.BtnBuyCoinS.gameObject.activeInHierarchy);
        Assert.False(shop.BtnbuyDolaS.gameObject.activeInHierarchy);

        for (int i = 0; i < 3; i++) // to ship 4, for sale at the start
        {
            Swipe(shop.ScrollLoopC, -500);
        }

        Assert.Equal(3, shop.ScrollLoopC.CurIndex);
        Assert.False(shop.BtnUpgrade.gameObject.activeInHierarchy);
        Assert.True(shop.BtnBuyCoinS.gameObject.activeInHierarchy);
        Assert.True(shop.BtnbuyDolaS.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TooFewCoinsOpensThePopupWhoseBuyLeadsToThePacksAndBack()
    {
        ShopControllerNew shop = OpenShop(499);

        shop.BtnUpgrade.onClick.Invoke();
        Run(0.1f);

        Assert.Equal(499, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, GameData.Instance.PiDatas.ShipInfos[0].Level);
        Assert.Equal("PopupBuyCoin", Scene.Shown());

        Scene.UI.ListUI[14].GetComponent<BuyCoinPU>().BtnBuy.onClick.Invoke();
        Run(0.1f);
        Assert.Equal("PanelCoinPackage", Scene.Shown());
        Assert.False(shop.gameObject.activeSelf);

        Scene.PageOf(Page.CoinPackage).GetComponent<CoinPackage>().BtnClose.onClick.Invoke();
        Run(0.1f);
        Assert.Equal("PanelShop", Scene.Shown());
    }

    [Fact]
    public void BuyingADroneWithCoinsAsksThenTakesItsCost()
    {
        ShopControllerNew shop = OpenShop(3000);
        shop.BtnDrone.onClick.Invoke();
        Run(1f);
        Swipe(shop.ScrollLoopD, -500);

        shop.BtnBuyCoinD.onClick.Invoke();
        Run(0.1f);
        Assert.Equal(3000, PlayerPrefs.GetInt("Coin"));
        shop.PuDefineBuyDrone.BtnYes.onClick.Invoke();

        Assert.Equal(1000, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(3, PlayerPrefs.GetInt("Dro2"));
        Assert.Equal(1, GameData.DataAchievements.ArrayAchievements[8]);
        Assert.False(shop.PuDefineBuyDrone.gameObject.activeSelf);
        Assert.True(shop.ImgOwnerDrone.activeSelf);
    }

    [Fact]
    public void CoinPackUnpaidGrantsNothingAndCompletedGrantsItsCoinsOnce()
    {
        Start();
        Home.Instance.CoinPackUI();
        Run(0.5f);
        CoinPackage packs = Scene.PageOf(Page.CoinPackage).GetComponent<CoinPackage>();

        packs.Package1();
        Run(0.5f);
        Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
        Assert.False(UnityIap.Instance.IsRequesting);

        packs.Package1();
        Product pack = new Product(new ProductDefinition("cat.coinpack1", "cat.coinpack1", ProductType.NonConsumable));
        UnityIap.Instance.ProcessPurchase(new PurchaseEventArgs(pack));
        Run(1.5f);

        Assert.Equal(2100, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("2100", packs.TxtCoin.text);
    }
}
