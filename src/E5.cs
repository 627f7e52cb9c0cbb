/*
 * Enemy that fires the third enemy bullet prefab from PosFire when it attacks and bumps daily
 * quest counter 4 when it dies.
 */
using UnityEngine;

public class E5 : Enemy {

	public E5(){}

	public override void Attack(){

		base.Attack();
		//Attack Function
		PoolManagerController.Bullet.Spawn(BulletManager.Instance.ArrBulletEnemy[2], PosFire.position,Quaternion.identity);
	}

	public override void OnEnemyDie(){
		
		base.OnEnemyDie();
		GameData.DataDailyQuest.ListDailyQuests[4]++;
		PoolManagerController.Enemy.Despawn(transform);
	}
}
