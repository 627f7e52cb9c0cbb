/*
 * Fires bursts from a drone. Each turn spawns a muzzle effect, then NumberBulletOfTurn pooled
 * bullets DelaySpawn seconds apart, each rotated at random within plus or minus Angle degrees,
 * then waits FireRate before the next turn. Bursts stop when the player's health is no longer
 * above zero or isFire is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class D2 : Drone
{
    WaitForSeconds wfsSpawn, wfsTurn;
    [SerializeField] float DelaySpawn, Angle;
    [SerializeField] int NumberBulletOfTurn;
    Vector3 PosDelta;
    public override void Start()
    {
        base.Start();
        wfsSpawn = new WaitForSeconds(DelaySpawn);
        // FireRate is read once here, so changes made after Start do not alter the pause between
        // turns.
        wfsTurn = new WaitForSeconds(FireRate);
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
            crtAttack = StartCoroutine(Fire(BulletManager.Instance.BulletDrone2.gameObject));
        }
    }
    IEnumerator Fire(GameObject _bullet)
    {
        while (true)
        {
            if (PlayerControll.healthPlayer.CurrentHealth > 0 && isFire)
            {
                int i = 0;
                // The effect is parented to the drone so that it follows the drone's movement.
                PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_FireDron2, PosFire.transform.position, Quaternion.identity).transform.SetParent(transform);
                while (i < NumberBulletOfTurn)
                {
                    i += 1;
                    // Example: with Angle 15, each bullet gets a Z rotation between -15 and 15
                    // degrees. With NumberBulletOfTurn 0, a turn spawns only the effect.
                    CreateBullet(_bullet, 0, 0, UnityEngine.Random.Range(-Angle, Angle));
                    yield return wfsSpawn;
                }
                yield return wfsTurn;
            }
            else yield break;
        }
    }
    void CreateBullet(GameObject _bullet, float deltaX, float deltaY, float angle)
    {
        // PosDelta is a reused field; only x and y are set, so z stays 0.
        PosDelta.x = deltaX; PosDelta.y = deltaY;
        PoolManagerController.Bullet.Spawn(_bullet, (PosFire.transform.position + PosDelta), Quaternion.Euler(0, 0, angle));
    }
}
