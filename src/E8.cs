/*
 * Pooled enemy that counts its kills in daily-quest slot 7 and returns itself to the pool.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Experimental.U2D;

public class E8 : Enemy
{
    //POOLING

    public override void OnEnemyDie()
    {
        base.OnEnemyDie();


        GameData.DataDailyQuest.ListDailyQuests[7]++;


        PoolManagerController.Enemy.Despawn(transform);


    }
}
