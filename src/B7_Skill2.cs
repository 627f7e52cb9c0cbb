/*
 * Moves a pooled object straight down at Speed and returns it to the bullet pool once it passes y
 * = -7, or earlier on game over, restart or any UI event.
 */
using UnityEngine;

public class B7_Skill2 : MonoBehaviour
{
    public float Speed;
    private System.Action<object> onGameOverHandler;
    private System.Action<object> onUIHandler;
    // Use this for initialization
    void Start()
    {
        onGameOverHandler = (param) => OnGameOver();
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, onGameOverHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onGameOverHandler);
        // The OnUI parameter is cast to int, so that event must carry a boxed int.
        onUIHandler = (param) => OnUI((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, onUIHandler);
    }

    void OnUI(int index)
    {
        OnGameOver();
    }

    void OnGameOver()
    {
        // Checked because the object may already be back in the pool when the event fires.
        if (PoolManagerController.Bullet.IsSpawned(transform))
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * Speed * Time.deltaTime);
        DestroyBullet();
    }

    void DestroyBullet()
    {
        if(transform.position.y < -7)
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }

    void OnDestroy()
    {
        // Skips removal when Start never ran and nothing was registered.
        if (onGameOverHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnGameOver, onGameOverHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onGameOverHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, onUIHandler);
    }
}
