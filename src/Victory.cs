/*
 * Victory panel. Each enable re-shows the video button and either reveals results at once or first
 * shows a full-screen ad through API, based on a shared counter. ShowVictory logs an analytics
 * event, pops the panel in, and fills time, score, high score and coin reward from the saved
 * AllLevel data. It also hides Next at level 35. The buttons return home, restart or advance the
 * level by posting events and toggling UIManager pages. WachVideo can double the shown reward
 * after a rewarded video.
 */
using DG.Tweening;
using Firebase.Analytics;
using Sydelio;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class Victory : MonoBehaviour {
    public TMPro.TextMeshProUGUI TextTime;
    public TMPro.TextMeshProUGUI TextScore;
    public TMPro.TextMeshProUGUI TextHightScore;
    public TMPro.TextMeshProUGUI TextCoin;
    private LevelInfos LevelInfo;
    private List<LevelInfor> LevelUnlocks;
    private int Coin;
    [SerializeField]
    private RectTransform BtnHome, BtnRestart, BtnNext, BtnVideo;
    void OnEnable() {
        BtnVideo.gameObject.SetActive(true);
        // The counter is compared before it is incremented. Old values 0 to 4 show the results at
        // once; from 5 on, the ad plays first and its callback resets the counter to 0.
        if (API.CoutGameoverAndVictory++ < 5) {
            ShowVictory();
        } else {
            API.Instance.ShowFull(() => {
                API.CoutGameoverAndVictory = 0;
                Invoke("ShowVictory", 0);
            });
        }
    }

    void ShowVictory() {

        FirebaseAnalytics.LogEvent("victory", "level" + GameManager.Instance.LevelCurrent, 1);
        // Scales from 0 to 1.1 and then settles to 1, each step taking 0.3s.
        transform.localScale = Vector3.zero;
        transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f).OnComplete(() =>
          transform.DOScale(Vector3.one, 0.3f)
        );
        SetScoreWinGame();
        // At level 35 Next is hidden, and Home and Restart move to ±100; otherwise they sit at
        // ±150 beside Next.
        if(GameManager.Instance.LevelCurrent == 35) {
            BtnNext.gameObject.SetActive(false);
            BtnHome.anchoredPosition = new Vector3(-100f, -154f);
            BtnRestart.anchoredPosition = new Vector3(100f, -154f);
        }
        else
        {
            BtnNext.gameObject.SetActive(true);
            BtnHome.anchoredPosition = new Vector3(-150f, -154f);
            BtnRestart.anchoredPosition = new Vector3(150f, -154f);
        }
    }

    void SetScoreWinGame() {
        SoundController.PlaySoundEffect(SoundController.Instance.Win);
        int lv = GameManager.Instance.LevelCurrent;
        string dataAllLevel = PlayerPrefs.GetString("AllLevel");
        // Reloads all saved levels into GameManager so that the leaderboard total and this level's
        // stats use saved data.
        GameManager.Instance.ListLevelInfos = Utility.FromJson<LevelInfos>(dataAllLevel);
        int HightScore = 0;
        // The leaderboard score is the sum of HightScore over every saved level.
        foreach (var item in GameManager.Instance.ListLevelInfos) {
            HightScore += item.HightScore;
        }
        GooglePlayServicesScript.ReportScore("leaderboard_highscoreclassic", HightScore);

        int t = (int)(Time.time - PlayerController.startTime);
        System.TimeSpan time = System.TimeSpan.FromSeconds(t);

        if (GameManager.Instance.TimeGameInLevel < 3600) {
            TextTime.text = string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
        } else {
            TextTime.text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
        }

        // LevelCurrent is 1-based, so level 1 reads entry 0.
        LevelInfos levelInfo = GameManager.Instance.ListLevelInfos[lv - 1];

        TextTime.text = levelInfo.TimeClear.ToString();
        TextScore.text = levelInfo.Score.ToString();
        TextHightScore.text = levelInfo.HightScore.ToString();

        Coin =levelInfo.Coin;
        TextCoin.text = Coin.ToString();
    }

    public void Home() {
        SoundController.Instance.SoundButtonClick();
        SoundController.PlayBackgroundSound(SoundController.Instance.Menu,true);
        this.PostEvent(EventID.OnUI, 1);
        UIManager.Instance.BG.SetActive(true);
        UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(false);
        UIManager.Instance.ActiveUI(Page.Home, 0, gameObject);
        // The interstitial is shown only while no removeads key is saved.
        if(!PlayerPrefs.HasKey("cat2.removeads")) {
            API.Instance.ShowFull(() => {
             });
        }
    }
    public void NextLevel() {
        SoundController.Instance.SoundButtonClick();
        SoundController.PlayBackgroundSound(SoundController.Instance.GamePlay,true);
        // Re-posts the saved drone id before the level counter moves on.
        this.PostEvent(EventID.OnSelectDrone, PlayerPrefs.GetInt("IdDrone"));
       
        
       
        
        // The increment happens before OnReady is posted, so listeners see the new level.
        GameManager.Instance.LevelCurrent++;
        this.PostEvent(EventID.OnReady);
        UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(true);
        this.gameObject.SetActive(false);
    }
    public void Restart() {
        SoundController.Instance.SoundButtonClick();

        this.PostEvent(EventID.OnRestart);
        UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void WachVideo() {
        
        // coinCurr is the saved coins minus this level's reward. The tween runs Coin from the
        // reward up to double and saves coinCurr + Coin on each step. Example: saved 500 with a
        // reward of 100 gives coinCurr 400, which ends at 400 + 200 = 600.
        int coinCurr = PlayerPrefs.GetInt("Coin") - Coin;
        API.Instance.ShowVideo(() => {
            DOTween.To((float value)=>{
                Coin = (int)value;
                TextCoin.text = Coin.ToString();
                PlayerPrefs.SetInt("Coin",Coin+coinCurr);
            },Coin,Coin*2,0.5f).SetEase(Ease.Linear);
            // The button stays hidden until the next OnEnable shows it again.
            BtnVideo.gameObject.SetActive(false);
        });
    }

    private static System.Action aod;



}
