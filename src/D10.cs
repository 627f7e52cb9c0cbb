/*
 * Fires a drone's pooled bullet in time with a Spine attack animation. Each cycle plays attack2,
 * waits 0.15 s, spawns the bullet, waits 0.3 s, returns to idle and then waits wfsFire. The loop
 * ends when the player's health is no longer above zero or isFire is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class D10 : Drone
{
    SkeletonAnimation SpineAnim;
    public override void Awake()
    {
        base.Awake();
        // The skeleton is searched among children, so it may sit below the drone root; Fire uses
        // it without a null check.
        SpineAnim = GetComponentInChildren<SkeletonAnimation>();
    }
    public override void Attack()
    {
        base.Attack();
        if (crtAttack != null)
        {
            StopCoroutine(crtAttack);
        }
        if (gameObject.activeInHierarchy)
        {
            crtAttack = StartCoroutine(Fire(BulletManager.Instance.BulletDrone10.gameObject));
        }
    }
    public override IEnumerator Fire(GameObject _bullet)
    {
        while (true)
        {
            if (PlayerControll.healthPlayer.CurrentHealth > 0 && isFire)
            {
                SpineAnim.state.SetAnimation(0, "attack2", false);
                yield return new WaitForSeconds(0.15f);
                Transform trans = PoolManagerController.Bullet.Spawn(_bullet, PosFire.transform.position, Quaternion.identity).transform;
                // Clears the trails on the spawned bullet's direct children, so a reused pooled
                // bullet does not draw a streak from its last position.
                foreach (Transform tran in trans)
                {
                    TrailRenderer tr = tran.GetComponent<TrailRenderer>();
                    if(tr != null)
                    {
                        tr.Clear();
                    }
                }
                yield return new WaitForSeconds(0.3f);
                // Setting idle as a loop on track 0 replaces attack2 before the drone waits for
                // its next shot.
                SpineAnim.state.SetAnimation(0, "idle", true);
                yield return wfsFire;
            }
            else yield break;
        }
    }
}
