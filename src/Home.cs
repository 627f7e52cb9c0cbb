/*
 * Runs the main menu: each time it is enabled it replays the entry animation, reopens its buttons
 * and updates the quest badge. Every page button except the leaderboard goes through the IsInc
 * gate, so only the first press after an enable opens a page, and the gate reopens the next time
 * Home is enabled. Pages open through UIManager.ActiveUI with this object passed in, so Home is
 * hidden once the target page appears.
 */
using Sydelio;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Home : MonoBehaviour
{
    public static Home Instance;

    [SerializeField] private Transform BtnPlay;
    [SerializeField] private GameObject NotiQuest;
    [SerializeField] private GameObject NotiShop;
    [SerializeField] private RectTransform ButtonPlay, BtnShop, BtnSetting, BtnQuest, BtnLeaderboard, DecorateObj;
    /// <summary>
    /// IsInc is the one-press gate for the page buttons; second is the duration of the side button
    /// slides.
    /// </summary>
    private bool IsInc;
    private float second;

    public CoinRewardData[] ListDataAchi, ListDataDaily;
    public int[] ListReceivedAchi, ListReceivedDaily;
    [Space(10)]
    public int countRewardAchi;
    void Awake()
    {
        Instance = this;
        ListReceivedAchi=new int[17];
        ListReceivedDaily = new int[19];
        NotiQuest.SetActive(false);
        NotiShop.SetActive(false);
        second = 0.25f;
        // The play button starts at zero scale so it stays invisible until AnimUI pops it in.
        ButtonPlay.localScale = Vector3.zero;
    }

    void OnEnable()
    {
        IsInc = true;
        StartCoroutine(AnimUI());
        // ShowNitifi reads the reward count left from before this enable, and only afterwards is
        // it reset to 0.
        ShowNitifi();
        countRewardAchi = 0;
    }

    void Start()
    {
        SoundController.PlayBackgroundSound(SoundController.Instance.Menu, true);
    }
    void ShowNitifi()
    {
        if (countRewardAchi>0)
        {
            NotiQuest.SetActive(true);
        }
        else
        {
            NotiQuest.SetActive(false);
        }
    }
    IEnumerator AnimUI()
    {
        // Every element is put back at its start position first, so the animation replays from the
        // same state on each enable.
        DecorateObj.anchoredPosition = Vector3Manager.Instance.PosDecorateInitHome;
        BtnLeaderboard.anchoredPosition = Vector3Manager.Instance.PosBtnInitLeaderboard;
        BtnShop.anchoredPosition = Vector3Manager.Instance.PosBtnInitShop;
        BtnSetting.anchoredPosition = Vector3Manager.Instance.PosBtnInitSetting;
        BtnQuest.anchoredPosition = Vector3Manager.Instance.PosBtnInitQuest;
        ButtonPlay.localScale = Vector3.zero;

        // Timeline: the decoration slides in over 0.25 seconds, the four side buttons then move
        // over second, and after another 0.25 seconds the play button grows to 1.2 in 0.4 seconds
        // and settles to 1 in 0.2, about 1.1 seconds in all.
        DecorateObj.DOAnchorPosY(0, 0.25f);
        yield return new WaitForSeconds(0.25f);
        BtnQuest.DOAnchorPos(Vector3Manager.Instance.PosBtnQuest, second);
        BtnLeaderboard.DOAnchorPos(Vector3Manager.Instance.PosBtnLeaderboard, second);
        BtnShop.DOAnchorPos(Vector3Manager.Instance.PosBtnShop, second);
        BtnSetting.DOAnchorPos(Vector3Manager.Instance.PosBtnSetting, second);
        yield return new WaitForSeconds(0.25f);
        ButtonPlay.localScale = Vector3.zero;
        ButtonPlay.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.4f).OnComplete(() =>
        {
            ButtonPlay.DOScale(Vector3.one, 0.2f).OnComplete(() =>
            {
            });
        });


    }

    public void SettingUI()
    {
        if (IsInc)
        {
            IsInc = false;
            SoundController.Instance.SoundButtonClick();
            UIManager.Instance.ActiveUI(Page.Setting, 0, gameObject);
        }
    }

    public void ShopUI()
    {
        if (IsInc)
        {
            IsInc = false;
            SoundController.Instance.SoundButtonClick();
            GameManager.Instance.StateUIs = StateUI.Shop;
            UIManager.Instance.LoadingUI();
            UIManager.Instance.ActiveUI(Page.Shop, 0.5f, gameObject);
        }
    }

    public void CoinPackUI()
    {
        if (IsInc)
        {
            IsInc = false;
            SoundController.Instance.SoundButtonClick();
            UIManager.Instance.ActiveUI(Page.CoinPackage, 0, gameObject);
        }
    }

    public void Play()
    {
        SoundController.Instance.SoundButtonClick();
        // The click sound plays even when the gate is closed, unlike the other page buttons.
        if (IsInc)
        {
            IsInc = false;   
            // Earlier tweens on the play button are killed first; the Yoyo loop of 2 scales it to
            // 1.1 and back over 0.2 seconds in total.
            BtnPlay.DOKill();
            BtnPlay.DOScale(Vector3.one * 1.1f, 0.1f).SetLoops(2, LoopType.Yoyo);
            GameManager.Instance.TypeMode = GameManager.TypeModeGame.Classic;
            GameManager.Instance.StateUIs = StateUI.ArcadeMap;
            UIManager.Instance.LoadingUI();
            UIManager.Instance.ActiveUI(Page.Map, 0.5f, gameObject);
        }
    }

    public void Quest()
    {
        if (IsInc)
        {
            IsInc = false;
            SoundController.Instance.SoundButtonClick();
            GameManager.Instance.StateUIs = StateUI.Quest;
            UIManager.Instance.ActiveUI(Page.Quest, 0.0f, gameObject);
        }
    }
    public void LeaderBoard()
    {
        SoundController.Instance.SoundButtonClick();
        // No gate is used because Home stays open; an empty string is passed as the leaderboard
        // id.
        Sydelio.GooglePlayServicesScript.ShowLeaderboardUI(string.Empty);
    }
}
