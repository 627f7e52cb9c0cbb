/*
 * Defines a ScriptableObject asset, created from the GameData menu, plus the serializable classes
 * nested inside it. The asset holds a boss flag and an ordered list of AllData entries. Each entry
 * pairs a wave type with separate enemy, trap, gift and spawn configs. The enemy config goes
 * deepest. It nests rows of column counts, fire-rate floats, health and score int lists, path
 * indices, and Danger and Safe marker positions. Nothing here has logic; values are set and saved
 * through the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Order 1 sets the item's position within the GameData create menu.
/// </summary>
[CreateAssetMenuAttribute(fileName = "Way Config", menuName = "GameData/Way Config", order  = 1)]
public class WayConfigData : ScriptableObject
{
    /// <summary>
    /// One AllData per wave in list order; a new asset leaves this unassigned until the Inspector
    /// serializes it.
    /// </summary>
    public List<AllData> Waves;

    /// <summary>
    /// The initializer only sets the default for new assets; a saved Inspector value replaces it.
    /// </summary>
    public bool Boss = true;
}
/// <summary>
/// Serializable so Unity can draw and save each entry inside the Waves list.
/// </summary>
[System.Serializable]
public class AllData
{

    [Tooltip("Kiểu wave")]
    public TypeWaves TypeWave;
    [Tooltip("Config wave enemy")]
    public WaveEnemyInfos EnemyWaves;
    [Tooltip("Config wave trap")]
    public WaveTrapInfos TrapWaves;
    [Tooltip("Config wave gift box")]
    public WaveGiftInfos GiftWaves;
    [Tooltip("Config wave spawn enemy")]
    public WaveSpawnInfos SpawnWaves;


}
[System.Serializable]
public class WaveEnemyInfos
{
    public int TotalCoin; // tổng coin ăn trong wave
    public int TotalEnemyHaveCoin; // tổng enemy có coin
    public int TotalEnemyOfWave; // Tổng enemy xuất hiện trong wave
    [Tooltip("Khoảng cách hàng đầu tiên so với top")]
    public float TopDistance; // khoảng cách giữa enemy với trên cùng
    [Tooltip(" Khoảng cách hàng trên và hàng dưới giữa các enemies")]
    public float EnemyVerDistance; // khoảng cách từ tâm đến tâm giữa enemy trên xuống dưới
    [Tooltip("Khoảng cách ngang giữa các enemies")]
    public float EnemyHorDistance; // khoảng cách từ trái sang phải giữa các enemy
    [Tooltip("Đợi sau khoảng thời gian này way sẽ bắt đầu vào")]
    public float TimeStartWay;
    [Tooltip("Tốc độ di chuyển của enemy")]
    public float Speed;
    [Tooltip("Thời gian delay để sinh con enemy trước và con enemy sau nếu enemy di chuyển theo Path")]
    public float DelaySpawn; // thời gian delay giữa khi spawn các enemy
    [Tooltip("Tổng số hàng enemy")]
    public List <RowInfos> Row; // khai báo đối tượng RowInfo
    [Tooltip("Fire rate enemy từ 1->6")]
    public FireRateEnemy FireRate; // tốc độ bắn của enemy
    [Tooltip("Health của enemy từ 1->6")]
    public HealthEnemys Health; // số máu của enemy
    [Tooltip("Chỉ số của Path trong 1 danh sách các Path Nếu enemy sắp xếp theo cột")]
    public List<int> IndexPathColl = new List<int>(); // chỉ số của Path trong 1 danh sách các Path
    public int NumberPower;
    public int NumberSuper;
    public TypeMove TypeMove;
    public EntryStyle EntryStyle;
    public TypeMoveInMatrix TypeMoveInMatrix;
    public TypeRotate TypeRotate;
    public float TimeDelaySpawnRowColl;
    /// <summary>
    /// Starts empty; each Danger holds only a position.
    /// </summary>
    public List<Danger> Dangers = new List<Danger>(); // list Danger
    /// <summary>
    /// Starts empty, like Dangers.
    /// </summary>
    public List<Safe> Safes = new List<Safe>(); // list Safe
    public bool Protected;
    public float Speed2;
    public float TimeRate;
    public float TimeStartChange;
    public bool RandomPath;
    public int IndexPath;    
}
[System.Serializable]
public class RowInfos
{
    [Tooltip("Tổng số enemy trong 1 hàng")]
    public List<int> Coll; // số lượng enemy trong 1 hàng
    [Tooltip("Chỉ số của Path trong 1 danh sách các Path")]
    public int IndexPathRow; // chỉ số của Path trong 1 danh sách các Path
}
[System.Serializable]
public class FireRateEnemy //FireRate của enemy
{
    public List<float> FireRate = new List<float>();
}
[System.Serializable]
public class HealthEnemys // Health của enemy
{
    public List<int> Healths = new List<int>();
    public List<int> Scores = new List<int>();
}
[System.Serializable]
public class Danger // Position Danger
{
    /// <summary>
    /// Stored as a full Vector3, so z is kept even in a 2D layout.
    /// </summary>
    public Vector3 Position;
}
[System.Serializable]
public class Safe // Position Safe
{
    public Vector3 Position;
}
