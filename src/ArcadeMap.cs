/*
 * Drives the arcade level-select map page. On enable it shows the saved coin count, calls
 * GameHelper.TimeGameNormal, slides the header widgets in and hides the player object. On disable
 * it snaps those widgets back to their start positions, so the next enable replays the same slide.
 * Start moves the line and placeholder objects under the scroll content as first siblings, which
 * draws them behind the level items, and then scrolls to the highest saved level. The buttons
 * route to the home page, the coin shop and endless mode through UIManager and GameManager, and a
 * static helper marks the first 50 saved levels as open.
 */
using DG.Tweening;
using Sydelio;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LevelInfor
{
    /// <summary>
    /// Per-level open flag that CanOpenLevel and LevelCurrent read by position in Infors.
    /// </summary>
    public bool IsOpen;

}
public class ArcadeMapPage : PageBase
{
    /// <summary>
    /// Assigned in Awake, so it refers to whichever page awoke most recently.
    /// </summary>
    public static ArcadeMapPage Instance;
    public List<LevelInfor> Infors;
    public Transform Line;
    public Transform UnderDeverlop;
    [SerializeField]
    private TextMeshProUGUI TxtTimeJackpot;
    [SerializeField]
    private TextMeshProUGUI TxtCoin;
    public GameObject LevelItemPrefab;
    public GameObject LevelItemBossPrefab;
    public Transform Contain;
    public DOTweenPath Path;
    public List<LevelItemUI> Items;
    public ScrollRect ScrollRect;
    public Button BtnBuyCoin;
    [SerializeField]
    private RectTransform HomeObj,JackpotObj,CoinBarObj,EndlessObj;

    public override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    private void OnEnable()
    {
        TxtCoin.text = PlayerPrefs.GetInt("Coin").ToString();
        GameHelper.TimeGameNormal();
        AnimUI();
        GameObjectManager.Instance.Player.SetActive(false);
    }

    void Start()
    {
        Line.transform.SetParent(Contain);
        Line.SetAsFirstSibling();
        UnderDeverlop.transform.SetParent(Contain);
        UnderDeverlop.SetAsFirstSibling();
        // MaxLV is stored 1-based, so a saved value of 3 scrolls to Items[2].
        ScrollToItem(PlayerPrefs.GetInt("MaxLV")-1);
    }
    public void GoHome()
    {
        SoundController.Instance.SoundButtonClick();
        GameManager.Instance.StateUIs = StateUI.Home;
        UIManager.Instance.ActiveUI(Page.Home, 0, this.gameObject);
    }
    public void BuyCoin()
    {
        SoundController.Instance.SoundButtonClick();
        UIManager.Instance.ActiveUI(Page.CoinPackage, 0, this.gameObject);
        // Besides handing this page to ActiveUI, the map entry in ListUI is also switched off by
        // index.
        UIManager.Instance.ListUI[(int)Page.Map].SetActive(false);
    }
    public void Endless()
    {
        SoundController.Instance.SoundButtonClick();
        // The player is turned back on here because OnEnable hid it for the map.
        GameObjectManager.Instance.Player.SetActive(true);
        GameManager.Instance.TypeMode = GameManager.TypeModeGame.Endless;
        GameManager.Instance.StateUIs = StateUI.SelectShip;
      
        UIManager.Instance.ActiveUI(Page.SelectShip, 0, this.gameObject);
    }
    public bool CanOpenLevel(int level)
    {
        // The level is 1-based, so level 1 reads Infors[0].
        return Infors[level - 1].IsOpen;
    }
    void ScrollToItem(int level)
    {
        // Takes the item's y inside the content, then maps it into the scrollable range. It
        // subtracts 1280 from the content height and 640 from the item y. Example: content height
        // 2280 gives a range of 1000, and an item at y 1140 gives (1140-640)/1000 = 0.5.
        float posY = Items[level].GetComponent<RectTransform>().anchoredPosition.y;
        float contentSizey = ScrollRect.content.rect.height - 1280f;
        ScrollRect.verticalNormalizedPosition = (posY - 640f) / contentSizey ;
    }
    public int LevelCurrent()
    {
        int maxLV = 0;
        // Checks exactly the first 50 entries and returns the highest open 0-based index. It
        // returns 0 when no entry is open or only entry 0 is open.
        for (int i = 0; i < 50; i++)
        {
            if (Infors[i].IsOpen)
                if(maxLV<i)
                    maxLV = i;
        }
        return maxLV;
    }
    void AnimUI()
    {
        // Each widget tweens over 0.5s from the position OnDisable left it at.
        HomeObj.DOAnchorPosX(70,0.5f);
        CoinBarObj.DOAnchorPosX(0,0.5f);
        JackpotObj.DOAnchorPosX(50, 0.5f);
        EndlessObj.DOAnchorPos(new Vector2(-126,81), 0.5f);
    }
    private void OnDisable()
    {
        // The reset is instant, so every OnEnable slide starts from the same place.
        HomeObj.anchoredPosition = new Vector2(-60, -60);
        CoinBarObj.anchoredPosition = new Vector2(285, 0);
        JackpotObj.anchoredPosition = new Vector2(-116, 49);
        EndlessObj.anchoredPosition = new Vector2(108, 81);
    }
    public static void UnLockAllLevel2()
    {
        // Edits only the saved AllLevel JSON, not this page's Infors list. Setting MaxLV to 50
        // makes the next Start scroll to Items[49].
        List<LevelInfos> ListLevelInfos = new List<LevelInfos>();
        string dataAllLevel = PlayerPrefs.GetString("AllLevel");
        ListLevelInfos = Utility.FromJson<LevelInfos>(dataAllLevel);
        for (int i = 0; i < 50; i++)
        {
            ListLevelInfos[i].IsOpen = true;
        }
        dataAllLevel = Utility.ToJson<LevelInfos>(ListLevelInfos);
        PlayerPrefs.SetString("AllLevel", dataAllLevel);
        PlayerPrefs.SetInt("MaxLV", 50);
        

    }
}

public class BtnBuyCoin : MonoBehaviour
{
    private void Start()
    {
        // Needs a Button on the same object; clicks go to UIManager.BuyCoin.
        GetComponent<Button>().onClick.AddListener(ButtonClick);
    }
    void ButtonClick()
    {
        UIManager.Instance.BuyCoin();
       
    }
}
