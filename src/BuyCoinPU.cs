/*
 * Popup offering more coins: Buy plays the click sound, switches to the coin package page, and
 * hides the shop, the daily jackpot page and the popup itself. Later only plays the click and
 * hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCoinPU : MonoBehaviour
{
    public Button BtnBuy;
    public Button BtnLater;

    private void Start()
    {
        BtnBuy.onClick.AddListener(BuyCoin);
        BtnLater.onClick.AddListener(Later);
    }

    private void BuyCoin()
    {
        SoundController.Instance.SoundButtonClick();
        UIManager.Instance.ActiveUI(Page.CoinPackage, 0f, gameObject);
        UIManager.Instance.ListUI[(int)Page.CoinPackage].SetActive(true);
        UIManager.Instance.ListUI[(int)Page.Shop].SetActive(false);
        
        UIManager.Instance.ListUI[(int)Page.DailyJackpot].SetActive(false);
        gameObject.SetActive(false);
    }

    private void Later()
    {
        SoundController.Instance.SoundButtonClick();
        gameObject.SetActive(false);
    }
}
