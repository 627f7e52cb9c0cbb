/*
 * One row of the daily mission list: QuestManager assigns Id and loads its CoinRewardData,
 * OnEnable picks between the go and claim buttons from saved progress, and a claim pays coins
 * through an animated counter. The PlayerPrefs key "Daily"+Id holds how many times the row has
 * been claimed, and 1 marks it done for today.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemDailyNew : MonoBehaviour
{
    public int Id;
    public int ReceiveAchi;

    [SerializeField] private Sprite BtnBlueImg;

    [SerializeField] private TMP_FontAsset FontComplete;
    public Button BtnGo;
    public Button BtnReward;
    public CoinRewardData CoinReward;

    public TextMeshProUGUI TxtMission;
    public TextMeshProUGUI TxtReward;


    public void LoadData(string path)
    {
        CoinReward = Resources.Load<CoinRewardData>(path);
    }

    private void OnEnable()
    {
        CheckReward();
    }

    // Start is called before the first frame update
    private void Start()
    {
        BtnGo.onClick.AddListener(BtnGoClick);
        BtnReward.onClick.AddListener(BtnRewardClick);
    }

    private void CheckReward()
    {
        // Id is still 0 when OnEnable runs during Instantiate, before QuestManager assigns it, so
        // nothing is decided then.
        if (Id == 0) return;
        if (PlayerPrefs.GetInt("Daily" + Id) != 1)
        {
            // Progress is indexed from zero while ids start at 1, so mission 3 reads entry 2.
            // Reaching Total[0] swaps the go button for the claim button.
            var value = GameData.DataDailyQuest.ListDailyQuests[Id - 1];
            if (value >= CoinReward.Total[0]) ActiveButton(true, false);
        }
        else
        {
            ActiveButton(true, false);
            SettingBtnReward();
        }
    }

    private void BtnGoClick()
    {
        SoundController.Instance.SoundButtonClick();
        GameManager.Instance.TypeMode = GameManager.TypeModeGame.Classic;
        UIManager.Instance.ActiveUI(Page.Map, 0f);
        ActiveUI();
    }

    private void ActiveUI()
    {
        UIManager.Instance.ListUI[(int)Page.Quest].SetActive(false);
    }

    private void BtnRewardClick()
    {
        SettingBtnReward();
        // SettingBtnReward has already used ReceiveAchi as the reward index, so the increment only
        // changes what is saved. A value of 0 pays CoinRewards[0] and stores 1, which CheckReward
        // treats as claimed.
        ReceiveAchi = PlayerPrefs.GetInt("Daily" + Id);
        ReceiveAchi++;
        PlayerPrefs.SetInt("Daily" + Id, ReceiveAchi);
    }

    private void SettingBtnReward()
    {
        BtnReward.interactable = false;
        BtnReward.image.sprite = BtnBlueImg;
        var txtComplete = BtnReward.GetComponentInChildren<TextMeshProUGUI>();
        txtComplete.text = "Complete";
        txtComplete.font = FontComplete;

        // A mission already claimed only shows as claimed: it pays nothing more.
        if (PlayerPrefs.GetInt("Daily" + Id) == 1) return;
        var coinCurr = PlayerPrefs.GetInt("Coin");
        // Taken now: BtnRewardClick moves ReceiveAchi on before the tween completes.
        var coinNew = coinCurr + CoinReward.CoinRewards[ReceiveAchi];

        // The counter text runs linearly from the saved coins to saved plus reward over 0.5 s, for
        // example 100 to 150. Coin is written only when the tween completes.
        DOTween.To(delegate(float value)
        {
            QuestManager.Instance.TxtCoinTotal.text = ((int) value).ToString();
        }, coinCurr, coinCurr + CoinReward.CoinRewards[ReceiveAchi], 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            PlayerPrefs.SetInt("Coin", coinNew);
        });
    }

    /// <summary>
    ///     claim shows or hides the reward button,
    ///     go shows or hides the go button
    /// </summary>
    /// <param name="claim"></param>
    /// <param name="go"></param>
    private void ActiveButton(bool claim, bool go)
    {
        BtnReward.gameObject.SetActive(claim);
        BtnGo.gameObject.SetActive(go);
    }
}
