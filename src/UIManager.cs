/*
 * Holds the page objects and switches between them. ActiveUI records the target as CurPage at
 * once, then a coroutine waits the given delay, shows the target and hides the calling page,
 * remembering it as OldPage. Start opens Home and shows the debug page when the saved Overdrive
 * value equals true.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public GameObject CurPage, OldPage;

    public DebugPage DebugPage;
    public GiftCodePage GiftCodePage;

    public GameObject[] ListUI;

    [Space(20)]
    public GameObject BG;

    public LoadingController Loading;
    public GameObject PanelCreatedit;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SoundController.PlayBackgroundSound(SoundController.Instance.Menu, true);
        CurPage = ListUI[(int)Page.Home];
        ListUI[(int)Page.Home].SetActive(true);
        ListUI[13].SetActive(true);

        if (PlayerPrefs.GetString("Overdrive") == "true")
        {
            DebugPage.gameObject.SetActive(true);
        }
    }

    public void LoadingUI()
    {
        Loading.gameObject.SetActive(true);
        Loading.Loading();
    }

    public void ActiveUI(Page page, float second = 0, GameObject obj = null) // enumerator, ga tri thoi gian
    {
        // CurPage changes before the delay, so during a 0.5 second switch it already names the
        // page that is not yet shown.
        CurPage = ListUI[(int)page];


        StartCoroutine(IEActiveUI((int)page, second, obj));
    }

    IEnumerator IEActiveUI(int _index, float second, GameObject obj = null)
    {
        GameHelper.TimeGameNormal();
        yield return new WaitForSeconds(second);
        ListUI[_index].SetActive(true);
        // With no caller passed, the previous page stays visible and OldPage keeps its earlier
        // value.
        if (obj != null)
        {
            OldPage = obj;
            obj.SetActive(false);
        }
    }

    public void BuyCoin()
    {
        SoundController.Instance.SoundButtonClick();
        // CurPage is read before ActiveUI reassigns it, so the page hidden is the one current when
        // the button was pressed.
        ActiveUI(Page.CoinPackage, 0, CurPage);
    }

    #region ActivePanel

    public void ActivePanel(Image img)
    {
        img.gameObject.SetActive(true);
        img.color = ColorManager.Instance.ColorPanelDefault; // trang su dung hien hanh
        // The panel flashes: set to ColorPanelDefault, faded to ColorPanelDefault0 over one
        // second, then deactivated.
        img.DOColor(ColorManager.Instance.ColorPanelDefault0, 1).OnComplete(() => { img.gameObject.SetActive(false); });
    }

    #endregion
}
