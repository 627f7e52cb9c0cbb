/*
 * Runs the bonus slot screen. Start builds three reels, and each spin path (the timed free spin, a
 * rewarded video or 500 coins) plays a button press animation and then starts Rotate. Rotate
 * launches the reels with staggered durations and waits until none is running. It then compares
 * their Result symbol names and either pays coins or unlocks a vehicle through GameData. Coins
 * shown as won are added to the saved Coin balance only when Back runs. _freeRun gates the free
 * spin and is restored by the countdown, which also resets the NumVideo count kept in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class XengController : MonoBehaviour
{
    /// <summary>
    /// True when the timed free spin is available. It is cleared as soon as a free spin starts and
    /// set again from _countDown.Done when the countdown completes.
    /// </summary>
    private bool _freeRun;
    [SerializeField] public LocalCountDown _countDown;

    public TextMeshProUGUI _txtCountDown;
    [SerializeField] private TextMeshProUGUI TxtCoin;
    [SerializeField] private TextMeshProUGUI TxtCoinReward;
    /// <summary>
    /// Height of the reel container, set in Start. XengScroll uses it as both row spacing and
    /// scroll step, so it must be set before any XengScroll.Init call.
    /// </summary>
    public static float Height;
    public static RectTransform Rect;
    public Transform ScrollsContain;
    public GameObject ScrollPrefab;
    public Button BtnSpine;
    public Button BtnClose;
    public Button BtnDolar;
    [SerializeField] private RectTransform RewardCoin;
    [SerializeField] private RectTransform MaySpin;
    private List<XengScroll> _lstXengScroll;
    private int CurrentCoin;
    /// <summary>
    /// Coins won by the last spin. Rotate sets it and Back credits it.
    /// </summary>
    private int CoinReward;
    /// <summary>
    /// Video spins used in the current countdown cycle, mirrored in PlayerPrefs under NumVideo.
    /// </summary>
    private int NumWatchVideo;
    [SerializeField] private RectTransform RewardObj;
    [SerializeField] private RectTransform SpinObj;
    [SerializeField] private RectTransform CoinBarObj;
    /// <summary>
    /// Seconds between the reels stopping and the reward panel appearing.
    /// </summary>
    private float delay = 0.5f;

    public Button BtnVideo;

    void Awake()
    {
        NumWatchVideo = PlayerPrefs.GetInt("NumVideo", 0);
        Rect = GetComponent<RectTransform>();
        _txtCountDown.text = string.Empty;
        // The countdown label is refreshed on every tick and cleared on completion.
        _countDown.OnTick += () => { _txtCountDown.text = "Free spin in " + _countDown.GetTime(); };
        // When the countdown finishes, the free spin becomes available again. The video allowance
        // is reset to zero both in memory and in PlayerPrefs, and the video button is restored to
        // its default colours.
        _countDown.OnComplete += () =>
        {
            _txtCountDown.text = string.Empty;
            _freeRun = _countDown.Done;
            NumWatchVideo = 0;
            PlayerPrefs.SetInt("NumVideo", NumWatchVideo);
            BtnVideo.interactable = true;
            BtnVideo.GetComponent<Image>().color = ColorManager.Instance.ColorDefault;
            BtnVideo.transform.GetChild(0).GetComponent<Image>().color = ColorManager.Instance.ColorDefault;
        };
    }

    private void OnEnable()
    {
        TxtCoin.text = PlayerPrefs.GetInt("Coin").ToString();

        // Panels are placed away from their resting positions so that AnimUI can slide them in
        // every time the screen is shown.
        SpinObj.anchoredPosition = new Vector2(0, 315 * 3f);
        RewardObj.anchoredPosition = new Vector2(0, 160 * -3.25f);
        CoinBarObj.anchoredPosition = new Vector2(275, 0);

        StartCoroutine(AnimUI());

        NumWatchVideo = PlayerPrefs.GetInt("NumVideo", 0);
        // The video button is disabled once two video spins have been used in this cycle.
        if (NumWatchVideo >= 2)
        {
            BtnVideo.interactable = false;
        }
        else
        {
            BtnVideo.interactable = true;
        }
    }

    /// <summary>
    /// The spin and reward panels move together over 0.4 s, and the coin bar starts only after they
    /// finish.
    /// </summary>
    IEnumerator AnimUI()
    {
        SpinObj.DOAnchorPosY(99 * 2f, 0.4f);
        RewardObj.DOAnchorPosY(73 * -5, 0.4f);

        yield return new WaitForSeconds(0.4f);
        CoinBarObj.DOAnchorPos(Vector2.zero, 0.3f);
    }

    void Start()
    {
        BtnSpine.onClick.AddListener(ButtonFreeClick);
        // Height must be read before Init, because each reel's Init positions its items from it.
        Height = ScrollsContain.GetComponent<RectTransform>().sizeDelta.y;
        Init();
        _freeRun = _countDown.Done;

        CurrentCoin = PlayerPrefs.GetInt("Coin");
        TxtCoin.text = CurrentCoin.ToString();
    }

    public void CloseJackpot()
    {
        SoundController.Instance.SoundButtonClick();
        UIManager.Instance.ActiveUI(Page.Map, 0f, gameObject);
    }

    /// <summary>
    /// The scene's ScrollPrefab object itself becomes reel 0, and two copies are made under
    /// ScrollsContain. Reel 0 sits one reel width to the left, reel 2 one width to the right and
    /// reel 1 in the centre. Rotate reads the list in index order, so index 0 is left, 1 centre and
    /// 2 right.
    /// </summary>
    void Init()
    {
        _lstXengScroll = new List<XengScroll>();
        _lstXengScroll.Add(ScrollPrefab.GetComponent<XengScroll>());
        _lstXengScroll.Add(Instantiate(ScrollPrefab, ScrollsContain).GetComponent<XengScroll>());
        _lstXengScroll.Add(Instantiate(ScrollPrefab, ScrollsContain).GetComponent<XengScroll>());

        RectTransform rcF1 = _lstXengScroll[0].RectTransform;
        _lstXengScroll[0].GetComponent<RectTransform>().anchoredPosition =
            new Vector2(-rcF1.sizeDelta.x, 0);
        _lstXengScroll[2].GetComponent<RectTransform>().anchoredPosition =
            new Vector2(rcF1.sizeDelta.x, 0);
        _lstXengScroll[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

        _lstXengScroll[0].Init();
        _lstXengScroll[2].Init();
        _lstXengScroll[1].Init();
    }

    /// <summary>
    /// Only this path checks _freeRun. While it is false, a click just plays the sound.
    /// </summary>
    public void ButtonFreeClick()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.Click);
        if (_freeRun)
        {
            // The close, coin and video buttons stay disabled until Rotate re-enables them after
            // the reels stop.
            BtnClose.interactable = false;
            BtnDolar.interactable = false;
            BtnVideo.interactable = false;
            RunSpin();
        }
    }

    /// <summary>
    /// The button drops for 0.5 s, then springs back while the countdown restarts and the reels
    /// start. The spin sound is delayed by the same 0.5 s so it plays with the reel start.
    /// </summary>
    void RunSpin()
    {
        StartCoroutine(PlaySoundSpin(0.5f));
        _freeRun = false;
        BtnSpine.GetComponent<RectTransform>().DOAnchorPosY(-72f, 0.5f)
            .OnComplete(() =>
            {
                BtnSpine.GetComponent<RectTransform>().DOAnchorPosY(96f, 0.21f);
                _countDown.StartCountDown(true);
                StartCoroutine(Rotate());
            });
    }

    /// <summary>
    /// Same sequence as RunSpin, but _freeRun and the countdown are left untouched, for the paid
    /// and video spins.
    /// </summary>
    void RunSpin2()
    {
        StartCoroutine(PlaySoundSpin(0.5f));
        BtnSpine.GetComponent<RectTransform>().DOAnchorPosY(-72f, 0.5f)
            .OnComplete(() =>
            {
                BtnSpine.GetComponent<RectTransform>().DOAnchorPosY(96f, 0.21f);
                StartCoroutine(Rotate());
            });
    }

    IEnumerator PlaySoundSpin(float second)
    {
        yield return new WaitForSeconds(second);
        SoundController.PlaySoundEffect(SoundController.Instance.Spin);
    }

    /// <summary>
    /// This counter check is what limits video spins to two per cycle, because Rotate re-enables
    /// BtnVideo after every spin. The count is raised and saved only inside the callback passed to
    /// API.Instance.ShowVideo, and the spin starts there too.
    /// </summary>
    public void ButtonVideoClick()
    {
        SoundController.Instance.SoundButtonClick();
        if (NumWatchVideo < 2)
        {
            API.Instance.ShowVideo(() =>
            {
                NumWatchVideo++;
                PlayerPrefs.SetInt("NumVideo", NumWatchVideo);
                if (NumWatchVideo >= 2)
                {
                    BtnVideo.interactable = false;
                    BtnVideo.GetComponent<Image>().color = ColorManager.Instance.ColorDefault2;
                    BtnVideo.transform.GetChild(0).GetComponent<Image>().color =
                        ColorManager.Instance.ColorDefault2;
                }

                RunSpin2();
                BtnClose.interactable = false;
                BtnDolar.interactable = false;
                BtnVideo.interactable = false;
            });
        }
    }

    /// <summary>
    /// Deducts and saves 500 coins before spinning. With fewer coins, e.g. 499, nothing is deducted
    /// and ListUI entry 14 is shown instead.
    /// </summary>
    public void ButtonDolarClick()
    {
        SoundController.Instance.SoundButtonClick();
        int coin = PlayerPrefs.GetInt("Coin");
        if (coin >= 500)
        {
            coin -= 500;
            PlayerPrefs.SetInt("Coin", coin);
            TxtCoin.text = coin.ToString();
            RunSpin2();
            BtnClose.interactable = false;
            BtnDolar.interactable = false;
            BtnVideo.interactable = false;
        }
        else
        {
            UIManager.Instance.ListUI[14].SetActive(true);
        }
    }

    /// <summary>
    /// Credits the last spin's winnings. The label counts up from the saved balance to that balance
    /// plus CoinReward over 1 s, e.g. 1200 to 1700 after a pair. The saved Coin value is written
    /// only when the tween completes, using a fresh read plus CoinReward.
    /// </summary>
    public void Back()
    {
        SoundController.Instance.SoundButtonClick();
        MaySpin.gameObject.SetActive(true);
        RewardCoin.gameObject.SetActive(false);
        CurrentCoin = PlayerPrefs.GetInt("Coin");
        DOTween.To(
                delegate(float value) { TxtCoin.text = ((int) value).ToString(); },
                CurrentCoin, CurrentCoin + CoinReward, 1f)
            .SetEase(Ease.Linear).OnComplete(() =>
            {
                PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + CoinReward);
            });
    }

    /// <summary>
    /// Waits the given seconds so the reward panel appears after the reels have stopped.
    /// </summary>
    IEnumerator ActiveReward(float second)
    {
        yield return new WaitForSeconds(second);
        ActiveReward();
    }

    void ActiveReward()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.Reward);
        MaySpin.gameObject.SetActive(false);
        RewardCoin.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reel durations grow by 0.4 s each (left 2.4 s, centre 2.8 s, right 3.2 s), so the reels stop
    /// from left to right.
    /// </summary>
    public IEnumerator Rotate()
    {
        float time = 2;
        foreach (XengScroll obj in _lstXengScroll)
        {
            time += 0.4f;
            obj.RunScroll(time);
        }

        // Checked every frame until all three reels' tweens have completed and set their Result.
        yield return new WaitUntil(() => !_lstXengScroll[0].IsRuning && !_lstXengScroll[1].IsRuning &&
                                         !_lstXengScroll[2].IsRuning);
        SoundController.PlaySoundEffect(SoundController.Instance.Reward);
        BtnClose.interactable = true;
        BtnVideo.interactable = true;
        BtnDolar.interactable = true;
        // An unlock pays no coins: Back must not credit the last spin's win again.
        CoinReward = 0;
        // Three different symbols pay 100. The mixed and pair tests come first, so the J1–J5
        // branches are reached only when all three Results are equal. A triple of any other symbol
        // matches no branch and shows no reward.
        if (_lstXengScroll[0].Result != _lstXengScroll[1].Result &&
            _lstXengScroll[0].Result != _lstXengScroll[2].Result &&
            _lstXengScroll[1].Result != _lstXengScroll[2].Result)
        {
            Debug.Log("3 hình khác nhau");
            CoinReward = 100;
            TxtCoinReward.gameObject.SetActive(true);
            TxtCoinReward.text = CoinReward.ToString();
            this.PostEvent(EventID.OnReward, (int)SlotID.S1);
            StartCoroutine(ActiveReward(delay));
        }
        else if (_lstXengScroll[0].Result != _lstXengScroll[1].Result &&
                 _lstXengScroll[0].Result == _lstXengScroll[2].Result)
        {
            Debug.Log("1 giong 3 va khac 2");
            CoinReward = 500;
            TxtCoinReward.gameObject.SetActive(true);
            TxtCoinReward.text = CoinReward.ToString();
            this.PostEvent(EventID.OnReward, (int)SlotID.S2);
            StartCoroutine(ActiveReward(delay));
        }
        else if (_lstXengScroll[0].Result == _lstXengScroll[1].Result &&
                 _lstXengScroll[0].Result != _lstXengScroll[2].Result)
        {
            Debug.Log("1 giong 2 va khac 3");
            CoinReward = 500;
            TxtCoinReward.gameObject.SetActive(true);
            TxtCoinReward.text = CoinReward.ToString();
            this.PostEvent(EventID.OnReward, (int)SlotID.S2);
            StartCoroutine(ActiveReward(delay));
        }
        else if (_lstXengScroll[0].Result != _lstXengScroll[1].Result &&
                 _lstXengScroll[1].Result == _lstXengScroll[2].Result)
        {
            Debug.Log("3 giong 2 va khac 1");
            CoinReward = 500;
            TxtCoinReward.gameObject.SetActive(true);
            TxtCoinReward.text = CoinReward.ToString();
            this.PostEvent(EventID.OnReward, (int)SlotID.S2);
            StartCoroutine(ActiveReward(delay));
        }
        else if (_lstXengScroll[0].Result == _lstXengScroll[1].Result &&
                 _lstXengScroll[1].Result == _lstXengScroll[2].Result &&
                 _lstXengScroll[1].Result == "J1")
        {
            Debug.Log("3 imgage J1");
            if (GameData.Instance.ArrayDroneState[1] == (int)TypeState.UnLocked)
            {
                if (GameData.Instance.ArrayDroneState[2] == (int)TypeState.UnLocked)
                {
                    this.PostEvent(EventID.OnReward, (int)SlotID.S2);
                    CoinReward = 2000;
                    TxtCoinReward.gameObject.SetActive(true);
                    TxtCoinReward.text = CoinReward.ToString();
                    StartCoroutine(ActiveReward(delay));
                }
                else
                {
                    this.PostEvent(EventID.OnReward, (int)SlotID.S5);
                    // Unlock paths hide the coin label, and the reward panel then appears without
                    // an amount.
                    TxtCoinReward.gameObject.SetActive(false);
                    GameData.Instance.SaveDroneState((int)TypeState.UnLocked, 3, 2);
                    StartCoroutine(ActiveReward(delay));
                }
            }
            else
            {
                this.PostEvent(EventID.OnReward, (int)SlotID.S4);
                TxtCoinReward.gameObject.SetActive(false);
                GameData.Instance.SaveDroneState((int)TypeState.UnLocked, 2, 1);
                StartCoroutine(ActiveReward(delay));
            }
        }
        else if (_lstXengScroll[0].Result == _lstXengScroll[1].Result &&
                 _lstXengScroll[1].Result == _lstXengScroll[2].Result &&
                 _lstXengScroll[1].Result == "J2")
        {
            if (GameData.Instance.ArrayShipState[3] == (int)TypeState.UnLocked)
            {
                Debug.Log("S4 da unlock");
                if (GameData.Instance.ArrayShipState[4] == (int)TypeState.UnLocked)
                {
                    this.PostEvent(EventID.OnReward, (int)SlotID.S2);
                    CoinReward = 2000;
                    TxtCoinReward.gameObject.SetActive(true);
                    TxtCoinReward.text = CoinReward.ToString();
                    StartCoroutine(ActiveReward(delay));
                }
                else
                {
                    this.PostEvent(EventID.OnReward, (int)SlotID.S7);
                    TxtCoinReward.gameObject.SetActive(false);
                    GameData.Instance.SaveShipState((int)TypeState.UnLocked, 5, 4);
                    StartCoroutine(ActiveReward(delay));
                }
            }
            else
            {
                this.PostEvent(EventID.OnReward, (int)SlotID.S6);
                TxtCoinReward.gameObject.SetActive(false);
                GameData.Instance.SaveShipState((int)TypeState.UnLocked, 4, 3);
                StartCoroutine(ActiveReward(delay));
            }
        }
        else if (_lstXengScroll[0].Result == _lstXengScroll[1].Result &&
                 _lstXengScroll[1].Result == _lstXengScroll[2].Result &&
                 _lstXengScroll[1].Result == "J3")
        {
            // J3, J4 and J5 triples always pay 2000.
            this.PostEvent(EventID.OnReward, (int)SlotID.S2);
            Debug.Log("3 imgage J3");
            TxtCoinReward.gameObject.SetActive(true);
            CoinReward = 2000;
            TxtCoinReward.text = CoinReward.ToString();
            StartCoroutine(ActiveReward(delay));
        }
        else if (_lstXengScroll[0].Result == _lstXengScroll[1].Result &&
                 _lstXengScroll[1].Result == _lstXengScroll[2].Result &&
                 _lstXengScroll[1].Result == "J4")
        {
            Debug.Log("3 imgage J4");
            this.PostEvent(EventID.OnReward, (int)SlotID.S2);
            TxtCoinReward.gameObject.SetActive(true);
            CoinReward = 2000;
            TxtCoinReward.text = CoinReward.ToString();
            StartCoroutine(ActiveReward(delay));
        }
        else if (_lstXengScroll[0].Result == _lstXengScroll[1].Result &&
                 _lstXengScroll[1].Result == _lstXengScroll[2].Result &&
                 _lstXengScroll[1].Result == "J5")
        {
            Debug.Log("3 imgage J5");
            this.PostEvent(EventID.OnReward, (int)SlotID.S2);
            TxtCoinReward.gameObject.SetActive(true);
            CoinReward = 2000;
            TxtCoinReward.text = CoinReward.ToString();
            StartCoroutine(ActiveReward(delay));
        }
    }
}
