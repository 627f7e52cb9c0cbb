/*
 * Moves an enemy bullet down its local axis at 5 units per second. It returns the bullet to the
 * pool when it leaves the camera region, touches an object tagged Player, or when a level
 * completes or restarts. The handlers are kept in fields so that OnDestroy can remove exactly the
 * delegates it registered.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    private System.Action<object> onLevelCompleteHandler;
    private System.Action<object> onRestartHandler;

    // Start is called before the first frame update
    void Start()
    {
        // Keeping these delegates lets RemoveListener match them; a newly created lambda would not
        // equal the registered one.
        onLevelCompleteHandler = (param) => OnLevelComplete();
        onRestartHandler = (param) =>
        {
            if (PoolManagerController.Bullet.IsSpawned(transform))
            {
                PoolManagerController.Bullet.Despawn(transform);
            }
        };
        EventDispatcher.Instance.RegisterListener(EventID.OnLevelComplete, onLevelCompleteHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onRestartHandler);
    }

    // Update is called once per frame
    void Update()
    {
        // Translate uses local axes, so a rotated spawn, such as one from DanTuE5's fan, travels
        // along its own down direction.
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
        // If Start never ran, nothing was registered and the handlers are null, so there is
        // nothing to remove.
        if (onLevelCompleteHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnLevelComplete, onLevelCompleteHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onRestartHandler);
    }
}
