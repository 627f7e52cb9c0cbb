/*
 * Quest panel that switches between an achievement list and a daily list, and rebuilds the daily
 * rows. On start it compares the saved date with today's. On the same day it rebuilds
 * the rows from the mission ids kept in GameManager. On a new day it clears those ids, deletes the
 * per-mission claim keys, resets progress and draws five fresh ids. Each row is an ItemDailyNew
 * given its id and reward asset, and TxtCoinTotal is public so those rows can animate the coin
 * total here.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
    public static QuestManager Instance;
    private readonly string PathDaily = "Quest/Daily/Daily";

    private readonly string PathAchi = "Quest/Achievement/Achieve";

    [SerializeField] private Transform ContentAchievement;
    [SerializeField] private Transform ContentDaily;

    [Space(10)] [SerializeField] private GameObject ItemAchieve;

    [SerializeField] private GameObject ItemDaily;

    [Space(10)] [SerializeField] private Button BtnAchi;

    [SerializeField] private Button BtnDaily;

    [SerializeField] private Button BtnClose;

    private Image ImgAchi;

    private Image ImgDaily;
    [Space(10)] [SerializeField] private Image ImgArrowAchie;

    [SerializeField] private Image ImgArrowDaily;

    private TextMeshProUGUI TxtAchie;

    private TextMeshProUGUI TxtDaily;
    [Space(10)] 
    
    public TextMeshProUGUI TxtCoinTotal;
    [Space(10)] 
    [SerializeField] private Sprite SpOn;

    [SerializeField] private Sprite SpOff;
    [Space(10)] 
    [SerializeField] private TMP_FontAsset FontOn;

    [SerializeField] private TMP_FontAsset FontOff;
    [Space(10)] 
    [SerializeField] private GameObject ScrollAchieve;
    
    [SerializeField] private GameObject ScrollDaily;

    [SerializeField] private Image PanelBg;

    private void Awake()
    {
        // Instance is set in Awake so that rows created later in Start can reach TxtCoinTotal.
        Instance = this;
        ImgAchi = BtnAchi.GetComponent<Image>();
        ImgDaily = BtnDaily.GetComponent<Image>();
        TxtAchie = BtnAchi.GetComponentInChildren<TextMeshProUGUI>();
        TxtDaily = BtnDaily.GetComponentInChildren<TextMeshProUGUI>();
    }

    private void OnEnable()
    {
        TxtCoinTotal.text = PlayerPrefs.GetInt("Coin").ToString();
        UIManager.Instance.ActivePanel(PanelBg);
        GameObjectManager.Instance.Player.SetActive(false);
        A();
    }


    /// <summary>
    /// Moves every achievement row whose claim button is showing to sibling index 0, so claimable
    /// rows are listed first. A row moved later ends up above the ones moved earlier.
    /// </summary>
    public void A()
    {
        foreach (Transform row in ContentAchievement)
        {
            var script = row.GetComponent<ItemAchi>();
            if (script.BtnReward.gameObject.activeInHierarchy) row.SetSiblingIndex(0);
        }
    }

    private void Start()
    {
        BtnAchi.onClick.AddListener(ClickAchievement);
        BtnDaily.onClick.AddListener(ClickDaily);

        ScrollAchieve.SetActive(true);
        ScrollDaily.SetActive(false);

        ImgArrowAchie.gameObject.SetActive(true);
        ImgArrowDaily.gameObject.SetActive(false);
        
        // Achievement is the tab shown first, and the daily rows are built after it.
        ClickAchievement();
        RandomDailyMission();
    }

    private void RandomDailyMission()
    {
        // The date is stored and compared as year * 1000 + day of the year, e.g. 2026352.
        var today = DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear;
        if (PlayerPrefs.HasKey("Day"))
        {
            var savedDay = PlayerPrefs.GetInt("Day");
            if (today == savedDay)
            {
                CreateItemDaily();
            }
            else
            {
                GameManager.Instance.ListIdDaily[0].ListDailys.Clear();

                // Clears the claim counters Daily1 through Daily19 so the new set starts
                // unclaimed.
                for (var i = 1; i < 20; i++) PlayerPrefs.DeleteKey("Daily" + i);
                GameData.ResetDataDailyQuest();
                PlayerPrefs.SetInt("Day", today);
                CreateItemDailyFromData();
            }
        }
        else
        {
            PlayerPrefs.SetInt("Day", today);
            GameManager.Instance.ListIdDaily[0].ListDailys.Clear();
            CreateItemDailyFromData();
        }
    }


    private void CreateItemDaily()
    {
        // Rows are stacked by world y from 1.65 down in steps of 1.35, giving 1.65, 0.30, -1.05,
        // -2.40 and -3.75 for five rows.
        var pos = 1.65f;
        for (var i = 0; i < GameManager.Instance.ListIdDaily[0].ListDailys.Count; i++)
        {
            var go = Instantiate(ItemDaily, Vector3.zero, Quaternion.identity);
            go.transform.SetParent(ContentDaily);
            go.transform.localScale = Vector3.one;
            go.transform.position = new Vector3(-0.08f, pos, 1f);
            var script = go.GetComponent<ItemDailyNew>();

            script.Id = GameManager.Instance.ListIdDaily[0].ListDailys[i];

            // Reward assets are loaded from Resources by id, so Id 7 loads Quest/Daily/Daily7.
            script.LoadData(PathDaily + script.Id);
            script.TxtReward.text = script.CoinReward.CoinRewards[0].ToString();
            script.TxtMission.text = script.CoinReward.MissionName;

            // A mission seen for the first time gets a claim counter of 0. Otherwise the saved
            // counter is handed to the row as its reward index.
            if (!PlayerPrefs.HasKey("Daily" + script.Id))
                PlayerPrefs.SetInt("Daily" + script.Id, 0);
            else
                script.ReceiveAchi = PlayerPrefs.GetInt("Daily" + script.Id);
            pos -= 1.35f;
        }
    }

    private void CreateItemDailyFromData()
    {
        var i = 0;
        while (i < 5)
        {
            // The int overload excludes the upper bound, so ids run from 1 to Count-1. A duplicate
            // leaves i unchanged and is drawn again, so at least five distinct ids must be
            // available.
            var idQuest = UnityEngine.Random.Range(1, GameData.DataDailyQuest.ListDailyQuests.Count);
            if (GameManager.Instance.ListIdDaily[0].ListDailys.Contains(idQuest)) continue;
            GameManager.Instance.ListIdDaily[0].ListDailys.Add(idQuest);
            i++;
        }

        GameManager.Instance.SaveListIdDaily();
        // Old rows are removed before the new set is instantiated.
        GameHelper.RemoveAllChildOnEditor(ContentDaily);
        CreateItemDaily();
    }

    private void ClickAchievement()
    {
        // The selected tab uses SpOn, FontOn and size 30, and the other tab is reset to SpOff,
        // FontOff and size 26. ClickDaily mirrors this for the daily tab.
        ImgAchi.sprite = SpOn;
        ImgAchi.SetNativeSize();
        TxtAchie.font = FontOn;
        TxtAchie.fontSize = 30;
        SetupBtnDaily();
        
        ScrollAchieve.SetActive(true);
        ScrollDaily.SetActive(false);
        ImgArrowAchie.gameObject.SetActive(true);
        ImgArrowDaily.gameObject.SetActive(false);
    }

    private void ClickDaily()
    {
        ImgDaily.sprite = SpOn;
        ImgDaily.SetNativeSize();
        TxtDaily.font = FontOn;
     
        TxtDaily.fontSize = 30;
        SetupBtnAchie();
        ScrollAchieve.SetActive(false);
        ScrollDaily.SetActive(true);
        ImgArrowAchie.gameObject.SetActive(false);
        ImgArrowDaily.gameObject.SetActive(true);
    }

    public void CloseClick()
    {
        UIManager.Instance.ActiveUI(Page.Home, 0f, gameObject);
    }

    private void SetupBtnAchie()
    {
        ImgAchi.sprite = SpOff;
        ImgAchi.SetNativeSize();
        TxtAchie.font = FontOff;
        TxtAchie.fontSize = 26;
    }

    private void SetupBtnDaily()
    {
       
        ImgDaily.sprite = SpOff;
        ImgDaily.SetNativeSize();
        TxtDaily.font = FontOff;
  
        TxtDaily.fontSize = 26;
    }
}
