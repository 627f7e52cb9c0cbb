/*
 * Turns a WaveSpawnInfos into running spawn points. For each entry it takes a SpawnTrap from the
 * enemy pool, copies the entry's settings onto it, fills and shuffles its enemy list, marks which
 * list positions drop items or coins, and starts the portal's appear and spawn coroutines. It
 * returns the number of enemies the wave will produce.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnController
{
	public SpawnController ()
	{
	}

	public int SpawnSpawnTrap (WaveSpawnInfos _wave)
	{
		int total = 0;
		for (int i = 0; i < _wave.Spawns.Count; i++) {
			SpawnTrap t = PoolManagerController.Enemy.Spawn (TrapManager.Instance.SpawnTrapPre.gameObject, Vector3.zero, Quaternion.identity).GetComponent<SpawnTrap> ();
			// ClearList resets only the item and coin index lists, which RandomItemPower,
			// RandomItemSuper and RandomCoin refill below.
			t.ClearList ();
			t.transform.position = _wave.Spawns [i].Position;
			t.Sprite.SetActive (false);
			t.TotalEnemy = _wave.Spawns [i].TotalEnemy;
			t.NumE1 = _wave.Spawns [i].NumE1;
			t.NumE2 = _wave.Spawns [i].NumE2;
			t.NumE3 = _wave.Spawns [i].NumE3;
			t.TotalEnemyHavecoin = _wave.Spawns [i].TotalEnemyHaveCoin;
			// The returned total sums NumE1 to NumE3, not TotalEnemy; e.g. two entries of 3 + 2 +
			// 1 give 12.
			total += _wave.Spawns [i].NumE1 + _wave.Spawns [i].NumE2 + _wave.Spawns [i].NumE3;

			t.Health1 = _wave.Spawns [i].Health1;
			t.Health2 = _wave.Spawns [i].Health2;
			t.Health3 = _wave.Spawns [i].Health3;

			t.Speed1 = _wave.Spawns [i].Speed1;
			t.Speed2 = _wave.Spawns [i].Speed2;
			t.Speed3 = _wave.Spawns [i].Speed3;

			t.Score1 = _wave.Spawns [i].Score1;
			t.Score2 = _wave.Spawns [i].Score2;
			t.Score3 = _wave.Spawns [i].Score3;
			t.TotalUpgrade = _wave.Spawns [i].TotalUpgrade;
			t.TotalSuper = _wave.Spawns [i].TotalSuper;


			AddEnemytoList (t.NumE1, EnemyManager.Intance.ListBalloon [0], t, t.Health1, t.Speed1, t.Score1);
			AddEnemytoList (t.NumE2, EnemyManager.Intance.ListBalloon [1], t, t.Health2, t.Speed2, t.Score2);
			AddEnemytoList (t.NumE3, EnemyManager.Intance.ListBalloon [2], t, t.Health3, t.Speed3, t.Score3);
			RandomList (t.ListEnemy);
			t.TimeRate = _wave.Spawns [i].SpawnRate;
			t.TimeVisiable = _wave.Spawns [i].TimeVisiable;
			t.ActiveSprite ();


			// The power and super draws each skip positions the other already holds; the coin draw
			// may overlap either.
			t.RandomItemPower ();
			t.RandomItemSuper ();
			t.RandomCoin ();
			t.StartSpawn ();

		}
		return total;
	}


	void AddEnemytoList (int _num, GameObject _enemy, SpawnTrap s, int _health, float _speed, int _score)
	{
		// Settings are written onto the passed GameObject itself, which is then added _num times
		// by reference. A later call with the same object overwrites them for every entry that
		// points to it.
		Enemy e = _enemy.GetComponent<Enemy> ();
		e.healthEnemy.MaxHealth = _health;
		e.healthEnemy.ResetHealth ();
		e.SpeedMove = _speed;
		e.Score = _score;
		e.PosInit = s.transform.position;
		for (int i = 0; i < _num; i++) {
			s.ListEnemy.Add (_enemy);
		}
	}

	void RandomList (List<GameObject> list)
	{
		// Swaps each position with a randomly drawn index anywhere in the list; an empty list
		// skips the loop.
		int random = UnityEngine.Random.Range (0, list.Count);
		for (int i = 0; i < list.Count; i++) {
			GameObject temp = list [i];
			list [i] = list [random];
			list [random] = temp;
			random = UnityEngine.Random.Range (0, list.Count);
		}
	}
}
