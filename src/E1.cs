/*
 * On death, this enemy bumps daily quest counter 0 and returns itself to the pool.
 */
using UnityEngine;

public class E1 : Enemy {

	public E1(){}

	public override void OnEnemyDie(){

		base.OnEnemyDie();
		GameData.DataDailyQuest.ListDailyQuests[0]++;
		PoolManagerController.Enemy.Despawn(transform);
	}
}
