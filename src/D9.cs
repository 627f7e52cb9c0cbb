/*
 * Drone variant that, instead of shooting, keeps spawning a shield under itself and marks the
 * player as protected. The protection flag is cleared again whenever ShieldMask raises OnDespawn.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class D9 : Drone
{
    public GameObject Shield;
    [SerializeField] private Transform ShieldLeft;
    [SerializeField] private Transform ShieldRight;
    public D9() { }

    public override void Start()
    {
        base.Start();
        ShieldMask.OnDespawn += OnDespawn;
    }
    public override void Attack()
    {
        base.Attack();
        if (crtAttack != null)
        {
            StopCoroutine(crtAttack);
        }
        if (this.gameObject.activeInHierarchy)
        {
            crtAttack = StartCoroutine(CreateShield());
        }
    }

    private void OnDespawn()
    {
        PlayerControll.healthPlayer.isProtected = false;
    }
    private IEnumerator CreateShield()
    {
        while (true)
        {
            if (PlayerControll.healthPlayer.CurrentHealth > 0 && isFire)
            {
                // The first shield appears only after one wfsFire wait, and the loop keeps going
                // until the player's health reaches zero or isFire is cleared.
                yield return wfsFire;
                PlayerControll.healthPlayer.isProtected = true;
                var shield = PoolManagerController.Others.Spawn(Shield, this.transform.position , Quaternion.identity);
                // Scale is set before parenting, and SetParent keeps the world transform, so the
                // shield stays at unit world scale whatever the drone's scale.
                shield.transform.localScale = new Vector3(1f, 1f, 1f);
                shield.transform.SetParent(this.transform);
            }
            else
            {
                yield break;
            }
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ShieldMask.OnDespawn -= OnDespawn;
    }
}
