/*
 * Fires laser beams. Each Attack restarts a loop that instantiates Bullet_Laser[0] as a child of
 * the drone every wfsFire interval, while the player's health is above zero and isFire is true.
 * OnEnable stops all coroutines and deactivates the drone's direct children, hiding beams left
 * over from an earlier activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class D4 : Drone
{
    public override void OnEnable()
    {
        base.OnEnable();
        // xử lý đạn laze
        StopAllCoroutines();
        foreach (Transform comp in transform)
        {
            comp.gameObject.SetActive(false);
        }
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
            crtAttack = StartCoroutine(Fire4());
        }
    }
    IEnumerator Fire4()
    {
        while (true)
        {
            if (PlayerControll.healthPlayer.CurrentHealth > 0 && isFire)
            {
                CreateBulletLaser(BulletManager.Instance.Bullet_Laser[0], 0);
                yield return wfsFire;
            }
            else yield break;
        }
    }
    void CreateBulletLaser(LaserBeam _laser, float _offsetX)
    {
        Vector3 offsetPos = Vector3.zero;
        offsetPos.x = _offsetX;
        // Beams are instantiated rather than pooled, and LaserBeam destroys each one when its
        // animation ends.
        GameObject _bullet = Instantiate(_laser.gameObject, (PosFire.transform.position + offsetPos), Quaternion.identity);
        _bullet.transform.SetParent(transform);
    }
}
