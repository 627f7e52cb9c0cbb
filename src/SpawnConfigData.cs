/*
 * Inspector-authored asset describing one enemy wave. It holds a list of spawn points, each with
 * its position, timing and per-type enemy counts, health, speed and score; SpawnController copies
 * these onto a pooled SpawnTrap.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[CreateAssetMenu (menuName = "GameData/Spawn Config", fileName = "Spawn Enemy Config", order = 6)]
public class SpawnConfigData : ScriptableObject
{
	public WaveSpawnInfos Waves;
}


[Serializable]
public class WaveSpawnInfos
{
	public float TimeStartWave;
	public List<SpawnInfos> Spawns = new List<SpawnInfos> ();
	public int indexRemove;

}


/// <summary>
/// The suffixes 1, 2 and 3 match EnemyManager.Intance.ListBalloon slots 0, 1 and 2 in
/// SpawnController.
/// </summary>
[Serializable]
public class SpawnInfos
{
	public Vector3 Position;
	public float Speed1;
	public float Speed2;
	public float Speed3;
	public float TimeVisiable;
	public float SpawnRate;
	public int TotalEnemy;
	public int TotalUpgrade;
	public int TotalSuper;
	public int NumE1;
	public int NumE2;
	public int NumE3;
	public int Health1;
	public int Health2;
	public int Health3;
	public int Score1;
	public int Score2;
	public int Score3;
	public int TotalCoin;
	public int TotalEnemyHaveCoin;
}
