/*
 * Pooled item that, on enable, moves down to y = -7 and then despawns itself. Restart and
 * game-over events share one handler, which stops the move and despawns the item early. That
 * handler is subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;
using DG.Tweening;

public class ItemDrop : MonoBehaviour {

    private System.Action<object> onRestartHandler;

    private void OnEnable()
    {
        // SetSpeedBased makes 1.5 a speed in units per second, so a drop from y = 3 takes about
        // 6.7 s.
        transform.DOMoveY(-7,1.5f).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(() => 
        {
            transform.DOKill();
            PoolManagerController.Item.Despawn(transform);
        });
    }
    private void Start()
    {
        onRestartHandler = (param) => OnRestart();
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onRestartHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, onRestartHandler);
    }
    void OnRestart()
    {
        transform.DOKill();
        if (PoolManagerController.Item.IsSpawned(transform))
            PoolManagerController.Item.Despawn(transform);
    }
    private void OnDisable()
    {
        transform.DOKill();
    }
    private void OnDestroy()
    {
        if (onRestartHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onRestartHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnGameOver, onRestartHandler);
    }
}
