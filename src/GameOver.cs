/*
 * Shows the result panel when a run is lost: on enable it restores game time, plays the lose
 * sound, slides the bar in and decides whether to show the scores at once or only after a
 * full-screen ad. ShowGameover records the run: in Classic mode it reloads the saved level list
 * and reports the sum of all level high scores, in Endless mode it keeps the best score, and both
 * modes add the run's coins to the stored total. The public button methods leave for Map, Shop or
 * a restart through UIManager.ActiveUI, passing this panel so it is hidden.
 */
using DG.Tweening;
using Firebase.Analytics;
using TMPro;
using UnityEngine;

public class GameOver : MonoBehaviour
{
    public TextMeshProUGUI TxtScore, TxtCoin;
    [SerializeField]
    private RectTransform BarGamerOver;
    void OnEnable()
    {
        GameHelper.TimeGameNormal();
        SoundController.PlaySoundEffect(SoundController.Instance.Lose);
        // The bar is placed back at its start height and tweened to y 0 over 0.8 seconds, so every
        // enable replays the slide.
        BarGamerOver.anchoredPosition = new Vector2(0, 875);
        BarGamerOver.DOAnchorPosY(0, 0.8f);
        // The counter is compared before it is incremented: readings 0 to 4 show the panel at
        // once, so five game overs pass without an ad and the sixth, reading 5, goes to the else
        // branch.
        if (API.CoutGameoverAndVictory++ <5)
        { 
            ShowGameover();
        }
        else
        {
            // Without the remove-ads key the panel waits for the full-screen ad, and its callback
            // resets the shared counter to 0 before showing the scores.
            if (!PlayerPrefs.HasKey("cat2.removeads"))
            {
                API.Instance.ShowFull(() =>
                {
                    API.CoutGameoverAndVictory = 0;
                    ShowGameover();
                });
            }
            else
            {
                // With the key set the counter is not reset here, and the player is sent straight
                // to the Home page with gameplay and this panel hidden, without running
                // ShowGameover.
                EventDispatcherExtension.PostEvent(this, EventID.OnUI,1);
                UIManager.Instance.BG.SetActive(true);
                UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(false);
                UIManager.Instance.ActiveUI(Page.Home,0,gameObject);
            }
        }
        // Logged immediately, even while an ad is still pending; at level 7 this sends a parameter
        // named level7 with value 1.
        FirebaseAnalytics.LogEvent("game_over", "level"+GameManager.Instance.LevelCurrent , 1);
    }

    void ShowGameover()
    {
        if (GameManager.Instance.TypeMode == GameManager.TypeModeGame.Classic)
        {
            // The level list is reloaded from the saved JSON so the leaderboard total is the sum
            // of every stored per-level high score.
            string levelsJson = PlayerPrefs.GetString("AllLevel");
            GameManager.Instance.ListLevelInfos = Sydelio.Utility.FromJson<LevelInfos>(levelsJson);
            int score = 0;
            foreach (LevelInfos i in GameManager.Instance.ListLevelInfos)
            {
                score += i.HightScore;
            }
            Sydelio.GooglePlayServicesScript.ReportScore("leaderboard_highscoreclassic", score);

            TxtScore.text = GamePlay.Instance.Score.ToString();
            TxtCoin.text = GamePlay.Instance.Coin.ToString();
            int tempCoin = PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin", tempCoin + GamePlay.Instance.Coin);
        }
        else // endless
        {
            // Only a better score replaces the stored endless best, and the leaderboard receives
            // that best so far rather than this run's score.
            int tempScore = PlayerPrefs.GetInt("HightScoreEL", 0);
            if (tempScore < GamePlay.Instance.Score)
            {
                tempScore = GamePlay.Instance.Score;
                PlayerPrefs.SetInt("HightScoreEL", tempScore);
            }

            TxtScore.text = GamePlay.Instance.Score.ToString();
            TxtCoin.text = GamePlay.Instance.Coin.ToString();
            Sydelio.GooglePlayServicesScript.ReportScore("leaderboard_highscoreendless", tempScore);

            int tempCoin = PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin", tempCoin + GamePlay.Instance.Coin);
        }
    }

    public void Map()
    {
        SoundController.Instance.SoundButtonClick();
        SoundController.PlayBackgroundSound(SoundController.Instance.Menu, true);
        if (!PlayerPrefs.HasKey("cat2.removeads"))
        {
            API.Instance.ShowFull(() =>
            {
                EventDispatcherExtension.PostEvent(this, EventID.OnUI,1);
                GameManager.Instance.TypeMode=GameManager.TypeModeGame.Classic;
                UIManager.Instance.BG.SetActive(true);
                UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(false);
                UIManager.Instance.ActiveUI(Page.Map,0,gameObject);
            });
        }
        else
        {
            EventDispatcherExtension.PostEvent(this, EventID.OnUI,1);
            GameManager.Instance.TypeMode=GameManager.TypeModeGame.Classic;
            UIManager.Instance.BG.SetActive(true);
            UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(false);
            UIManager.Instance.ActiveUI(Page.Map,0,gameObject);
        }
    }

    public void Shop()
    {
        EventDispatcherExtension.PostEvent(this, EventID.OnUI,1);
        UIManager.Instance.LoadingUI();
        UIManager.Instance.BG.SetActive(true);
        UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(false);
        UIManager.Instance.ActiveUI(Page.Shop,0.5f,gameObject);
        SoundController.Instance.SoundButtonClick();
    }

    public void Restart()
    {
        SoundController.Instance.SoundButtonClick();
        EventDispatcherExtension.PostEvent(this, EventID.OnRestart);
        UIManager.Instance.ActiveUI(Page.GamePlay,0,gameObject);
    }
}
