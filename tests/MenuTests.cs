/*
 * The start shows Home, Home's buttons open their pages and back returns, and the
 * settings page: toggles, credits, remove ads, and the hold that opens the gift-code page.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : GameTest
{
    static Setting Settings => Scene.PageOf(Page.Setting).GetComponent<Setting>();

    /// <summary>
    /// Reads the script that the test needs from the page's root object.
    /// </summary>
    static T PageScript<T>(Page page) where T : Component => Scene.PageOf(page).GetComponent<T>();

    [Fact]
    public void StartShowsHomeWithMusicAndTheCurtainLifts()
    {
        // Builds without Start's one-second run, so after a single frame the loading curtain is
        // still up.
        Scene.Build();
        Engine.Frame();
        Assert.True(Scene.UI.Loading.gameObject.activeSelf);

        // Four seconds give the curtain time to lift and Home time to show.
        Run(4f);

        Assert.False(Scene.UI.Loading.gameObject.activeSelf);
        Assert.Equal("PanelHome", Scene.Shown());
        // Only Home may be active among the listed pages; the object named Overlay is left out of
        // the count.
        Assert.Equal(1, Scene.UI.ListUI.Count(p => p.activeSelf && p.name != "Overlay"));
        Assert.False(Scene.UI.DebugPage.gameObject.activeSelf);
        AudioSource music = SoundController.Instance.BackgroundSound;
        Assert.True(music.isPlaying);
        Assert.Same(SoundController.Instance.Menu.Clip, music.clip);
        // A first start saves 100 coins; DebugTests and LevelTests add to this amount.
        Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void EachHomeButtonOpensItsPageAndBackReturns()
    {
        Start();
        Home home = Home.Instance;
        // Each call pairs a Home action with the page it should open and that page's own way back.
        OpenAndBack(home.SettingUI, Page.Setting, () => Settings.BtnCloseClick());
        OpenAndBack(home.ShopUI, Page.Shop, () => PageScript<ShopControllerNew>(Page.Shop).ShowPanelHome());
        OpenAndBack(home.Play, Page.Map, () => PageScript<ArcadeMapPage>(Page.Map).GoHome());
        OpenAndBack(home.CoinPackUI, Page.CoinPackage, () => PageScript<CoinPackage>(Page.CoinPackage).GoHome());
        OpenAndBack(home.Quest, Page.Quest, () => PageScript<QuestManager>(Page.Quest).CloseClick());
    }

    /// <summary>
    /// Runs one second after opening and again after going back so the transitions finish. It
    /// checks that the page replaced Home and that the back action hid it again.
    /// </summary>
    static void OpenAndBack(Action open, Page page, Action back)
    {
        open();
        Run(1f);
        Assert.Equal(Scene.PageOf(page).name, Scene.Shown());
        Assert.False(Scene.PageOf(Page.Home).activeSelf);
        back();
        Run(1f);
        Assert.Equal("PanelHome", Scene.Shown());
        Assert.False(Scene.PageOf(page).activeSelf);
    }

    [Fact]
    public void SecondTapWhileChangingIsIgnored()
    {
        Start();

        // Both taps come before any frame runs: the second one arrives while the settings change
        // is still in progress and is ignored.
        Home.Instance.SettingUI();
        Home.Instance.Quest();
        Run(1f);

        Assert.Equal("PanelSetting", Scene.Shown());
        Assert.False(Scene.PageOf(Page.Quest).activeSelf);
    }

    [Fact]
    public void SettingsTogglesMusicSoundAndControlMode()
    {
        Setting setting = OpenSettings();
        AudioSource music = SoundController.Instance.BackgroundSound;

        // Muting sets the music volume to 0. The second click restores volume 1, and the music is
        // still playing.
        setting.BtnMusicClick();
        Assert.Equal(0f, music.volume);
        setting.BtnMusicClick();
        Assert.True(music.isPlaying);
        Assert.Equal(1f, music.volume);

        // A button sound is played first, so muting has spawned sounds to clear.
        SoundController.Instance.SoundButtonClick();
        setting.BtnSoundClick();
        Assert.False(SoundController.Instance.OnSound);
        Assert.Empty(SoundController.Instance.Spawns);
        setting.BtnSoundClick();
        Assert.True(SoundController.Instance.OnSound);
        Assert.NotEmpty(SoundController.Instance.Spawns);

        // The saved value and the static flag are opposites: saved 0 goes with ControlMode true,
        // saved 1 with false.
        setting.BtnControllClick();
        Assert.Equal(0, PlayerPrefs.GetInt("ControlMode"));
        Assert.True(Setting.ControlMode);
        setting.BtnControllClick();
        Assert.Equal(1, PlayerPrefs.GetInt("ControlMode"));
        Assert.False(Setting.ControlMode);
    }

    [Fact]
    public void CreditsOpenAndBackReturnsToSettings()
    {
        Setting setting = OpenSettings();

        // Credits take the place of Settings, and BackClick swaps them back within 0.1 s.
        setting.BtnCreaditsClick();
        Assert.True(Scene.UI.PanelCreatedit.activeSelf);
        Assert.False(setting.gameObject.activeSelf);

        Scene.UI.PanelCreatedit.GetComponent<CreaditPanel>().BackClick();
        Run(0.1f);
        Assert.False(Scene.UI.PanelCreatedit.activeSelf);
        Assert.True(setting.gameObject.activeSelf);
    }

    [Fact]
    public void RemoveAdsUnpaidSavesNothingAndACompletedPurchaseSavesTheKey()
    {
        Setting setting = OpenSettings();

        // A click whose purchase never completes saves nothing, even after 0.5 s.
        setting.BtnRemoveAdsClick();
        Run(0.5f);
        Assert.False(PlayerPrefs.HasKey("cat2.removeads"));

        setting.BtnRemoveAdsClick();
        Product product = new Product(new ProductDefinition("cat2.removeads", "cat2.removeads", ProductType.NonConsumable));
        // Completes the purchase as the store's callback would; the key is saved with the product
        // id as its value.
        UnityIap.Instance.ProcessPurchase(new PurchaseEventArgs(product));
        Assert.Equal("cat2.removeads", PlayerPrefs.GetString("cat2.removeads"));
    }

    [Fact]
    public void HoldingThePanelOverTwoSecondsOpensTheGiftCodePage()
    {
        Setting setting = OpenSettings();
        GameObject gift = Scene.UI.GiftCodePage.gameObject;

        // The first hold lasts 1.5 s and is released, which resets it. The second hold is also
        // checked at 1.5 s and fails, then opens the page at 2.5 s, which is over two seconds.
        setting.OnPointerDown(null);
        Run(1.5f);
        setting.OnPointerUp(null);
        setting.OnPointerDown(null);
        Run(1.5f);
        Assert.False(gift.activeSelf);

        Run(1f);
        Assert.True(gift.activeSelf);
    }

    /// <summary>
    /// Starts the game, opens Settings from Home and waits 0.5 s for the page to show.
    /// </summary>
    Setting OpenSettings()
    {
        Start();
        Home.Instance.SettingUI();
        Run(0.5f);
        return Settings;
    }
}
