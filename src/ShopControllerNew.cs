/*
 * Runs the shop, where ships and drones are bought with coins or real money and ships are upgraded
 * with coins. Two ScrollLoop carousels report focus changes, and the handlers then show the
 * matching model and refresh lock state, prices, level pips and buttons. That data comes from
 * GameData and from the ShopPlayerDatas and ShopDroneDatas configs, whose indexes must match the
 * carousels. The coin balance lives in PlayerPrefs under Coin and is read again before every coin
 * purchase. Coin purchases go through confirm popups wired in Start, while money purchases call
 * UnityIap with a callback that runs the unlock. Switching tabs collapses GroupRect, swaps its
 * content and grows it back.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopControllerNew : MonoBehaviour
{
    public PlayerConfigShop[] ShopPlayerDatas;
    public PlayerConfigShop[] ShopDroneDatas;

    public Button BtnDrone, BtnShip;

    public Button BtnUpgrade;

    public Button BtnBuyCoinD, BtnbuyDolaD;
    public Button BtnBuyCoinS, BtnbuyDolaS;

    public GameObject BtnShipOn, BtnShipOff;
    public GameObject BtnDroneOn, BtnDroneOff;
    public GameObject ImgMaxlv;
    public GameObject LockObj, UnlockObj, ImgOwnerDrone;

    public Transform UpgradeObj;
    public Transform TriangleObj;

    public GameObject TapShip;
    public GameObject InforShip;

    public GameObject TapDrone;
    public GameObject InforDrone;

    public ScrollLoop ScrollLoopD;
    public ScrollLoop ScrollLoopC;

    public TextMeshProUGUI TxtCoin, TxtCoinS, TxtDolaS;
    public TextMeshProUGUI TxtCostUp;
    public TextMeshProUGUI TxtCoinD, TxtDolaD;
    public TextMeshProUGUI TxtInfoLock;
    public TextMeshProUGUI TxtInfoD;

    public GameObject[] ArrCat;
    public GameObject[] ArrDrone;
    public RectTransform GroupRect;

    public GameObject[] ImgTriangle;
    public GameObject[] ImgUpgrade;

    public PopupDefineBuy PuDefineBuyShip;
    public PopupDefineBuy PuDefineBuyDrone;

    /// <summary>
    /// Indexed by ship carousel index. An entry is visible only while that ship is Locked, so empty
    /// strings fill the slots that have no requirement.
    /// </summary>
    readonly string[] ArrTitleShip = {"","Unlock after clearing Level 3", "Unlock after clearing Level 5" , "", "" , "Require all other ships to unlock"};
    /// <summary>
    /// Same rule for drones: the text shows only while the drone is Locked.
    /// </summary>
    readonly string[] ArrTitleDrone = { "", "", "", "Unlock after defeat Supermouse", "Unlock after defeat Captain Mice", "Unlock after defeat Green Rat", "Unlock after defeat Wonder Mousy", "Unlock after defeat Throdent" };

    private void OnEnable()
    {
        // Each opening reads state again and grows the panel from the zero height left by
        // OnDisable. It may also make the last ship buyable before the balance is shown.
        CheckUnlock(ScrollLoopC.CurIndex);
        CheckUnlockDrone(ScrollLoopD.CurIndex);
        GroupRect.DOSizeDelta(new Vector2(560f, 536f), 0.4f);
        CheckUnlockShip6();
        TxtCoin.text =  PlayerPrefs.GetInt("Coin").ToString();
        GameObjectManager.Instance.Player.SetActive(false);
    }
    private void Start()
    {
        BtnUpgrade.onClick.AddListener(UpdateShip);
        BtnBuyCoinS.onClick.AddListener(BuyShipCoin);
        BtnbuyDolaS.onClick.AddListener(BuyShipDola);

        BtnBuyCoinD.onClick.AddListener(BuyDroneCoin);
        BtnbuyDolaD.onClick.AddListener(BuyDroneDola);

        ScrollLoopC.OnFocusComplete += OnFocusShipComplete;
        ScrollLoopD.OnFocusComplete += OnFocusDroneComplete;

        PuDefineBuyShip.YesEvent += YesBuyShip;
        PuDefineBuyShip.NoEvent += NoBuyShip;

        PuDefineBuyDrone.YesEvent += YesBuyDrone;
        PuDefineBuyDrone.NoEvent += NoBuyDrone;
        // The ship tab is the default when the shop starts.
        CheckTapActive(1);
    }
  
    private void YesBuyShip()
    {
        // The balance is read again from PlayerPrefs. With 1200 coins and a CostCoin of 1000, 200
        // are left and the ship unlocks; with 900 coins nothing is spent and ListUI entry 14 opens
        // instead. The popup closes in both cases.
        int tempCoin = PlayerPrefs.GetInt("Coin");
        if (tempCoin >= ShopPlayerDatas[ScrollLoopC.CurIndex].CostCoin)
        {
            tempCoin -= ShopPlayerDatas[ScrollLoopC.CurIndex].CostCoin;
            TxtCoin.text = tempCoin.ToString();
            PlayerPrefs.SetInt("Coin", tempCoin);
            // This purchase may complete the set of other ships, so CheckUnlockShip6 runs straight
            // after the save.
            GameData.Instance.SaveShipState((int)TypeState.UnLocked, ScrollLoopC.CurIndex + 1, ScrollLoopC.CurIndex);
            CheckUnlockShip6();
            UnlockObj.SetActive(true);
            LockObj.SetActive(false);
            BtnUpgrade.gameObject.SetActive(true);
        }
        else
        {
            UIManager.Instance.ListUI[14].SetActive(true);
        }

        PuDefineBuyShip.gameObject.SetActive(false);
    }
    private void NoBuyShip()
    {
        PuDefineBuyShip.gameObject.SetActive(false);
    }

    private void YesBuyDrone()
    {
        int tempCoin = PlayerPrefs.GetInt("Coin");
        if (tempCoin >= ShopDroneDatas[ScrollLoopD.CurIndex].CostCoin)
        {
            tempCoin -= ShopDroneDatas[ScrollLoopD.CurIndex].CostCoin;
            TxtCoin.text = tempCoin.ToString();
            PlayerPrefs.SetInt("Coin", tempCoin);
            BtnBuyCoinD.gameObject.SetActive(false);
            BtnbuyDolaD.gameObject.SetActive(false);
            ImgOwnerDrone.SetActive(true);
            // Achievement counter 8 is raised here and in the money path, so both ways of buying a
            // drone count alike.
            GameData.DataAchievements.ArrayAchievements[8] += 1;
            GameData.Instance.SaveDroneState((int)TypeState.UnLocked, ScrollLoopD.CurIndex+1, ScrollLoopD.CurIndex);

        }
        else
        {
            UIManager.Instance.ListUI[14].SetActive(true);
        }

        PuDefineBuyDrone.gameObject.SetActive(false);
    }
    private void NoBuyDrone()
    {
        PuDefineBuyDrone.gameObject.SetActive(false);
    }

    void UpdateShip()
    {
        int tempCoin = PlayerPrefs.GetInt("Coin");
        // The upgrade cost is picked by the current level: a level-1 ship pays CoinUpdare[0], and
        // a level-4 ship pays CoinUpdare[3].
        if (tempCoin >= ShopPlayerDatas[ScrollLoopC.CurIndex].CoinUpdare[GameData.Instance.PiDatas.ShipInfos[ScrollLoopC.CurIndex].Level -1])
        {
            GameData.DataAchievements.ArrayAchievements[10] += 1;
            tempCoin -= ShopPlayerDatas[ScrollLoopC.CurIndex].CoinUpdare[GameData.Instance.PiDatas.ShipInfos[ScrollLoopC.CurIndex].Level - 1];
            PlayerPrefs.SetInt("Coin", tempCoin);
            TxtCoin.text = tempCoin.ToString();
            // After the level rises, the pip at the new level minus one lights up and the shown
            // price becomes the next step's. Going from 3 to 4 lights ImgUpgrade[3] and shows
            // CoinUpdare[3]. Because the level reaches 10, CoinUpdare needs ten entries.
            GameData.Instance.PiDatas.ShipInfos[ScrollLoopC.CurIndex].Level += 1;
            GameData.Instance.SaveDataShips();
            ImgUpgrade[GameData.Instance.PiDatas.ShipInfos[ScrollLoopC.CurIndex].Level -1].SetActive(true);
            TxtCostUp.text = ShopPlayerDatas[ScrollLoopC.CurIndex].CoinUpdare[GameData.Instance.PiDatas.ShipInfos[ScrollLoopC.CurIndex].Level - 1].ToString();

            CheckLevelMax();
        }
        else
        {
            UIManager.Instance.ListUI[14].SetActive(true);
        }
    }


    void BuyShipCoin()
    {
        PuDefineBuyShip.gameObject.SetActive(true);
    }

    void BuyShipDola()
    {
        // The callback repeats the unlock steps of YesBuyShip without touching the coin balance,
        // using the ShipPack key at the focused index.
        UnityIap.Instance.BuyConsumable(UnityIapKey.ShipPack[ScrollLoopC.CurIndex].Key, () =>
        {
            GameData.Instance.SaveShipState((int)TypeState.UnLocked, ScrollLoopC.CurIndex + 1, ScrollLoopC.CurIndex);
            CheckUnlockShip6();
            UnlockObj.SetActive(true);
            LockObj.SetActive(false);
            BtnUpgrade.gameObject.SetActive(true);
        });
    }

    void BuyDroneCoin()
    {
        PuDefineBuyDrone.gameObject.SetActive(true);
    }

    void BuyDroneDola()
    {
        // As on the ship path, the callback unlocks the drone and hides both buy buttons, using
        // the DronePack key at the focused index.
        UnityIap.Instance.BuyConsumable(UnityIapKey.DronePack[ScrollLoopD.CurIndex].Key, () =>
        {
            GameData.DataAchievements.ArrayAchievements[8] += 1;
            BtnBuyCoinD.gameObject.SetActive(false);
            BtnbuyDolaD.gameObject.SetActive(false);
            ImgOwnerDrone.SetActive(true);
            GameData.Instance.SaveDroneState((int)TypeState.UnLocked, ScrollLoopD.CurIndex+1, ScrollLoopD.CurIndex);
        });
    }

    public void ShowPanelHome()
    {
        SoundController.Instance.SoundButtonClick();
        // The return page is chosen from the name of the page that was open before. With any other
        // name, the shop returns Home only while StateUIs is Shop; otherwise the click just plays
        // its sound.
        if (UIManager.Instance.OldPage.name == "PanelSelectShip")
        {
            UIManager.Instance.ActiveUI(Page.SelectShip, 0.0f, gameObject);
        }
        else if (UIManager.Instance.OldPage.name == "PanelHome")
        {
            UIManager.Instance.ActiveUI(Page.Home, 0.0f, gameObject);
        }
        else if (UIManager.Instance.OldPage.name == "PanelGameOver")
        {
            UIManager.Instance.ActiveUI(Page.Home, 0.0f, gameObject);

        }
        else if(GameManager.Instance.StateUIs == StateUI.Shop)
        {
            UIManager.Instance.ActiveUI(Page.Home, 0.0f, gameObject);
        }
        
    }
    void OnFocusShipComplete(int idSelect)
    {
        // Only the focused ship's model and triangle marker stay visible, and its level pips are
        // refreshed.
        for (int i = 0; i < ArrCat.Length; i++)
        {
            if (idSelect == i)
            {
                ArrCat[i].SetActive(true);
                ImgTriangle[i].SetActive(true);
                ActiveLevelCurrent(i);

            }
            else
            {
                ArrCat[i].SetActive(false);
                ImgTriangle[i].SetActive(false);
            }
        }

        // Level 10 is the cap: below it the upgrade button is shown, and at it the max-level image
        // replaces the button.
        if (GameData.Instance.PiDatas.ShipInfos[idSelect].Level < 10)
        {
            ImgMaxlv.SetActive(false);
            BtnUpgrade.gameObject.SetActive(true);
        }
        else
        {
            ImgMaxlv.SetActive(true);
            BtnUpgrade.gameObject.SetActive(false);
        }

        CheckUnlock(idSelect);
        TxtInfoLock.text = ArrTitleShip[idSelect];
        // The level selects the shown upgrade price, so level 2 shows CoinUpdare[1]; the buy
        // prices come from the same config entry.
        TxtCostUp.text = ShopPlayerDatas[idSelect].CoinUpdare[GameData.Instance.PiDatas.ShipInfos[idSelect].Level-1].ToString();
        TxtCoinS.text = ShopPlayerDatas[idSelect].CostCoin.ToString();
        TxtDolaS.text = ShopPlayerDatas[idSelect].CostDola;
    }
    void OnFocusDroneComplete(int idSelect)
    {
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
        CheckUnlockDrone(idSelect);
        TxtInfoD.text = ArrTitleDrone[idSelect];

    }

    public void CheckTapActive(int indexTap)
    {
        // Tab 1 is ships and tab 2 is drones; any other value is ignored.
        switch (indexTap)
        {
            case 1:
                ShipUI();
                break;
            case 2:
                DoneUI();
                break;
            default:
                break;
        }
    }
    void CheckLevelMax()
    {
        // Tests for equality, so it acts only when the ship is exactly at 10: it raises
        // achievement counter 11 and puts the max image in place of the button.
        if (GameData.Instance.PiDatas.ShipInfos[ScrollLoopC.CurIndex].Level == 10)
        {
            GameData.DataAchievements.ArrayAchievements[11] += 1;
            ImgMaxlv.gameObject.SetActive(true);
            BtnUpgrade.gameObject.SetActive(false);
        }
    }

    void CheckUnlock(int _index)
    {
        // Locked shows the requirement text, BuyCoin shows LockObj and UnLocked shows UnlockObj;
        // any other state leaves them as they were.
        if (GameData.Instance.ArrayShipState[_index] == (int)TypeState.Locked)
        {
            SettingLockObj(true, false, false);
        }
        else if (GameData.Instance.ArrayShipState[_index] == (int)TypeState.BuyCoin)
        {
            SettingLockObj(false, true, false);
        }
        else if(GameData.Instance.ArrayShipState[_index] == (int)TypeState.UnLocked)
        {
            SettingLockObj(false,false,true);
        }
    }
    /// <summary>
    /// Check nếu như index ship 6 chưa dc mở, và có số lượng là 5 ship= unlock  thì valom6 sẽ đc upgrade
    /// </summary>
    void CheckUnlockShip6()
    {
        // Nothing is counted once the last ship is UnLocked, so it is never set back to BuyCoin.
        // With six ships, total reaches ArrCat.Length-1, which is 5, at the fifth UnLocked ship.
        int total = 0;
        for (int i = 0; i < ArrCat.Length; i++)
        {
            if (GameData.Instance.ArrayShipState[ArrCat.Length-1] != (int)TypeState.UnLocked && GameData.Instance.ArrayShipState[i] == (int)TypeState.UnLocked)
            {
                total++;
                if (total >= ArrCat.Length-1)
                {
                    GameData.Instance.SaveShipState((int)TypeState.BuyCoin, 6, ArrCat.Length-1);
                }
            }
        }
    }

    void CheckUnlockDrone(int _index)
    {
        // Locked shows only the requirement text. BuyCoin shows both buy buttons and fills their
        // prices from ShopDroneDatas. UnLocked shows only the owned image.
        if (GameData.Instance.ArrayDroneState[_index] == (int)TypeState.Locked)
        {
            SettingObjDrone(true, false, false, false);
        }
        else if (GameData.Instance.ArrayDroneState[_index] == (int)TypeState.BuyCoin)
        {
            SettingObjDrone(false, true, true, false);
            TxtCoinD.text = ShopDroneDatas[_index].CostCoin.ToString();
            TxtDolaD.text = ShopDroneDatas[_index].CostDola;
        }
        else if (GameData.Instance.ArrayDroneState[_index] == (int)TypeState.UnLocked)
        {
            SettingObjDrone(false, false, false,true);
        }
    }

    void SettingObjDrone(bool _isTxtInfo, bool _isBtnCoin, bool _isBtnDolar, bool _isOwner)
    {
        TxtInfoD.gameObject.SetActive(_isTxtInfo);
        BtnBuyCoinD.gameObject.SetActive(_isBtnCoin);
        BtnbuyDolaD.gameObject.SetActive(_isBtnDolar);
        ImgOwnerDrone.gameObject.SetActive(_isOwner);
    }

    void SettingLockObj(bool _txtInfo, bool _isLock, bool _isUnlock)
    {
        TxtInfoLock.gameObject.SetActive(_txtInfo);
        LockObj.SetActive(_isLock);
        UnlockObj.SetActive(_isUnlock);
    }

    void ActiveLevelCurrent(int index)
    {
        // Lights one pip per level, so level 4 turns on ImgUpgrade[0] through [3]. The loop runs
        // to UpgradeObj's child count, so ImgUpgrade needs at least that many entries.
        for (int i = 0; i < UpgradeObj.childCount; i++)
        {
            if(i< GameData.Instance.PiDatas.ShipInfos[index].Level)
            {
                ImgUpgrade[i].SetActive(true);
            }
            else
            {
                ImgUpgrade[i].SetActive(false);
            }
        }
    }

    public void ShipUI()
    {
        BoardAnimShip();
    }
    public void DoneUI()
    {
        BoardAnimDrone();
    }

    public void BoardAnimDrone()
    {
        // Running tweens are killed first so a half-finished grow does not fight the new collapse
        // when tabs are tapped quickly.
        GroupRect.DOKill();
        BtnShipOff.gameObject.SetActive(true);
        BtnDroneOff.gameObject.SetActive(false);
        BtnShipOn.SetActive(false);
        BtnDroneOn.SetActive(true);
        // shipoff, dronon
        TapShip.SetActive(false);
        TapDrone.SetActive(true);

        // The panel collapses to zero height in 0.2 s and the drone content is refreshed while it
        // is hidden. After a further 0.2 s wait it grows back to 560 by 536 over 0.4 s, about 0.8
        // s per switch.
        GroupRect.DOSizeDelta(new Vector2(GroupRect.sizeDelta.x, 0f), 0.2f).OnComplete(() =>
        {
            SoundController.Instance.SoundButtonClick();
            CheckUnlockDrone(ScrollLoopD.CurIndex);
            ArrDrone[ScrollLoopD.CurIndex].SetActive(true);
            InforDrone.SetActive(true);
            InforShip.SetActive(false);
            StartCoroutine(AnimGroupDrone(0.2f));
        });
    }

    public void BoardAnimShip()
    {
        // shipon, dronoff
        BtnShipOff.gameObject.SetActive(false);
        BtnDroneOff.gameObject.SetActive(true);
        BtnShipOn.SetActive(true);
        BtnDroneOn.SetActive(false);
        TapShip.SetActive(true);
        TapDrone.SetActive(false);


        GroupRect.DOKill();
        // Same sequence as the drone tab; the ship model, pips, lock view and upgrade price are
        // refreshed while the panel is collapsed.
        GroupRect.DOSizeDelta(new Vector2(GroupRect.sizeDelta.x, 0f), 0.2f).OnComplete(() =>
        {
            SoundController.Instance.SoundButtonClick();
            ArrCat[ScrollLoopC.CurIndex].SetActive(true);
            ImgTriangle[ScrollLoopC.CurIndex].SetActive(true);
            ActiveLevelCurrent(ScrollLoopC.CurIndex);
            CheckUnlock(ScrollLoopC.CurIndex);
            TxtCostUp.text = ShopPlayerDatas[ScrollLoopC.CurIndex].CoinUpdare[GameData.Instance.PiDatas.ShipInfos[ScrollLoopC.CurIndex].Level-1].ToString();
            CheckLevelMax();

            InforShip.SetActive(true);
            InforDrone.SetActive(false);
            StartCoroutine(AnimGroupShip(0.2f));
        });
    }

    IEnumerator AnimGroupDrone(float time)
    {
        // The pause is a coroutine on this component, so it stops if the shop is disabled during a
        // switch.
        yield return new WaitForSeconds(time);
        GroupRect.DOSizeDelta(new Vector2(560f, 536f), 0.4f);
    }

    IEnumerator AnimGroupShip(float time)
    {
        yield return new WaitForSeconds(time);
        GroupRect.DOSizeDelta(new Vector2(560f, 536f), 0.4f);
    }

    private void OnDisable()
    {
        // Only the height is zeroed, so the next OnEnable grows the panel from nothing.
        GroupRect.sizeDelta = new Vector2(GroupRect.sizeDelta.x, 0);
    }
}
