/*
 * A pooled sword projectile that the boss throws toward a point with MoveTarget and later calls
 * back with MoveTarget2, which despawns it when it arrives. On game over, restart or a UI event,
 * it stops its tweens and returns itself to the pool.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class B3Skill1 : MonoBehaviour
{
    /// <summary>
    /// Start runs once per instance, so the listeners are registered once even when the pool reuses
    /// the object.
    /// </summary>
    void Start()
    {
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, (param) =>
        {
            OnRestart();
        });
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, (param) =>
        {
            OnRestart();
        });
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, (param) =>
        {
            OnUI((int)param);
        });
    }

    void OnUI(int index)
    {
        OnRestart();
    }
    void OnRestart()
    {
        transform.DOKill();
        if (gameObject.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }
    /// <summary>
    /// callback is optional; when it is null, the tween simply ends.
    /// </summary>
    public void MoveTarget(Vector3 _target, float _duration, Action callback = null)
    {
        transform.DOMove(_target, _duration).SetEase(Ease.OutSine).OnComplete(() => {
            if (callback != null)
            {
                callback();
            }
        });
    }
    public void MoveTarget2(Vector3 _target, float _duration)
    {
        transform.DOMove(_target, _duration).SetEase(Ease.OutSine).OnComplete(() => {
            PoolManagerController.Bullet.Despawn(transform);
        });
    }
}
