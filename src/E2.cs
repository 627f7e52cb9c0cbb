/*
 * Enemy that fires the first enemy bullet prefab from PosFire when it attacks and bumps daily
 * quest counter 1 when it dies.
 */
using UnityEngine;

public class E2: Enemy {

	public E2(){}

	public override void Attack(){

		base.Attack();
		//Attack Function
		PoolManagerController.Bullet.Spawn(BulletManager.Instance.ArrBulletEnemy[0], PosFire.position, Quaternion.identity);
	}

	public override void OnEnemyDie(){
		
		base.OnEnemyDie();
		GameData.DataDailyQuest.ListDailyQuests[1]++;
		PoolManagerController.Enemy.Despawn(transform);
	}
}
