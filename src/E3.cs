/*
 * Enemy whose attack spawns the second enemy bullet prefab and parents it to itself, so the bullet
 * moves with the enemy. It counts daily quest slot 2 on death.
 */
using UnityEngine;

public class E3 : Enemy {


	private GameObject DanTu;

	public E3(){}

    public override void OnEnable()
    {
        base.OnEnable();
        // Enemies are reused from the pool, so a bullet still attached from a previous life is
        // returned to the pool on enable and on disable.
        if(DanTu != null && DanTu.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(DanTu.transform);
        }
    }

    public override void Attack(){
		base.Attack();
		//Attack Function
		DanTu = PoolManagerController.Bullet.Spawn(BulletManager.Instance.ArrBulletEnemy[1], PosFire.position, Quaternion.identity).gameObject;
        DanTu.transform.SetParent(transform);
    }
    
	public override void OnEnemyDie(){
		base.OnEnemyDie();
		GameData.DataDailyQuest.ListDailyQuests[2]++;
		PoolManagerController.Enemy.Despawn(transform);
	}

    public override void OnDisable()
    {
        base.OnDisable();
        if (DanTu != null && DanTu.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(DanTu.transform);
        }
    }
}
