/*
 * Pooled bullet whose only behaviour is to leave the bullet pool when the UI or restart events
 * fire.
 */
using UnityEngine;

public class BulletD2 : MonoBehaviour
{
    

    private void Awake()
    {
        
    }


    void Start()
    {
        // Listeners are added once in Start. The IsSpawned checks skip an object that is already
        // back in the pool.
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, (param) => OnUI((int)param));
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, (param) => OnRestart());
    }
    private void OnEnable()
    {

    }
    private void OnUI(int index)
    {
        if (PoolManagerController.Bullet.IsSpawned(transform))
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }
    private void OnRestart()
    {
        if (PoolManagerController.Bullet.IsSpawned(transform))
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }

}
