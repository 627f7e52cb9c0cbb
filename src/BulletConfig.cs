/*
 * Stores a bullet's move speed and its per-level damage and fire-rate arrays as an editable asset.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BulletConfig", menuName = "GameData/BulletConfig", order = 1)]
public class BulletConfig : ScriptableObject
{
    public int[] Damage;
    public float SpeedMove;
    public float[] FireRate;
}
