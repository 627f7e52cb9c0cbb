/*
 * Drives the in-game HUD: it shows score, coins, level, wave banners and the boss health bar, and
 * turns gameplay events into UI changes and saved progress. Start registers one handler per event,
 * keeping each delegate in a field so OnDestroy can remove the same instance. Enabling the panel
 * resets score and coins and slides the side bars in; completing a level sets the Win state,
 * writes level results, coins, ship unlocks and achievement counts to PlayerPrefs through
 * SaveData, and hides the panel. The static Instance lets other panels such as GameOver read Score
 * and Coin after a run.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    public static GamePlay Instance;
    public TextMeshProUGUI TextScore, TextCoin, TextLevel;
    public int Score, Coin;

    [HideInInspector]
    public string UserName;

    [HideInInspector]
    public int LevelCurrent;

    [SerializeField]
    private Image ImgHealthBoss, ImgPanel;

    [SerializeField]
    private RectTransform LeftScore, RightPause;

    public RectTransform Right, Left, BarHealthBoss;
    public GameObject CoinBar;
    public Button BtnPause;
    public Text TextWaveInfo;
    public Image ImgReady; // graphic ready
    private LevelInfos LevelInfo;
    private Animation AnimTextWave;
    private PlayerController PlayerScript;
    private Boss BossScript;

    [SerializeField]
    private RectTransform ReadyObj; // animation ready
    private System.Action<object> onEatCoinHandler;
    private System.Action<object> onEnemyScoreHandler;
    private System.Action<object> onPlayerStartMoveHandler;
    private System.Action<object> onPlayerEndMoveHandler;
    private System.Action<object> onLevelCompleteHandler;
    private System.Action<object> onUIHandler;
    private System.Action<object> onWayStartHandler;
    private System.Action<object> onLoadBossHandler;
    private System.Action<object> onPlayerDieHandler;
    private System.Action<object> onPlayerRevivalHandler;

    void Awake()
    {
        // The most recently woken instance becomes the static reference that other panels read.
        Instance = this;
        AnimTextWave = TextWaveInfo.GetComponent<Animation>();
        TextWaveInfo.gameObject.SetActive(false);
        PlayerScript = FindObjectOfType<PlayerController>();
    }

    void OnEnable()
    {
        GameHelper.TimeGameNormal();
        LevelCurrent = GameManager.Instance.LevelCurrent;
        LogEvent();
        UIManager.Instance.ListUI[13].SetActive(true);
        TextLevel.text = "Level  " + GameManager.Instance.LevelCurrent;

        // animation
        Left.anchoredPosition = Vector3Manager.Instance.LeftUIGamePlay;
        // Both side bars are put back at their start positions and tweened to x 60 and x -93 over
        // half a second each time the panel opens.
        RightPause.anchoredPosition = Vector3Manager.Instance.RightUIGamePlay;
        Left.DOAnchorPosX(60, 0.5f);
        RightPause.DOAnchorPosX(-93, 0.5f);
        // Score and coin counters are zeroed on every enable, so each opening starts a fresh
        // display.
        OnRestart();
        OnPlayerStartMove();
        // The boss bar is returned to its hidden position with a full fill; OnLoadBoss later
        // slides it to y -50.
        BarHealthBoss.anchoredPosition = new Vector3(0, 30);
        ImgHealthBoss.fillAmount = 1;

        if (GameManager.Instance.TypeMode == GameManager.TypeModeGame.Endless)
        {
            TextLevel.gameObject.SetActive(false);
        }
        else
        {
            TextLevel.gameObject.SetActive(true);
        }
    }

    private void LogEvent()
    {
        // The PlayerPrefs key level<n> marks a level as played, so the custom analytics event
        // fires only on the first play of each level on this device; level 4 stores key level4
        // with value 4 and sends event level4 carrying the user name.
        if (!PlayerPrefs.HasKey("level" + LevelCurrent))
        {
            Debug.Log("first play");
            PlayerPrefs.SetInt("level" + LevelCurrent, LevelCurrent);
            string eventName = "level" + LevelCurrent;
            Dictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("name", UserName);
            Analytics.CustomEvent(eventName, eventData);
        }
        else
        {
            Debug.Log("muli play");
        }
    }

    private void Start()
    {
        // Each lambda casts the event payload to the type its handler expects and is kept in a
        // field, because RemoveListener in OnDestroy needs the same delegate instance.
        onEatCoinHandler = (param) => OnEatCoin((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnEatCoin, onEatCoinHandler);
        onEnemyScoreHandler = (param) => OnEnemyDieScore((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnEnemyScore, onEnemyScoreHandler);
        onPlayerStartMoveHandler = (param) => OnPlayerStartMove();
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerStartMove, onPlayerStartMoveHandler);
        onPlayerEndMoveHandler = (param) => OnPlayerEndMove();
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerEndMove, onPlayerEndMoveHandler);
        onLevelCompleteHandler = (param) => OnLevelComplete();
        EventDispatcher.Instance.RegisterListener(EventID.OnLevelComplete, onLevelCompleteHandler);
        onUIHandler = (param) => OnUI((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, onUIHandler);
        onWayStartHandler = (param) => OnStartWave((Wave)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnWayStart, onWayStartHandler);
        onLoadBossHandler = (param) => OnLoadBoss();
        EventDispatcher.Instance.RegisterListener(EventID.OnLoadBoss, onLoadBossHandler);
        onPlayerDieHandler = (param) => OnPlayerDie();
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerDie, onPlayerDieHandler);
        onPlayerRevivalHandler = (param) => OnPlayerRevival();
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerRevival, onPlayerRevivalHandler);
        BtnPause.onClick.AddListener(Pause);
    }

    void OnLoadBoss()
    {
        BarHealthBoss.DOAnchorPosY(-50, 0.3f);
        // The boss is looked up when its load event arrives; if none is found the bar still slides
        // in but keeps its previous fill.
        BossScript = FindObjectOfType<Boss>();
        if (BossScript)
        {
            ImgHealthBoss.fillAmount = BossScript.HealthBoss.CurrentHealth / BossScript.HealthBoss.MaxHealth;
            // From here each health change on the boss tweens the fill through OnHealthChange.
            BossScript.HealthBoss.OnHealthChange += OnHealthChange;
        }
        else
            Debug.Log("Boss null");
    }

    private void Update()
    {
        // Checked every frame: the pause button is usable only while a player exists and has
        // health above zero, so pausing is blocked once the player has died.
        if (PlayerScript != null && PlayerScript.healthPlayer.CurrentHealth > 0)
        {
            BtnPause.interactable = true;
        }
            
        else
            BtnPause.interactable = false;
    }

    private void OnUI(int index)
    {
        // Any page change posted through OnUI stops running coroutines, so a pending CrtReady
        // cannot show the wave banner after gameplay is left.
        StopAllCoroutines();
    }

    private void OnPlayerDie()
    {
        // Death opens the Revive page on top; this panel itself stays active.
        UIManager.Instance.ListUI[(int)Page.Revive].SetActive(true);
    }

    private void OnPlayerRevival()
    {
    }

    private void OnHealthChange(float _currentHealth)
    {
        // The fill is the health fraction tweened over 0.2 seconds; 40 of a maximum 100 gives 0.4.
        ImgHealthBoss.DOFillAmount(_currentHealth / BossScript.HealthBoss.MaxHealth, 0.2f);
    }

    private void OnStartWave(Wave _w)
    {
        
        // Only wave 1 plays the ready sequence before its banner; later waves show the banner at
        // once, such as WAVE 3/5 for the third of five waves.
        if (_w.CurrentWave == 1)
        {
            StartCoroutine(CrtReady(_w));
        }
        else
        {
            TextWaveInfo.gameObject.SetActive(true);
            AnimTextWave.Play();
            TextWaveInfo.text = "WAVE " + _w.CurrentWave + "/" + _w.TotalWave;
        }
    }

    IEnumerator CrtReady(Wave _w) // graphic ready 
    {
        SoundController.PlaySoundEffect(SoundController.Instance.Ready);
        ReadyObj.gameObject.SetActive(true);
        ReadyObj.GetComponent<ReadyAniamation>().RunEffect(null);
    
        // The ready graphic stays on screen for the sum of these three waits before the wave
        // banner replaces it.
        yield return WaiForSecondManager.Instance.WFSREADY2;
        yield return WaiForSecondManager.Instance.WFSREADY1;
        yield return WaiForSecondManager.Instance.WFSREADY2;
        ReadyObj.gameObject.SetActive(false);
        TextWaveInfo.gameObject.SetActive(true);
        AnimTextWave.Play();
        TextWaveInfo.text = "WAVE " + _w.CurrentWave + "/" + _w.TotalWave;
    }

    private void OnEatCoin(int coin)
    {
        // Coins and score only accumulate from event payloads and are zeroed only by OnRestart.
        Coin += coin;
        TextCoin.text = Coin.ToString();
    }

    private void OnEnemyDieScore(int score)
    {
        Score += score;
        TextScore.text = Score.ToString();
    }

    private void OnPlayerStartMove()
    {
        CoinBar.SetActive(false);
        ImgPanel.DOColor(ColorManager.Instance.ColorPanelDefault0, 0.75f);
    }

    private void OnPlayerEndMove()
    {
        // The colour is snapped to ColorPanelDefault0 first so the fade to ColorPanelDefault2
        // starts from the same colour whatever tween was running before.
        ImgPanel.color = ColorManager.Instance.ColorPanelDefault0;
        CoinBar.SetActive(true);
        ImgPanel.DOColor(ColorManager.Instance.ColorPanelDefault2, 0.4f);
        // When the player stops moving while playing and alive, game time switches to the delayed
        // rate; after a win it returns to normal; in any other state it is left as it is.
        if (GameManager.Instance.GameStates == GameState.Playing && PlayerScript.healthPlayer.CurrentHealth >0)
        {
            GameHelper.TimeGameDelay();
        }
        else if (GameManager.Instance.GameStates == GameState.Win)
        {
            GameHelper.TimeGameNormal();
        }
    }

    private void OnLevelComplete()
    {
        // Win is set before saving and hiding, so OnPlayerEndMove events after this restore normal
        // time instead of delaying it.
        GameHelper.TimeGameNormal();
        GameManager.Instance.GameStates = GameState.Win;
        SaveData();
        gameObject.SetActive(false);
    }

    private void SaveData()
    {
        LevelInfos TempInfo = new LevelInfos();
        int level = GameManager.Instance.LevelCurrent;
        // Clearing level 3 unlocks the ship at index 1 and clearing level 5 the one at index 2,
        // each only if that ship is not already unlocked.
        if (level == 3 && GameData.Instance.ArrayShipState[1] != (int)TypeState.UnLocked)
        {
            GameData.Instance.SaveShipState((int)TypeState.UnLocked, 2, 1);
        }

        if (level == 5 && GameData.Instance.ArrayShipState[2] != (int)TypeState.UnLocked)
        {
            GameData.Instance.SaveShipState((int)TypeState.UnLocked, 3, 2);
        }

        // Levels 10, 20 and 35 each add one to the achievement counter at index 9.
        if (level == 10)
        {
            GameData.DataAchievements.ArrayAchievements[9] += 1;
        }
        else if (level == 20)
        {
            GameData.DataAchievements.ArrayAchievements[9] += 1;
        }
        else if (level == 35)
        {
            GameData.DataAchievements.ArrayAchievements[9] += 1;
        }

        string levelsJson = PlayerPrefs.GetString("AllLevel");
        // The saved list is reloaded before editing, so this run changes only its own entry and
        // the next one before the whole list is written back.
        GameManager.Instance.ListLevelInfos = Sydelio.Utility.FromJson<LevelInfos>(levelsJson);
        // Play time is the whole seconds since PlayerController.startTime, with the fraction
        // dropped by the cast.
        GameManager.Instance.TimeGameInLevel = (int) (Time.time - PlayerController.startTime);
        int tempCoin = PlayerPrefs.GetInt("Coin");
        PlayerPrefs.SetInt("Coin", tempCoin + Coin);

        TempInfo.IsOpen = true;
        TempInfo.Level = "Level " + level;
        TempInfo.Score = Score;
        TempInfo.Coin = Coin;
        TempInfo.TimeClear = GameManager.Instance.TimeGameInLevel;
        // The list is zero-based, so level n is at index n-1; the new entry keeps the larger of
        // this score and the stored high score, so level 3 scored 500 against a stored 800 gets
        // Score 500 and HightScore 800 at index 2.
        if (Score > GameManager.Instance.ListLevelInfos[level - 1].HightScore)
            TempInfo.HightScore = Score;
        else
            TempInfo.HightScore = GameManager.Instance.ListLevelInfos[level - 1].HightScore;
        GameManager.Instance.ListLevelInfos[level - 1] = TempInfo;
        // Below level 35 the next entry, at index level, is opened and MaxLV is raised to level+1
        // if lower; clearing level 3 opens index 3 and sets MaxLV to 4 when it was 3 or less,
        // while level 35 opens nothing further.
        if (GameManager.Instance.LevelCurrent < 35)
        {
            GameManager.Instance.ListLevelInfos[level].IsOpen = true;
            int maxLV = PlayerPrefs.GetInt("MaxLV", 1);
            if (maxLV < level + 1)
            {
                maxLV = level + 1;
                PlayerPrefs.SetInt("MaxLV", maxLV);
            }
        }

        levelsJson = Sydelio.Utility.ToJson(GameManager.Instance.ListLevelInfos);
        PlayerPrefs.SetString("AllLevel", levelsJson);
    }

    private void Pause()
    {
        // Pausing records the state, pauses game time, stops all sound, shows the Pause page and
        // hides this panel; Pause.Continue reverses these steps.
        GameManager.Instance.GameStates = GameState.Pause;
        GameHelper.TimeGamePause();
        SoundController.StopAll();
        UIManager.Instance.ListUI[(int)Page.Pause].SetActive(true);
        gameObject.SetActive(false);
        // Without the remove-ads key a full-screen ad is also requested, with an empty callback
        // because the Pause page is already shown.
        if (!PlayerPrefs.HasKey("cat2.removeads"))
            API.Instance.ShowFull(() => { });
    }

    public void OnRestart()
    {
        Score = 0;
        Coin = 0;
        TextCoin.text = Coin.ToString();
        TextScore.text = Score.ToString();
    }

    void OnDisable()
    {
        // Disabling hides the wave banner and both ready graphics, so an interrupted ready
        // sequence does not stay on screen when the panel opens again.
        TextWaveInfo.gameObject.SetActive(false);
        ImgReady.gameObject.SetActive(false);
        ReadyObj.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // A null handler means Start never ran, so nothing was registered and there is nothing to
        // remove.
        if (onEatCoinHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnEatCoin, onEatCoinHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnEnemyScore, onEnemyScoreHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerStartMove, onPlayerStartMoveHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerEndMove, onPlayerEndMoveHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerDie, onPlayerDieHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnLevelComplete, onLevelCompleteHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, onUIHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnWayStart, onWayStartHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnLoadBoss, onLoadBossHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerRevival, onPlayerRevivalHandler);
    }
}
