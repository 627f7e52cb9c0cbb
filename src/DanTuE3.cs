/*
 * Pooled charge object that grows to a shared scale over one second, then hides its sprite and
 * fires three enemy bullets in a fan. It returns itself to the bullet pool 0.2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DanTuE3 : MonoBehaviour
{
    private SpriteRenderer Sprite;

    private void Awake()
    {
        Sprite = GetComponent<SpriteRenderer>();
    }
    private void OnEnable()
    {
        Sprite.enabled = true;
        transform.DOScale(Vector3Manager.Instance.SCALEBULLETE3, 1).OnComplete(CreateBullet);
    }
    private void Start()
    {
  
    }
    private void OnLevelComplete()
    {
        Despawn();
    }
    private void CreateBullet()
    {
        // The loop produces bullet rotations of -10, 0 and 10 degrees about z.
        float angle = -10;
        Sprite.enabled = false;
        for (int i = 0; i < 3; i++)
        {
            PoolManagerController.Bullet.Spawn(BulletManager.Instance.ArrBulletEnemy[0], transform.position, Quaternion.Euler(0, 0, angle));
            angle = angle + 10;
        }
        // Zero scale makes the next OnEnable tween grow from nothing.
        transform.localScale = Vector3.zero;
        StartCoroutine(IEDespwan(0.2f));
    }
    IEnumerator IEDespwan(float second)
    {
        yield return new WaitForSeconds(second);
        Despawn();
    }
    private void Despawn()
    {
        // Despawns only while active, so the timed call and OnLevelComplete do not both return the
        // object.
        if(gameObject.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }
   
    private void OnDisable()
    {
        transform.DOKill();
    }

    private void OnDestroy()
    {
    }
}
