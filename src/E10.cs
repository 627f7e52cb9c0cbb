/*
 * Enemy derived from E9 that, when attacking, turns to face the player and fires four aimed
 * bullets. It then rotates back and resumes a looping animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using  DG.Tweening;
public class E10 : E9
{
    public GameObject BulletE;
    public E10() { }

    public override void OnEnable()
    {
        base.OnEnable();
        // Reset when the enemy is reused from the pool, so the loop in SpawnBullet can run again.
        isExplosive = false;
    }
    void Start()
    {
    }
    public override void Explositive()
    {
        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_E10, transform.position, Quaternion.identity);
    }

    public override void AttackFunction()
    {
        base.AttackFunction();
        StartCoroutine(SpawnBullet());
    }
    IEnumerator SpawnBullet()
    {
        int i = 0;
        while (i<4 && !isExplosive)
        {
            Vector3 vectorToTarget = PlayerController.Instance.transform.position  - transform.position ;
            // The +90 makes local down face the player: a player straight to the right gives Atan2
            // 0 and an angle of 90, which turns local (0,-1) onto (1,0).
            float AngleRotate = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg +90;
            transform.DORotate(new Vector3(0, 0, AngleRotate), 0.3f).OnComplete(() => {            
                SpineAnim.state.SetAnimation(0, "Attack", false);
                StartCoroutine(SpawnBullet(0.7f,AngleRotate));
                // The counter advances only once the turn finishes. The outer loop polls it every
                // 1.5 seconds, which covers the 0.3 second turn and the bullet's 0.7 second delay.
                i++;
            });
            yield return new WaitForSeconds(1.5f);
            if(i>=4)
            {
                transform.DORotate( Vector3.zero, 1);
            }
        }

        if(!isExplosive)
        {
            SpineAnim.state.SetAnimation(0, "animation", true);
        }
        else
        {
            SpineAnim.state.SetAnimation(0, "Idle_02", true);
        }
    }
    IEnumerator SpawnBullet(float second, float angle)
    {
        yield return new WaitForSeconds(second);
        PoolManagerController.Bullet.Spawn(BulletE, PosFire.position, Quaternion.Euler(0,0,angle));
    }
    public override void Attack()
    {
        StartCoroutine(SpawnBullet());
    }
    public override void OnDisable()
    {
        base.OnDisable();
    }
}
