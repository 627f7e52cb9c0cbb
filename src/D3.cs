/*
 * Starts the inherited firing loop with BulletDrone3, first stopping any loop already running.
 */
using UnityEngine;

public class D3 : Drone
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
            crtAttack = StartCoroutine(Fire(BulletManager.Instance.BulletDrone3.gameObject));
        }
    }
}
