/*
 * Holds a pooled marker for TimeDespawn seconds after each activation, then returns it to the
 * Others pool. Restart or game over returns it early.
 */
using System.Collections;
using UnityEngine;

public class DangerSafe : MonoBehaviour
{
    [SerializeField] private float TimeDespawn;
    private System.Action<object> onRestartHandler;

    private void OnEnable()
    {
        // OnEnable runs on every activation, so each reuse from the pool restarts the timer.
        StartCoroutine(Despawn());
    }

    void Start()
    {
        onRestartHandler = (param) => { OnRestart(); };
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onRestartHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, onRestartHandler);
    }

    void OnRestart()
    {
        // The IsSpawned check prevents a second despawn when the marker is already back in the
        // pool.
        if (PoolManagerController.Others.IsSpawned(transform))
        {           
            PoolManagerController.Others.Despawn(transform);
        }
    }

    IEnumerator Despawn()
    {
        // WaitForSeconds uses scaled time, so pausing via timeScale delays the despawn.
        yield return new WaitForSeconds(TimeDespawn);
        if (PoolManagerController.Others.IsSpawned(transform))
        {
            PoolManagerController.Others.Despawn(transform);
        }
    }

    void OnDestroy()
    {
        if (onRestartHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onRestartHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnGameOver, onRestartHandler);
    }
}
