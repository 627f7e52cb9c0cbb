/*
 * Seeds and loads persistent progress in Awake: coins (default 100), highest unlocked level
 * (default 1), a list of 51 level entries with the first open, and daily ids (one entry of five -1
 * values). Every Set* step writes defaults to PlayerPrefs before the matching Get* step reads them
 * back, so the reads never meet a missing key. TypeMode is the game mode that EnemyBalloon checks
 * when it counts kills.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System;
using Sydelio;

public class GameManager : MonoBehaviour
{
    public enum TypeModeGame
    {
        None,
        Endless,
        Classic,
    }

    public static GameManager Instance;
    public int LevelCurrent;
    public int LevelMaxUnlock;
    public int TotalCoin;
    public float TimeGameInLevel;

    public TypeModeGame TypeMode;
    public StateUI StateUIs;
    public GameState GameStates;

    public List<LevelInfos> ListLevelInfos;
    public List<ListIdDailys> ListIdDaily;
    private void Awake()
    {
        // Asks Unity for a 300 fps cap instead of the platform default.
        Application.targetFrameRate = 300;
        Instance = this;
        
        ListLevelInfos = new List<LevelInfos>();
        ListIdDaily = new List<ListIdDailys>();

        // The defaults must be written before the reads below, which assume the keys exist.
        SetCoin();
        SetMaxLevel();
        SetDataAllLevel();
        SetDataIdDaily();

        GetListLevelDataJson();
        GetListIdDaily();
        GetMaxLevel();

        LevelMaxUnlock = PlayerPrefs.GetInt("MaxLV");
        TotalCoin = PlayerPrefs.GetInt("Coin");
    }

    void SetDataAllLevel()
    {
        if (!PlayerPrefs.HasKey("AllLevel"))
        {
            // 51 entries. Index 0 stands for level 1, matching the _level - 1 lookup in
            // CanOpenLevel.
            for (int i = 0; i < 51; i++)
            {
                ListLevelInfos.Add(new LevelInfos());
            }
            ListLevelInfos[0].IsOpen = true;
            string _levelInfo = Utility.ToJson(ListLevelInfos);
           
            _levelInfo = Utility.ToJson(ListLevelInfos);
            PlayerPrefs.SetString("AllLevel", _levelInfo);

        }
        else
        {
            string _levelInfo = PlayerPrefs.GetString("AllLevel");
            // An empty stored string becomes an empty list, which the padding loop below then
            // fills.
            if (_levelInfo == string.Empty)
            {
                ListLevelInfos = new List<LevelInfos>();
            }
            else
            {
                ListLevelInfos = Utility.FromJson<LevelInfos>(_levelInfo);
            }
            // Pads a stored list shorter than 51 entries, forces level 1 open, and writes the
            // result back.
            while (ListLevelInfos.Count < 51)
            {
                ListLevelInfos.Add(new LevelInfos());
            }
            ListLevelInfos[0].IsOpen = true;
            _levelInfo = Utility.ToJson(ListLevelInfos);
            PlayerPrefs.SetString("AllLevel", _levelInfo);
        }
    }

    void SetDataIdDaily()
    {
        // Only the first run writes defaults; an existing value is not padded or checked.
        if (!PlayerPrefs.HasKey("IDDAILY"))
        {
            ListIdDaily.Add(new ListIdDailys());
            for (int i = 0; i < 5; i++)
            {
                ListIdDaily[0].ListDailys.Add(-1);
            }

            string _idDaily = Utility.ToJson(ListIdDaily);
            PlayerPrefs.SetString("IDDAILY", _idDaily);
        }
        
    }

    void SetCoin()
    {
        if (!PlayerPrefs.HasKey("Coin"))
        {
            PlayerPrefs.SetInt("Coin", 100);
        }
    }
    public void SaveCoinData()
    {
        PlayerPrefs.SetInt("Coin", TotalCoin);
    }

    void SetMaxLevel()
    {
        if (!PlayerPrefs.HasKey("MaxLV"))
        {
            PlayerPrefs.SetInt("MaxLV", 1);
        }
    }
    public void GetListLevelDataJson()
    {
        string _levelInfo = PlayerPrefs.GetString("AllLevel");
        ListLevelInfos = Utility.FromJson<LevelInfos>(_levelInfo);

    }
    public void GetListIdDaily()
    {
        string _idDaily = PlayerPrefs.GetString("IDDAILY");
        ListIdDaily =  Utility.FromJson<ListIdDailys>(_idDaily);
    }
    public void SaveListIdDaily()
    {
        string _idDaily = Utility.ToJson(ListIdDaily);
        PlayerPrefs.SetString("IDDAILY", _idDaily);
    }
    void GetMaxLevel()
    {
        // LevelCurrent starts at the highest unlocked level.
        LevelCurrent = PlayerPrefs.GetInt("MaxLV");
    }
    public bool CanOpenLevel(int _level)
    {
        // Reloads from PlayerPrefs, so the answer reflects the last saved list, not unsaved edits
        // to ListLevelInfos. _level is 1-based and must be between 1 and the list count, or the
        // indexer throws.
        GetListLevelDataJson();
        return ListLevelInfos[_level - 1].IsOpen;
    }
}

[Serializable]
public class ListIdDailys
{
    public List<int> ListDailys;
    public ListIdDailys()
    {
        // Creating the list in the constructor lets SetDataIdDaily Add to it straight away.
        ListDailys = new List<int>();
    }
}
