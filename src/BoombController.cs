/*
 * Drops a pooled enemy straight down after a delay. StartMove starts a coroutine that waits, then
 * tweens the object to y = -8. When the tween finishes, it posts OnEnemyDie and returns the object
 * to the Enemy pool.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoombController : MonoBehaviour {
    [HideInInspector]
    public Vector3 Position;
    [HideInInspector]
    public float Speed;
    [HideInInspector]
    public float TimeWait;
    [HideInInspector]
    public float PosX;
    /// <summary>
    /// Cached so that OnDisable removes the same delegate instance that OnEnable registered; a
    /// fresh lambda each time would not match on removal.
    /// </summary>
    private System.Action<object> onGameOverListener;
    private void OnEnable() {
        if (onGameOverListener == null)
            onGameOverListener = (param) => OnGameOver();
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, onGameOverListener);
    }

    private void OnGameOver() {
        // This stops only a drop still in its wait; a DOMoveY tween already running keeps going
        // until OnDisable kills it.
        StopAllCoroutines();
    }

    public void StartMove(float timeWait, float speed) {
        StartCoroutine(CoroutineMove(timeWait, speed));
    }

    IEnumerator CoroutineMove(float _timeWait, float _speed) {
        yield return new WaitForSeconds(_timeWait);
        // SetSpeedBased makes the second argument a speed in units per second, not a duration, so
        // a start at y = 7 with speed 5 covers 15 units in roughly 3 seconds, stretched by the
        // cubic ease.
        transform.DOMoveY(-8, _speed).SetSpeedBased(true).SetEase(Ease.InCubic).OnComplete(() => {
            this.PostEvent(EventID.OnEnemyDie);
            PoolManagerController.Enemy.Despawn(transform);
        });
    }

    private void OnDisable() {
        EventDispatcher.Instance.RemoveListener(EventID.OnGameOver, onGameOverListener);
        transform.DOKill();
        StopAllCoroutines();
    }
}
