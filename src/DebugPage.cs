/*
 * Button handlers for a debug panel that change saved progress in PlayerPrefs, add coins, unlock
 * drones, show or hide the panel, and kill every Enemy in the scene.
 */
using Sydelio;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugPage : MonoBehaviour
{
    public GameObject ButtonShowDebugObj;
    public GameObject DebugGroup;
    public InputField TxtNumCoin;
    public void OpenAllLevel()
    {
        ArcadeMapPage.UnLockAllLevel2();
    }

    public void LockAllLevel()
    {
        LockAllLevel2();
    }
    public void AddCoin()
    {
        // An empty or non-numeric field adds nothing.
        if (int.TryParse(TxtNumCoin.text, out int numCoin))
        {
            GameManager.Instance.TotalCoin += numCoin;
            GameManager.Instance.SaveCoinData();
        }
    }

    public void HideDebug()
    {
        DebugGroup.SetActive(false);
        ButtonShowDebugObj.SetActive(true);
    }

    public void ShowDebug()
    {
        DebugGroup.SetActive(true);
        ButtonShowDebugObj.SetActive(false);
    }

    public void ResetAllData()
    {
        // Deletes every PlayerPrefs key, including the Overdrive flag that the gift code page
        // sets.
        PlayerPrefs.DeleteAll();
    }

    private void LockAllLevel2()
    {
        List<LevelInfor> list = new List<LevelInfor>();
        string data = PlayerPrefs.GetString("AllLevel");

        // An empty saved string means there is no level list to change, so only a log line is
        // written.
        if (data == string.Empty)
        {
            Debug.Log("Not exists LevelInfor");
        }
        else
        {
            list = Utility.FromJson<LevelInfor>(data);
            // Assumes at least 35 saved levels: all of them are closed, then the first is reopened
            // and MaxLV is reset to 1.
            for (int i = 0; i < 35; i++)
            {
                list[i].IsOpen = false;
            }
            list[0].IsOpen = true;
            data = Utility.ToJson(list);
            PlayerPrefs.SetString("AllLevel", data);
            PlayerPrefs.SetInt("MaxLV", 1);
            Debug.Log("Save data LevelInfor success!");
        }
    }

    public void UnlockDrone()
    {
        // Drone keys run from Dro1 to Dro8, and each is set to the unlocked state whatever it held
        // before.
        for (int i = 1; i<= 8; i++)
        {
            int value = PlayerPrefs.GetInt("Dro"+i);
            value = (int)TypeState.UnLocked;
            PlayerPrefs.SetInt("Dro"+i, value);
        }
    }
    public void KillEnemy()
    {
        Enemy[] enemyList = FindObjectsOfType<Enemy>();
        foreach(Enemy enemy in enemyList)
        {
            // Protection is cleared before the 10000-point hit is applied to each enemy.
            enemy.healthEnemy.isProtected = false;
            enemy.TakeDamage(10000);
        }
    }



}
