/*
 * Moves a pooled enemy shell vertically to a random height between -3 and -0.5. It then splits
 * into eight bullets fanned out at 45-degree steps and returns to the pool.
 */
using DG.Tweening;
using UnityEngine;

public class DanTuE5 : MonoBehaviour {
    Vector3 PositionDantu;
    private void OnEnable()
    {
        PositionDantu.x = transform.position.x;
        PositionDantu.y = Random.Range(-0.5f, -3f);
        // SetSpeedBased turns the second argument into a speed in units per second, so the travel
        // time depends on the distance.
        transform.DOMove(PositionDantu, Random.Range(2f, 3f)).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(SpawnBulletChild);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnLevelComplete()
    {
        if (gameObject.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }
    void SpawnBulletChild()
    {
        float angle = 0;
        // The angles 0, 45, ..., 315 cover a full circle.
        for (int i = 0; i < 8; i++)
        {
            PoolManagerController.Bullet.Spawn(BulletManager.Instance.ArrBulletEnemy[0], transform.position, Quaternion.Euler(0, 0, angle));
            angle += 45;
        }
        if (PoolManagerController.Bullet.IsSpawned(transform))
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }

    private void OnDisable()
    {
        // Killing the tween stops a despawned shell from finishing its move and spawning children
        // later.
        transform.DOKill();
    }
    private void OnDestroy()
    {

    }
}
