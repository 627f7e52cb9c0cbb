/*
 * The lucky spin's part of the scene: the jackpot page with its reel (five symbols J1..J5), the
 * reward picture, the free-spin countdown they share with the spin button on Home.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    static partial void WireSpin()
    {
        // One countdown for the page and the Home button; it sits outside the pages so it ticks on.
        LocalCountDown clock = Make<LocalCountDown>("SpinClock");

        XengController spin = PageOf(global::Page.DailyJackpot).GetComponent<XengController>();
        spin._countDown = clock;
        XengScroll reel = Make<XengScroll>("Scroll", spin.ScrollsContain);
        reel.ItemPefab = Make<Image>("Item", reel.transform).gameObject;
        reel.ItemPefab.SetActive(true);
        for (int i = 1; i <= 5; i++)
        {
            reel.Sprites.Add(new Sprite { name = "J" + i });
        }
        reel.gameObject.SetActive(true);
        spin.ScrollPrefab = reel.gameObject;
        spin.BtnVideo.gameObject.AddComponent<Image>();
        Make<Image>("Icon", spin.BtnVideo.transform).gameObject.SetActive(true);
        Make<RewardCoinSpin>("RewardCoinSpin", spin.transform).gameObject.SetActive(true);
        spin.BtnDolar.onClick.AddListener(spin.ButtonDolarClick);
        spin.BtnVideo.onClick.AddListener(spin.ButtonVideoClick);
        spin.BtnClose.onClick.AddListener(spin.CloseJackpot);

        SpinCountDown button = Make<SpinCountDown>("SpinCountDown", PageOf(global::Page.Home).transform);
        button._countDown = clock;
        button.gameObject.SetActive(true);
    }
}
