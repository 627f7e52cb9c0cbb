/*
 * Drone variant whose firing loop is timed to a Spine skeleton animation. Attack restarts the Fire
 * coroutine, which plays the attack clip, spawns a bullet partway through it, and then returns to
 * idle before the fire-rate wait.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class D8 : Drone
{
    private SkeletonAnimation SpineAnim;
    public D8() { }

    public override void Awake()
    {
        base.Awake();
        // Takes the first SkeletonAnimation found on this object or its children, and Fire assumes
        // one exists.
        SpineAnim = this.GetComponentInChildren<SkeletonAnimation>();
    }
    public override void Attack()
    {
        base.Attack();
        if (crtAttack != null)
        {
            StopCoroutine(crtAttack);
        }
        if(this.gameObject.activeInHierarchy)
        {
            crtAttack = StartCoroutine(Fire(BulletManager.Instance.BulletDrone8.gameObject));
        }
    }

    public override IEnumerator Fire(GameObject _bullet)
    {
        
        while (true)
        {
            if (PlayerControll.healthPlayer.CurrentHealth > 0 && isFire)
            {
                SpineAnim.state.SetAnimation(0, "attack", false);
                // Each shot costs 0.15 + 0.33 seconds of animation plus wfsFire, so a FireRate of
                // 1 gives one bullet every 1.48 seconds.
                yield return new WaitForSeconds(0.15f);
                Transform tForm = PoolManagerController.Bullet.Spawn(_bullet, PosFire.transform.position, Quaternion.identity);
                foreach (Transform child in tForm)
                {
                    TrailRenderer trail = child.GetComponent<TrailRenderer>();
                    if (trail != null)
                    {
                        trail.Clear();
                    }
                }
                yield return new WaitForSeconds(0.33f);
                SpineAnim.state.SetAnimation(0, "idle", true);
                yield return wfsFire;
            }
            else
            {
                yield break;
            }
        }
    }
}
