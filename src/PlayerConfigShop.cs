/*
 * A Unity asset holding one player entry's shop name, prices, lock id and per-level CoinUpdare
 * costs.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Player Shop Config", menuName = "GameData/Player Shop Config", order = 5)]
public class PlayerConfigShop : ScriptableObject {
    public PlayerName Name;
    public int CostCoin;
    public string CostDola;
    public int IDLock;
    public int[] CoinUpdare;
}
