/*
 * A serializable name-and-level record, and a wrapper holding a list of them as ShipInfos.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerInfo {

    public string Name;
    public int Level;
    public PlayerInfo(string name, int level) {
        Name = name;
        Level = level;
    }
    public PlayerInfo() { }
}

[System.Serializable]
public class PlayerInfoManager {
    public List<PlayerInfo> ShipInfos;
}
