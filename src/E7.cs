/*
 * Pooled enemy that counts its kills in daily-quest slot 6 and returns itself to the pool.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Experimental.U2D;

public class E7 : Enemy
{
    //POOLING
    
    public override void OnEnemyDie()
    {
        base.OnEnemyDie();


        GameData.DataDailyQuest.ListDailyQuests[6]++;

        PoolManagerController.Enemy.Despawn(transform);


    }
}
