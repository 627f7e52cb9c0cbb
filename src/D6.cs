/*
 * Restarts a loop that spawns BullletDrone6 from the pool every wfsFire interval while the
 * player's health is above zero and isFire is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class D6 : Drone
{
    public override void Attack()
    {
        base.Attack();
        if (crtAttack != null)
        {
            StopCoroutine(crtAttack);
        }
        if (gameObject.activeInHierarchy)
        {
            crtAttack = StartCoroutine(Fire(BulletManager.Instance.BullletDrone6.gameObject));
        }
    }
    public override IEnumerator Fire(GameObject _bullet)
    {
        while (true)
        {
            if (PlayerControll.healthPlayer.CurrentHealth > 0 && isFire)
            {
                Transform trans = PoolManagerController.Bullet.Spawn(_bullet, PosFire.transform.position, Quaternion.identity).transform;
                foreach (Transform tran in trans)
                {

                    // Expects each direct child to carry a TrailRenderer. Clearing it keeps a
                    // reused bullet from drawing a trail from where it was last despawned.
                    tran.GetComponent<TrailRenderer>().Clear();
                }
                yield return wfsFire;
            }
            else yield break;
        }
    }
}
