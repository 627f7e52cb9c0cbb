/*
 * Asset created from the GameData menu that holds parallel Health and Score arrays.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Enemy config",menuName = "GameData/EnemyConfig", order = 2)]
public class EnemyConfig : ScriptableObject
{
    public int[] Health;
    public int[] Score;
}
