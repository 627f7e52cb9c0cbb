/*
 * Asset holding one gift wave. Each WaveGiftConfig entry drives one box through GiftBoxManager.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Gift Config", menuName = "GameData/Gift Config", order = 5)]
public class GiftConfigData : ScriptableObject
{
    public WaveGiftInfos Waves;
}

[System.Serializable]
public class WaveGiftInfos
{
    [Tooltip("Sau khoảng thời gian này sẽ sinh hộp quà")]
    public float WaitTime;

    [Tooltip("Tổng số hộp quà lớn")]
    public int TotalGiftLarge;

    [Tooltip("Tổng số hộp quà trung bình")]
    public int TotalGiftMedium;

    [Tooltip("Tổng số hộp quà nhỏ")]
    public int TotalGiftSmall;

    [Tooltip("Tổng số item trong xuât hiện trong tổng số hộp quà")]
    public int NumberUpgradeItem;

    public List<WaveGiftConfig> ListGifts = new List<WaveGiftConfig> ();
}

/// <summary>
/// Field use in GiftBoxController: TimeStart is the delay in seconds before falling, Speed is units
/// per second, PositionX is the start X at y = 8, Health becomes MaxHealth, TotalCoin is divided by
/// 10 to get the coin count, and TotalUpgrade and TotalSuper are the item counts.
/// </summary>
[System.Serializable]
public class WaveGiftConfig
{
    public float TimeStart;
    public float Speed;
    public float PositionX;
    public float Health;
    public int TotalCoin;
    public int TotalUpgrade;
    public int TotalSuper;
}
