using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        EventDispatcher.Instance.RegisterListener(EventID.OnLevelComplete, (param) => OnLevelComplete());
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, (param) =>
        {
            if (PoolManagerController.Bullet.IsSpawned(transform))
            {
                PoolManagerController.Bullet.Despawn(transform);
            }
        });
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * Time.deltaTime * 5);
        if (!GameHelper.RegionCamera(gameObject.transform))
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }
    private void OnLevelComplete()
    {
        if (PoolManagerController.Bullet.IsSpawned(transform))
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player")
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }
    private void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListener(EventID.OnLevelComplete, (param) => OnLevelComplete());
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, (param) =>
        {
            PoolManagerController.Bullet.Despawn(transform);
        });
    }
}
