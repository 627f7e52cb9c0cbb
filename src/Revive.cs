/*
 * Revive panel. On enable it counts achievement 16 and daily quest 17, slides in after one second,
 * fades the backdrop and starts a 6 second countdown. Reviving through a rewarded video or for
 * 1000 coins posts OnPlayerRevival. Closing the panel or letting the countdown expire posts
 * OnGameOver and swaps the GamePlay page for GameOver.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System.Collections;
using Sydelio;

public class Revive :MonoBehaviour {
    public Button BtnWatchVideo, BtnCoinRevive;
    public Button BtnClose;
    public TextMeshProUGUI TxtTime;
    private int TimeCownDown;
    [SerializeField]
    private Image PanelBG;
    [SerializeField]
    private RectTransform ReviveTranform;
    void OnEnable() {
       
        GameHelper.TimeGameNormal();
        // Su kien 
        GameData.DataAchievements.ArrayAchievements[16]++;
        GameData.SaveDataAchievements();
        // Su kien 
        GameData.DataDailyQuest.ListDailyQuests[17]++;
        GameData.SaveDataDailyQuest();

        // The panel restarts from its initial position each time, and ReviveMove brings it to y 0
        // after the delay.
        ReviveTranform.anchoredPosition = Vector3Manager.Instance.PosInitRevive;
        StartCoroutine(ReviveMove(1f));

        PanelBG.color = ColorManager.Instance.ColorPanelDefault0;
        PanelBG.DOColor(ColorManager.Instance.ColorPanelDefault1, 2);

        // CancelInvoke before InvokeRepeating keeps re-enabling from running two timers. SetTime
        // first fires after 1s and then every second.
        TimeCownDown = 6;
        TxtTime.text = TimeCownDown.ToString();
        CancelInvoke("SetTime");
        InvokeRepeating("SetTime", 1, 1);
    }
    IEnumerator ReviveMove(float second) {
        yield return new WaitForSeconds(second);
        ReviveTranform.DOAnchorPosY(0, 1);
    }
    void SetTime() {
        TimeCownDown--;
        // The clamp keeps the value in 0..6; after six ticks it reaches 0.
        TimeCownDown = Mathf.Clamp(TimeCownDown,0,6);
        TxtTime.text = TimeCownDown.ToString();

        // At zero it runs the same steps as Close, minus the click sound.
        if(TimeCownDown==0) {
            SoundController.StopBackgroundSound();
            CancelInvoke("SetTime");
            this.PostEvent(EventID.OnGameOver);
            UIManager.Instance.ListUI[(int)Page.GameOver].SetActive(true);
            UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(false);
            this.gameObject.SetActive(false);
        }
    }

    void Start() {
        BtnWatchVideo.onClick.AddListener(WatchVideo); 
        BtnClose.onClick.AddListener(Close); 
        BtnCoinRevive.onClick.AddListener(ReviveCoin);
    }

    private void WatchVideo() {
        SoundController.Instance.SoundButtonClick();
        // Revival is posted only from the callback passed to ShowVideo.
        API.Instance.ShowVideo(() => {
            this.PostEvent(EventID.OnPlayerRevival);
            this.gameObject.SetActive(false);
        });
    }

    void ReviveCoin() {
        SoundController.Instance.SoundButtonClick();
        int coin = PlayerPrefs.GetInt("Coin");
        // Below 1000 coins nothing happens and the countdown keeps running; with 1500 coins, 500
        // are saved back.
        if ( coin>= 1000) {
            this.PostEvent(EventID.OnPlayerRevival);
            coin -= 1000;
            PlayerPrefs.SetInt("Coin",coin);
            this.gameObject.SetActive(false);
        }
    }

    void Close() {
        SoundController.StopBackgroundSound();
        SoundController.Instance.SoundButtonClick();
        this.PostEvent(EventID.OnGameOver);
        UIManager.Instance.ListUI[(int)Page.GameOver].SetActive(true);
        UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(false);
        this.gameObject.SetActive(false);
    }
    private void OnDisable() {
        // Disabling by any route stops the countdown, so SetTime cannot fire on a hidden panel.
        CancelInvoke("SetTime");
    }
    
}
