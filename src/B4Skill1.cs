/*
 * Moves a pooled bullet down every frame, and returns it to the Bullet pool when it leaves the
 * camera region or when game over, restart or a UI event is sent.
 */
using UnityEngine;

public class B4Skill1 : MonoBehaviour
{
    public float Speed;

    private void Start()
    {
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, (param) => { OnGameOver(); });
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, (param) => { OnGameOver(); });
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, (param) => { OnUI((int)param); });
    }

    private void OnUI(int index)
    {
        OnGameOver();
    }

    private void OnGameOver()
    {
        // The IsSpawned check keeps an instance that is already back in the pool from being
        // despawned again.
        if (PoolManagerController.Bullet.IsSpawned(transform))
        {
            PoolManagerController.Bullet.Despawn(gameObject.transform);
        }
    }

    private void Update()
    {
        // Translate uses local space by default, so the bullet moves along its own down axis at
        // Speed units per second, whatever the frame rate.
        transform.Translate(Vector3.down * Speed * Time.deltaTime);
        DestroyBullet();
    }

    private void DestroyBullet()
    {
        if (!GameHelper.RegionCamera(transform))
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }
}
