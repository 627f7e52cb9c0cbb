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
        UIManager.Instance.ListUI[9].SetActive(true);
        UIManager.Instance.ListUI[7].SetActive(false);
        
        UIManager.Instance.ListUI[12].SetActive(false);
        gameObject.SetActive(false);
    }

    private void Later()
    {
        SoundController.Instance.SoundButtonClick();
        gameObject.SetActive(false);
    }
}
