/*
 * The lucky spin: the free spin and its countdown, the coin spin and the video spin, paid by the
 * rule for the symbols the reels stopped on (the videos come through API's ad managers).
 */
using UnityEngine;
using Xunit;

public class SpinTests : GameTest
{
    XengController spin;

    // Starts the game with these coins and opens the spin page with Home's spin button.
    void OpenSpin(int coins)
    {
        Start();
        PlayerPrefs.SetInt("Coin", coins);
        Scene.PageOf(Page.Home).GetComponentInChildren<SpinCountDown>().Btn.onClick.Invoke();
        Run(0.5f);
        Assert.Equal("PanelJackpot", Scene.Shown());
        spin = Scene.PageOf(Page.DailyJackpot).GetComponent<XengController>();
    }

    XengScroll Reel(int i)
    {
        return spin.ScrollsContain.GetChild(i).GetComponent<XengScroll>();
    }

    bool Spinning()
    {
        return Reel(0).IsRuning || Reel(1).IsRuning || Reel(2).IsRuning;
    }

    // The coins the symbols that came up pay: three different 100, a pair 500, a triple 2000, or
    // for J1 and J2 triples a drone or ship and no coins.
    int Pay()
    {
        string a = Reel(0).Result, b = Reel(1).Result, c = Reel(2).Result;
        Assert.All(new[] { a, b, c }, r => Assert.Matches("^J[1-5]$", r));
        if (a != b && a != c && b != c)
        {
            return 100;
        }
        if (a != b || b != c)
        {
            return 500;
        }
        return a == "J1" || a == "J2" ? 0 : 2000;
    }

    [Fact]
    public void FreeSpinPaysByTheSymbolsAndRestartsTheCountdown()
    {
        OpenSpin(100);

        spin.BtnSpine.onClick.Invoke();
        Run(1f);
        Assert.True(Spinning());
        Run(3.5f);
        Assert.False(Spinning());
        int pay = Pay();
        spin.Back();
        Run(1.5f);

        Assert.Equal(100 + pay, PlayerPrefs.GetInt("Coin"));
        if (pay == 0)
        {
            Assert.Equal(3, PlayerPrefs.GetInt(Reel(0).Result == "J1" ? "Dro2" : "Ship4"));
        }
        Assert.False(spin._countDown.Done);

        spin.BtnSpine.onClick.Invoke();
        Run(1f);
        Assert.False(Spinning());
        Assert.Equal(100 + pay, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void CoinSpinTakes500AndIsRefusedWith499()
    {
        OpenSpin(500);

        spin.BtnDolar.onClick.Invoke();
        Run(1f);
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.True(Spinning());
        Run(3.5f);

        PlayerPrefs.SetInt("Coin", 499);
        spin.BtnDolar.onClick.Invoke();
        Run(1f);
        Assert.False(Spinning());
        Assert.Equal(499, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("PopupBuyCoin", Scene.Shown());
    }

    // A player's press: a button that is not interactable takes none.
    static void Press(UnityEngine.UI.Button button)
    {
        if (button.interactable)
        {
            button.onClick.Invoke();
        }
    }

    [Fact]
    public void CoinAndVideoButtonsTakeNoPressWhileTheReelsSpin()
    {
        OpenSpin(1000);

        Press(spin.BtnDolar);
        Run(1f);
        Press(spin.BtnDolar);
        Press(spin.BtnVideo);
        Run(1f);
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(0, PlayerPrefs.GetInt("NumVideo"));
        Run(2.5f);
        Assert.False(Spinning());

        Press(spin.BtnVideo);
        Run(1f);
        Assert.True(Spinning());
        Press(spin.BtnDolar);
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void VideoSpinRunsAfterTheRewardedVideoAndAThirdIsRefused()
    {
        OpenSpin(100);

        for (int n = 1; n <= 2; n++)
        {
            spin.BtnVideo.onClick.Invoke();
            Run(1f);
            Assert.True(Spinning());
            Assert.Equal(n, PlayerPrefs.GetInt("NumVideo"));
            Run(3.5f);
        }

        spin.BtnVideo.onClick.Invoke();
        Run(1f);
        Assert.False(Spinning());
        Assert.Equal(2, PlayerPrefs.GetInt("NumVideo"));
        Assert.True(spin._countDown.Done);
    }
}
