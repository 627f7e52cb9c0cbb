/*
 * Achievement row for the quest list, driven by a CoinRewardData asset whose arrays hold per-tier
 * request text, coin reward and target total. The row reads its progress from
 * GameData.DataAchievements at index Id - 1 and its claimed-tier count from the PlayerPrefs key
 * "AChi" + Id. It then shows either a Go button or a Claim button, with a progress bar. Claiming
 * subtracts the tier target from the progress, pays the coins, advances the tier and redraws.
 * CoinReward must be set, in the inspector or by LoadData, before the row is enabled, because
 * OnEnable reads it.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

/// <summary>
/// Request, CoinRewards and Total are all indexed by the same tier number, and CoinRewards.Length
/// is taken as the tier count.
/// </summary>
[CreateAssetMenu(fileName = "Coin Reward Achievement", menuName = "GameData/Coin Reward", order = 8)]
public class CoinRewardData : ScriptableObject
{
    public string MissionName;
    public string[] Request;
    public int[] CoinRewards;
    public int[] Total;
}

//-----------------------
// Item Achievement UI
//-----------------------
public class ItemAchi : MonoBehaviour
{
    public TextMeshProUGUI TxtMission;
    public TextMeshProUGUI TxtCoinClaim;

    public Text TxtValueCurr;
    public Text TxtTotal;
    public Text TxtRequest;
    public Button BtnGo;
    public Button BtnReward;

    public CoinRewardData CoinReward;
    public Image ImgStar1;
    public Image ImgStar2;
    public Image ImgStar3;
    public Image ImgProgress;

    public Sprite SpStar;
    public Sprite BtnBlueImg;

    public int Id;
    /// <summary>
    /// Number of tiers already claimed, which is also the index of the tier now shown; it is loaded
    /// in Awake and saved after each claim.
    /// </summary>
    private int ReceiveAchi = 0;

    public TMP_FontAsset FontComplete;

    public void LoadData(string path)
    {
        CoinReward = Resources.Load<CoinRewardData>(path);
        TxtMission.text = CoinReward.MissionName;
    }

    private void Awake()
    {
        // Awake reads Id, so Id must be set before the object first activates; a missing key is
        // created as 0, and the field keeps its default of 0.
        if (!PlayerPrefs.HasKey("AChi" + Id)) PlayerPrefs.SetInt("AChi" + Id, 0);
        else ReceiveAchi = PlayerPrefs.GetInt("AChi" + Id);
    }

    private void OnEnable()
    {
        CheckReward();
    }

    private void Start()
    {
        BtnGo.onClick.AddListener(BtnGoClick);
        BtnReward.onClick.AddListener(BtnRewardClick);
    }

    void CheckReward()
    {
        CheckStar();
        var valueCurr = GameData.DataAchievements.ArrayAchievements[Id - 1];
        CheckAchievementReward(valueCurr);
    }

    private void BtnGoClick()
    {
        if (Id == 2)
        {
            SoundController.Instance.SoundButtonClick();

            GameManager.Instance.TypeMode = GameManager.TypeModeGame.Endless;
            UIManager.Instance.ActiveUI(Page.SelectShip, 0f);
            ActiveUI();
            return;
        }
        if (Id == 15)
        {
            UIManager.Instance.ActiveUI(Page.CoinPackage);
            UIManager.Instance.ListUI[(int)Page.Quest].SetActive(false);
            return;
        }

        // Ids 16, 12, 11, 9 and 8 go to the shop, and any other Id apart from 2 and 15 opens the
        // map.
        if (Id == 16 || Id == 12 || Id == 11 || Id == 9 || Id == 8)
        {
            GoShop();
        }
        else GoMap();
    }

    void GoMap()
    {
        GameManager.Instance.StateUIs = StateUI.ArcadeMap;
        SoundController.Instance.SoundButtonClick();
        UIManager.Instance.ActiveUI(Page.Map);
        ActiveUI();
    }

    void GoShop()
    {
        GameManager.Instance.StateUIs = StateUI.Shop;
        ActiveUI();
        UIManager.Instance.ActiveUI(Page.Shop);

    }

    void ActiveUI()
    {
        UIManager.Instance.ListUI[(int)Page.Quest].SetActive(false);
    }

    private void BtnRewardClick()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.ClaimCoin);
        var valueCurr = GameData.DataAchievements.ArrayAchievements[Id - 1];
        // Progress past the claimed tier carries over: progress 130 against a target of 100 leaves
        // 30 toward the next tier.
        valueCurr -= CoinReward.Total[ReceiveAchi];
        GameData.DataAchievements.ArrayAchievements[Id - 1] = valueCurr;
        GameData.SaveDataAchievements();

        var coin = PlayerPrefs.GetInt("Coin");
        coin += CoinReward.CoinRewards[ReceiveAchi];
        PlayerPrefs.SetInt("Coin", coin);
        QuestManager.Instance.TxtCoinTotal.text = coin.ToString();
        ReceiveAchi++;
        PlayerPrefs.SetInt("AChi" + Id, ReceiveAchi);
        CheckStar();
        CheckAchievementReward(valueCurr);
    }

    private void CheckAchievementReward(int _valueCurr)
    {
        // Once every tier is claimed, the row shows the last tier's texts at index ReceiveAchi -
        // 1, fills the bar completely and turns Go into a disabled COMPLETED button.
        if (ReceiveAchi == CoinReward.CoinRewards.Length)
        {
            TxtRequest.text = CoinReward.Request[ReceiveAchi - 1];
            TxtCoinClaim.text = CoinReward.CoinRewards[ReceiveAchi - 1].ToString();
            TxtTotal.text = "/" + CoinReward.Total[ReceiveAchi - 1];
            ImgProgress.fillAmount = 0f;
            DOTween.To(value =>
                {
                    ImgProgress.fillAmount = value;
                }, ImgProgress.fillAmount, 1f, 3f).SetSpeedBased()
                .SetEase(Ease.Linear);
            TxtValueCurr.text = CoinReward.Total[ReceiveAchi - 1].ToString();
            ActiveButton(false, true);
            var txtbutton = BtnGo.GetComponentInChildren<TextMeshProUGUI>();
            txtbutton.text = "COMPLETED";
            txtbutton.fontSize = 24f;
            txtbutton.font = FontComplete;
            BtnGo.GetComponent<Image>().sprite = BtnBlueImg;
            BtnGo.GetComponent<Button>().enabled = false;
        }
        else
        {
            TxtRequest.text = CoinReward.Request[ReceiveAchi];
            TxtCoinClaim.text = CoinReward.CoinRewards[ReceiveAchi].ToString();
            TxtTotal.text = "/" + CoinReward.Total[ReceiveAchi];
            ImgProgress.fillAmount = 0f;
            // SetSpeedBased makes 3 a speed rather than a duration; starting from 0, progress 50
            // of 100 fills to 0.5 in about a sixth of a second.
            DOTween.To(value => { ImgProgress.fillAmount = value; }, ImgProgress.fillAmount,
                    (float) _valueCurr / CoinReward.Total[ReceiveAchi], 3f).SetSpeedBased()
                .SetEase(Ease.Linear);
            // When progress reaches the target, Claim replaces Go and the shown count is capped at
            // the target, so 130 of 100 reads 100.
            if (_valueCurr >= CoinReward.Total[ReceiveAchi])
            {
                ActiveButton(true, false);
                TxtValueCurr.text = CoinReward.Total[ReceiveAchi].ToString();
            }
            else
            {
                ActiveButton(false, true);
                TxtValueCurr.text = _valueCurr.ToString();
            }
        }
    }

    void ActiveButton(bool claim, bool go)
    {
        BtnReward.gameObject.SetActive(claim);
        BtnGo.gameObject.SetActive(go);
    }

    private void CheckStar()
    {
        // Stars only accumulate: no case here resets a sprite, and with more than three claims no
        // case matches at all.
        switch (ReceiveAchi)
        {
            case 1:
                ImgStar1.sprite = SpStar;
                break;
            case 2:
                ImgStar1.sprite = ImgStar2.sprite = SpStar;
                break;
            case 3:
                ImgStar1.sprite = ImgStar2.sprite = ImgStar3.sprite = SpStar;
                break;
        }
    }
}
