/*
 * Enemy that fires a timed laser: a charge bullet appears at PosFire, an effect follows, and then
 * a laser copy replaces the charge and shrinks away. These pieces are created with Instantiate
 * rather than the pool, so enable, disable and death each destroy whichever of them still exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class E4 : Enemy
{
    public GameObject Laser;
    public GameObject Fx_Laser;
    private GameObject laser;
    private GameObject dantu;
    private GameObject fx;
    private Vector3 DefaultScaleLaser;

    public E4(){}

    public override void Awake()
    {
        base.Awake();
        Laser.transform.position = PosFire.position;
        // Awake aligns the template laser with PosFire and records its scale, so every copy can be
        // reset to that scale.
        DefaultScaleLaser = Laser.transform.localScale;
    }
    public override void OnEnable()
    {
        DestroyObject(laser);
        DestroyObject(dantu);
        DestroyObject(fx);
        base.OnEnable();
    }
    IEnumerator SpawnLaser()
    {
        dantu = Instantiate(BulletManager.Instance.ArrBulletEnemy[3], PosFire.position, Quaternion.identity);
        dantu.transform.SetParent(transform);
        yield return new WaitForSeconds(0.3f);
        fx = Instantiate(Fx_Laser, PosFire.position , Quaternion.identity);
        fx.transform.SetParent(transform);
        yield return WaiForSecondManager.Instance.WFSENEMY4_1;
        SoundController.PlaySoundEffect(SoundController.Instance.LaserE6);
        laser = Instantiate(Laser, PosFire.position + Vector3.down * 7.5f, Quaternion.identity);
        laser.transform.localScale = DefaultScaleLaser;
        laser.transform.SetParent(transform);
        Destroy(dantu);
        yield return WaiForSecondManager.Instance.WFSENEMY4_2;
        // Squashing the width to zero over 0.1 seconds hides the beam before the beam and the
        // effect are destroyed.
        laser.transform.DOScaleX(0, 0.1f).OnComplete(()=> { Destroy(laser); Destroy(fx); });
    }

    public override void OnEnemyDie()
    {
        base.OnEnemyDie();
        DestroyObject(laser);
        DestroyObject(dantu);
        DestroyObject(fx);
        GameData.DataDailyQuest.ListDailyQuests[3]++;
        // Despawns only if the pool still counts this enemy as spawned.
        if (PoolManagerController.Enemy.IsSpawned(transform))
        {
            PoolManagerController.Enemy.Despawn(transform);
        }
            
    }

    private void DestroyObject(GameObject obj)
    {
        if (obj != null && obj.activeInHierarchy)
        {
            Destroy(obj);
        }
    }

    public override void Attack()
    {
        StartCoroutine(SpawnLaser());
    }
    public override void OnDisable()
    {
        base.OnDisable();
        DestroyObject(laser);
        DestroyObject(dantu);
        DestroyObject(fx);
        // Stops SpawnLaser so that a disabled enemy cannot keep instantiating pieces.
        StopAllCoroutines();
    }
}
