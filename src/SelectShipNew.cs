/*
 * Runs the screen before a game where two ScrollLoop carousels pick a ship and a drone. Their
 * focus events show the matching model and the ship's name, and decide whether Play or Shop is
 * offered. Lock state comes from GameData's ArrayShipState and ArrayDroneState. Play is made
 * clickable only when a handler finds its own item UnLocked and the other handler's flag is
 * already true. OnEnable re-runs both handlers each time the screen opens. Play posts the chosen
 * indexes and switches to gameplay, while Shop and Close hand control to UIManager.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using Firebase.Analytics;

public class SelectShipNew : MonoBehaviour
{
    public ScrollLoop ScrollLoopD;
    public ScrollLoop ScrollLoopC;
    public TextMeshProUGUI TxtName;
    public Image PanelBg;

    public GameObject[] ArrCat;
    public GameObject[] ArrDrone;

    public Button BtnPlay;
    public Button BtnShop;
    public int idCat = 0;
    public int idDrone = 0;
    /// <summary>
    /// Indexed by the ship carousel index, so it needs one entry per element of ArrCat.
    /// </summary>
    private readonly string[] ListNameCat = { "Lancelot", "Gawain", "Mordred", "Kay" , "Galahad", "Arthur" };
    /// <summary>
    /// Kept between focus events so each handler can tell whether the other carousel's current
    /// choice is unlocked; both start false.
    /// </summary>
    private bool catUnlock ;
    private bool droneUnlock ;
    private void Awake()
    {
        BtnShop.gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        // Both handlers run on every enable because state may have changed in the shop. The drone
        // call runs second and settles Play: a ship that is unlocked with a drone that is locked
        // leaves Play disabled, even if stale flags enabled it in the first call.
        OnFocusShipComplete(ScrollLoopC.CurIndex);
        OnFocusDroneComplete(ScrollLoopD.CurIndex);
        CheckUnlockDrone();
        CheckUnlockShip();
        GameObjectManager.Instance.Player.SetActive(true);
    }
    void Start()
    {
        ScrollLoopC.OnFocusComplete += OnFocusShipComplete;
        ScrollLoopD.OnFocusComplete += OnFocusDroneComplete;
        TxtName.text = ListNameCat[ScrollLoopC.CurIndex];
        AddListenerBtn();
    }

    void AddListenerBtn()
    {
        BtnPlay.onClick.AddListener(StartGame);
        BtnShop.onClick.AddListener(GoShop);
    }

    void OnFocusShipComplete(int idSelect)
    {
        idCat = idSelect;
        // State is read at the carousel's current index rather than idSelect. Locked and BuyCoin
        // both count as not owned. An UnLocked ship on its own changes no buttons, so Shop and the
        // dimmed Play stay until the drone is unlocked as well.
        if (GameData.Instance.ArrayShipState[ScrollLoopC.CurIndex] == (int)TypeState.Locked
            || GameData.Instance.ArrayShipState[ScrollLoopC.CurIndex] == (int)TypeState.BuyCoin)
        {
            BtnShop.gameObject.SetActive(true);
            SettingBtnPlay(false, ColorManager.Instance.ColorDefaultOpacity);
            catUnlock = false;
        }
        else if(GameData.Instance.ArrayShipState[ScrollLoopC.CurIndex] == (int)TypeState.UnLocked)
        {
            catUnlock = true;
            if (droneUnlock && catUnlock)
            {
                BtnShop.gameObject.SetActive(false);
                SettingBtnPlay(true, ColorManager.Instance.ColorDefault);
            }
        }


        // Shows only the model at the focused index and hides the rest; an idSelect past the end
        // of ArrCat hides every model and leaves the name unchanged.
        for (int i = 0; i < ArrCat.Length; i++)
        {
            if (idSelect == i)
            {
                ArrCat[i].SetActive(true);
                TxtName.text = ListNameCat[i];
            }
            else
            {
                ArrCat[i].SetActive(false);
            }
        }
    }

    void OnFocusDroneComplete(int idSelect)
    {
        idDrone = idSelect;
        // Mirrors the ship handler: this call sets droneUnlock and enables Play only if catUnlock
        // is already true.
        if (GameData.Instance.ArrayDroneState[idDrone] == (int)TypeState.Locked
            || GameData.Instance.ArrayDroneState[idDrone] == (int)TypeState.BuyCoin)
        {
            BtnShop.gameObject.SetActive(true);
            SettingBtnPlay(false, ColorManager.Instance.ColorDefaultOpacity);
            droneUnlock = false;
        }
        else if (GameData.Instance.ArrayDroneState[idDrone] == (int)TypeState.UnLocked)
        {
            droneUnlock = true;
            if (droneUnlock && catUnlock)
            {
                BtnShop.gameObject.SetActive(false);
                SettingBtnPlay(true, ColorManager.Instance.ColorDefault);
            }
        }
        for (int i = 0; i < ArrDrone.Length; i++)
        {
            if (idSelect == i)
            {
                ArrDrone[i].SetActive(true);
            }
            else
            {
                ArrDrone[i].SetActive(false);
            }
        }
    }

    void CheckUnlockDrone()
    {
        for (int i = 0; i < ArrDrone.Length; i++)
        {
            // Drones that are owned or buyable lose the overlay that is the second child of their
            // carousel item, so carousel children must follow the order of ArrDrone.
            if (GameData.Instance.ArrayDroneState[i] == (int)TypeState.UnLocked || GameData.Instance.ArrayDroneState[i] == (int)TypeState.BuyCoin)
            {
                Transform obj = ScrollLoopD.transform.GetChild(i).GetChild(1);
                if (obj != null)
                {
                    obj.gameObject.SetActive(false);
                }
                else
                {
                    Debug.Log("Is null:" + ScrollLoopD.transform.GetChild(i).name);
                }
            }
        }
    }

    void CheckUnlockShip()
    {
        // With six ships, once five are UnLocked and the last is not, the last ship is saved as
        // BuyCoin. Only UnLocked ships lose their overlay here; BuyCoin ships keep it.
        int total = 0;
        for (int i = 0; i < ArrCat.Length; i++)
        {
            if (GameData.Instance.ArrayShipState[i] == (int)TypeState.UnLocked)
            {
                total++;
                Transform obj = ScrollLoopC.transform.GetChild(i).GetChild(1);
                if (obj != null)
                {
                    obj.gameObject.SetActive(false);
                }
                else
                {
                    Debug.Log("Is null:" + ScrollLoopC.transform.GetChild(i).name);
                }
                if (total >= ArrCat.Length - 1 && GameData.Instance.ArrayShipState[ArrCat.Length-1] != (int)TypeState.UnLocked)
                {
                    GameData.Instance.SaveShipState((int)TypeState.BuyCoin,6,ArrCat.Length - 1);
                }
            }
        }
    }
    void SettingBtnPlay(bool isPlay,Color color)
    {
        BtnPlay.image.color = color;
        BtnPlay.interactable = isPlay;
    }
    void StartGame()
    {
        SoundController.Instance.SoundButtonClick();
        SoundController.PlayBackgroundSound(SoundController.Instance.GamePlay, true);
        PosEvent();
        FirebaseAnalytics.LogEvent("level_play", "level", GameManager.Instance.LevelCurrent);
    }

    void PosEvent()
    {
        // Listeners get OnReady first, then the chosen ship and drone indexes, before this screen
        // hides itself and the gameplay page appears.
        this.PostEvent(EventID.OnReady);
        this.PostEvent(EventID.OnSelectPlayer, idCat);
        this.PostEvent(EventID.OnSelectDrone, idDrone);
        PlayerPrefs.SetInt("IdDrone", idDrone);
        UIManager.Instance.BG.SetActive(false);
        UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(true);
        gameObject.SetActive(false);
    }

    void GoShop()
    {
        // StateUIs is set to Shop before the switch; the shop's back handler returns to Home when
        // it finds this state and no known previous page.
        GameManager.Instance.StateUIs = StateUI.Shop;
        UIManager.Instance.LoadingUI();
        UIManager.Instance.BG.SetActive(true);
        UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(false);
        UIManager.Instance.ActiveUI(Page.Shop, 0.5f, gameObject);
        SoundController.Instance.SoundButtonClick();

    }

    public void CloseClick()
    {
        // Closing marks the state as ArcadeMap and shows the map with no delay.
        GameManager.Instance.StateUIs = StateUI.ArcadeMap;
        SoundController.Instance.SoundButtonClick();
        UIManager.Instance.ActiveUI(Page.Map, 0.0f, gameObject);
    }

}
