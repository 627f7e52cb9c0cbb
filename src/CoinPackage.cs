/*
 * Coin store page that shows the saved coin balance and sells four fixed coin packs through the
 * in-app purchase wrapper. Each pack method plays a click and starts a purchase for its key in
 * UnityIapKey.CoinPack. Only in the success callback does it log an analytics event, add the
 * pack's coins to the "Coin" PlayerPrefs value and count the label up to the new total. GoHome
 * picks the page to return to from GameManager's StateUIs.
 */
using DG.Tweening;
using Firebase.Analytics;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class CoinPackage : MonoBehaviour
{
    //---------------------
    // Component Of Object
    //---------------------
    public Button BtnClose;
    public TextMeshProUGUI TxtCoin;
    [SerializeField] private Image PanelBg;

    private void OnEnable()
    {
        // Opening the page hides the player object and reloads the label from PlayerPrefs, so the
        // balance is current each time; GetInt gives 0 when no "Coin" key exists yet.
        GameObjectManager.Instance.Player.SetActive(false);
        TxtCoin.text = PlayerPrefs.GetInt("Coin").ToString();
        UIManager.Instance.ActivePanel(PanelBg);
    }

    public void GoHome()
    {
        SoundController.Instance.SoundButtonClick();
        if (GameManager.Instance.StateUIs == StateUI.Shop)
        {
            UIManager.Instance.ActiveUI(Page.Shop, 0f, gameObject);
        }
        else if (GameManager.Instance.StateUIs == StateUI.ArcadeMap)
        {
            UIManager.Instance.ActiveUI(Page.Map, 0f, gameObject);
        }
        else if (GameManager.Instance.StateUIs == StateUI.Jackpot)
        {
            UIManager.Instance.ActiveUI(Page.DailyJackpot, 0f, gameObject);
        }
        else
        {
            // For any other state the current and previous page objects are swapped directly
            // instead of going through ActiveUI.
            UIManager.Instance.CurPage.SetActive(false);
            UIManager.Instance.OldPage.SetActive(true);
        }
    }
    
    public void Package1()
    {
        SoundController.Instance.SoundButtonClick();
        UnityIap.Instance.BuyNonConsumable(UnityIapKey.CoinPack[0].Key, () =>
        {
            FirebaseAnalytics.LogEvent("buy_pack", "pack", 1);
            // Coins are credited only here, after the purchase callback fires: a balance of 500
            // becomes 2500 and is saved before the animation starts.
            int current = PlayerPrefs.GetInt("Coin") + 2000;
            PlayerPrefs.SetInt("Coin", current);
            // Tweens a float from the old balance to the new one over one second and truncates it
            // to int on each update; from 500 to 2500 the label passes about 1500 at half a
            // second.
            DOTween.To(value =>
            {
                int coinText = (int) value;
                TxtCoin.text = coinText.ToString();
            }, current - 2000, current, 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
            });
        });
    }
    
    public void Package2()
    {
        SoundController.Instance.SoundButtonClick();
        UnityIap.Instance.BuyNonConsumable(UnityIapKey.CoinPack[1].Key, () =>
        {
            FirebaseAnalytics.LogEvent("buy_pack", "pack2", 1);
            int current = PlayerPrefs.GetInt("Coin") + 5000;
            PlayerPrefs.SetInt("Coin", current);
            DOTween.To(value =>
            {
                int coinText = (int) value;
                TxtCoin.text = coinText.ToString();
            }, current - 5000, current, 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
            });
        });
    }
    
    public void Package3()
    {
        SoundController.Instance.SoundButtonClick();
        UnityIap.Instance.BuyNonConsumable(UnityIapKey.CoinPack[2].Key, () =>
        {
            FirebaseAnalytics.LogEvent("buy_pack", "pack3", 1);
            int current = PlayerPrefs.GetInt("Coin") + 12000;
            PlayerPrefs.SetInt("Coin", current);
            DOTween.To(value =>
            {
                int coinText = (int) value;
                TxtCoin.text = coinText.ToString();
            }, current - 12000, current, 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
            });
        });
    }
    
    public void Package4()
    {
        SoundController.Instance.SoundButtonClick();
        UnityIap.Instance.BuyNonConsumable(UnityIapKey.CoinPack[3].Key, () =>
        {
            FirebaseAnalytics.LogEvent("buy_pack", "pack4", 1);

            int current = PlayerPrefs.GetInt("Coin") + 30000;
            PlayerPrefs.SetInt("Coin", current);
            DOTween.To(value =>
            {
                int coinText = (int) value;
                TxtCoin.text = coinText.ToString();
            }, current - 30000, current, 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
            });

        });
    }
}
