/*
 * Settings page with toggles for sound, music and control mode, a remove-ads purchase, credits and
 * close. It also has a hidden gift code page, opened by holding the pointer on the panel for more
 * than two seconds. For sound and music, ToggleButton.IsOn true means the option is switched off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Setting : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static bool ControlMode;
    public ToggleButton BtnSound;
    public ToggleButton BtnMusic;
    public ToggleButton BtnContro;
    public Button BtnRemoveAds;

    [SerializeField] private Image PanelBg;
    private bool IsMouseDown;
    private float TimeMouseDown;

    private void OnEnable()
    {
        UIManager.Instance.ActivePanel(PanelBg);
    }

    public void Start()
    {
        // ControlMode is saved inverted: 0 means true, and a missing key defaults to 1, which
        // means false.
        ControlMode = PlayerPrefs.GetInt("ControlMode", 1) == 0;
        BtnContro.IsOn = ControlMode;
    }

    public void BtnSoundClick()
    {
        BtnSound.IsOn = !BtnSound.IsOn;

        // IsOn true means muted, so turning it on sets OnSound false. The click sound is requested
        // after the flag is updated.
        SoundController.Instance.OnSound = !BtnSound.IsOn;
        SoundController.Instance.SoundButtonClick();
        if (BtnSound.IsOn) SoundController.StopSoundEffect();
    }

    public void BtnMusicClick()
    {
        BtnMusic.IsOn = !BtnMusic.IsOn;
        SoundController.Instance.SoundButtonClick();
        SoundController.Instance.OnMusic = !BtnMusic.IsOn;
        if (BtnMusic.IsOn)
            SoundController.StopBackgroundSound();
        else
            SoundController.PlayBackgroundSound(SoundController.Instance.Menu, true);
    }

    public void BtnControllClick()
    {
        BtnContro.IsOn = !BtnContro.IsOn;
        ControlMode = BtnContro.IsOn;
        PlayerPrefs.SetInt("ControlMode", ControlMode ? 0 : 1);
        SoundController.Instance.SoundButtonClick();
    }

    public void BtnRemoveAdsClick()
    {
        SoundController.Instance.SoundButtonClick();
        // On success the product id is written under its own key as the purchased marker. No
        // failure callback is passed.
        UnityIap.Instance.BuyConsumable("cat2.removeads", () =>
        {
            PlayerPrefs.SetString("cat2.removeads", "cat2.removeads");
        }, null);
    }

    public void BtnRate()
    {
        SoundController.Instance.SoundButtonClick();
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
    }

    public void BtnRestoreClick()
    {
        SoundController.Instance.SoundButtonClick();
    }

    public void BtnFacebookClick()
    {
        SoundController.Instance.SoundButtonClick();
    }

    public void BtnCreaditsClick()
    {
        SoundController.Instance.SoundButtonClick();
        UIManager.Instance.PanelCreatedit.SetActive(true);
        gameObject.SetActive(false);
    }

    public void BtnCloseClick()
    {
        SoundController.Instance.SoundButtonClick();
        UIManager.Instance.ActiveUI(Page.Home, 0f, gameObject);
    }

    private void Update()
    {
        // Time accumulates only while the pointer is held and resets only on release. After two
        // seconds the gift code page is set active again every frame until release.
        if (IsMouseDown) TimeMouseDown += Time.deltaTime;

        if (TimeMouseDown > 2f) UIManager.Instance.GiftCodePage.gameObject.SetActive(true);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        IsMouseDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsMouseDown = false;
        TimeMouseDown = 0f;
    }
}
