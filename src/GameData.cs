/*
 * Loads persistent player data from PlayerPrefs in Awake and writes defaults first where none
 * exist. Achievements (17 ints) and daily quests (18 ints) are held in static JSON-backed objects
 * that other classes increment directly and then persist through the static Save methods. Ship
 * infos are stored as JSON, while drone and ship states use one int key each. Level-complete and
 * game-over events raise fixed counters in both lists and save them.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData Instance;
    public static AchievementManagers DataAchievements;
    public static DailyQuestManagers DataDailyQuest;
    public PlayerInfoManager PiDatas;
    public int[] ArrayDroneState;
    public int[] ArrayShipState;

    private void Awake()
    {
        Instance = this;
        // The sizes match the indices written by DroneState (0–7) and ShipState (0–5). They must
        // be allocated before those calls below.
        ArrayDroneState = new int[8];
        ArrayShipState = new int[6];
        GetDataAchievements();
        GetDataDailyQuest();  
        GetDataShips();
        DroneState();
        ShipState();
    }

    private void Start()
    {
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver,(parm) => OnGameOver());
        EventDispatcher.Instance.RegisterListener(EventID.OnLevelComplete, (parm) => OnLevelComplete());
    }

    private void OnLevelComplete()
    {
        // Increments achievement 12 and daily quest 9 on level complete, and the handler below
        // increments 13 and 10 on game over. Both save immediately.
        DataAchievements.ArrayAchievements[12]++;
        DataDailyQuest.ListDailyQuests[9]++;
        SaveDataAchievements();
        SaveDataDailyQuest();
    }
    private void OnGameOver()
    {
        DataAchievements.ArrayAchievements[13]++;
        DataDailyQuest.ListDailyQuests[10]++;
        SaveDataAchievements();
        SaveDataDailyQuest();
    }

    #region DATA_ACHIEMENT
    public void GetDataAchievements()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key. In that case a default
        // record is written first, so the FromJson call below always has stored JSON to parse.
        if (PlayerPrefs.GetString("DataAchievements") == string.Empty)
        {
            SetDataAchievements();
        }
        DataAchievements = JsonUtility.FromJson<AchievementManagers>(PlayerPrefs.GetString("DataAchievements"));
    }

    void SetDataAchievements()
    {
        AchievementManagers _data = new AchievementManagers();
        // JsonUtility cannot serialize a bare array, which is why the counters sit inside a
        // wrapper object.
        _data.ArrayAchievements = new int[17];
        PlayerPrefs.SetString("DataAchievements", JsonUtility.ToJson(_data));
    }
    public static void SaveDataAchievements()
    {
        string _data = JsonUtility.ToJson(DataAchievements);
        PlayerPrefs.SetString("DataAchievements", _data);
        // The round trip replaces the static object with a fresh copy. Code that kept a reference
        // to the old DataAchievements no longer sees later changes.
        DataAchievements = JsonUtility.FromJson<AchievementManagers>(_data);
    } 
    #endregion

    #region DATA_DAILY_QUEST
    public void GetDataDailyQuest()
    {
        if (PlayerPrefs.GetString("DataQuests") == string.Empty)
        {
            SetDataDailyQuest();
        }
        DataDailyQuest = JsonUtility.FromJson<DailyQuestManagers>(PlayerPrefs.GetString("DataQuests"));
    }

    public static void SetDataDailyQuest()
    {
        DailyQuestManagers _data = new DailyQuestManagers();
        _data.ListDailyQuests = new List<int>();
        // Seeds 18 zeroed quest counters.
        for (int i = 0; i < 18; i++)
        {
            _data.ListDailyQuests.Add(0);
        }
        PlayerPrefs.SetString("DataQuests", JsonUtility.ToJson(_data));
    }

    public static void ResetDataDailyQuest()
    {
        // Zeroes every counter but keeps the list length, then persists the result.
        for (int i = 0; i < DataDailyQuest.ListDailyQuests.Count; i++)
        {
            DataDailyQuest.ListDailyQuests[i] = 0;
        }
        SaveDataDailyQuest();
    }
    public static void SaveDataDailyQuest()
    {
        string _data = JsonUtility.ToJson(DataDailyQuest);
        PlayerPrefs.SetString("DataQuests", _data);
        DataDailyQuest = JsonUtility.FromJson<DailyQuestManagers>(_data);
    }
    #endregion

    /// <summary>
    /// Writes the default only when "Dro"+_key is absent, so defaults apply on first run and stored
    /// values win afterwards. _key is 1-based and _index 0-based: SetKeyDrone(2, BuyCoin, 1) reads
    /// "Dro2" into ArrayDroneState[1].
    /// </summary>
    void SetKeyDrone(int _key, int _value,int _index)
    {
        if (!PlayerPrefs.HasKey("Dro" + _key))
        {
            PlayerPrefs.SetInt("Dro" + _key, _value);
            ArrayDroneState[_index] = _value;
        }
        else
        {
            ArrayDroneState[_index] = (PlayerPrefs.GetInt("Dro" + _key));
        }
    }

    /// <summary>
    /// Parameters come in the order value, key, index, unlike SetKeyDrone's key, value, index.
    /// </summary>
    public void SaveDroneState(int _value, int _key, int _index)
    {
        ArrayDroneState[_index] = _value;
        PlayerPrefs.SetInt("Dro" + _key, _value);
    }

    void SetKeyShip(int _key, int _value, int _index)
    {
        if (!PlayerPrefs.HasKey("Ship" + _key))
        {
            PlayerPrefs.SetInt("Ship" + _key, _value);
            ArrayShipState[_index] = _value;
        }
        else
        {
            ArrayShipState[_index] = (PlayerPrefs.GetInt("Ship" + _key));
        }
    }

    public void SaveShipState(int _value, int _key, int _index)
    {
        ArrayShipState[_index] = _value;
        PlayerPrefs.SetInt("Ship" + _key, _value);
    }

    #region DATA_SHIP

    public void GetDataShips()
    {
        // On first run this builds six PlayerInfo entries named "S1" to "S6" at level 1 and stores
        // them.
        if (!PlayerPrefs.HasKey("ShipData"))
        {
            PiDatas = new PlayerInfoManager();
            PiDatas.ShipInfos = new List<PlayerInfo>();

            for (int i = 1; i <= 6; i++)
            {
                PlayerInfo _playerInfo = new PlayerInfo();
                _playerInfo.Name = "S" + i;
                _playerInfo.Level = 1;

                PiDatas.ShipInfos.Add(_playerInfo);
            }
            PlayerPrefs.SetString("ShipData", JsonUtility.ToJson(PiDatas));
        }
        else
        {
            PiDatas = JsonUtility.FromJson<PlayerInfoManager>(PlayerPrefs.GetString("ShipData"));
        }
    }

    public void SaveDataShips()
    {
        string _data = JsonUtility.ToJson(PiDatas);
        PlayerPrefs.SetString("ShipData", _data);
        PiDatas = JsonUtility.FromJson<PlayerInfoManager>(_data);
    }

    void DroneState()
    {
        // By default the first drone is UnLocked and the other seven are BuyCoin.
        SetKeyDrone(1, (int)TypeState.UnLocked, 0);
        SetKeyDrone(2, (int)TypeState.BuyCoin, 1);
        SetKeyDrone(3, (int)TypeState.BuyCoin, 2);
        SetKeyDrone(4, (int)TypeState.BuyCoin, 3);
        SetKeyDrone(5, (int)TypeState.BuyCoin, 4);
        SetKeyDrone(6, (int)TypeState.BuyCoin, 5);
        SetKeyDrone(7, (int)TypeState.BuyCoin, 6);
        SetKeyDrone(8, (int)TypeState.BuyCoin, 7);
    }

    void ShipState()
    {
        // Ship defaults: 1 UnLocked, 2, 3 and 6 Locked, 4 and 5 BuyCoin.
        SetKeyShip(1, (int)TypeState.UnLocked, 0);
        SetKeyShip(2, (int)TypeState.Locked, 1);
        SetKeyShip(3, (int)TypeState.Locked, 2);
        SetKeyShip(4, (int)TypeState.BuyCoin, 3);
        SetKeyShip(5, (int)TypeState.BuyCoin, 4);
        SetKeyShip(6, (int)TypeState.Locked, 5);

    }
    #endregion



}

[System.Serializable]
public class AchievementManagers
{
    public int[] ArrayAchievements;
}

[System.Serializable]
public class DailyQuestManagers
{
    public List<int> ListDailyQuests;
}
