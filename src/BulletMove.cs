/*
 * Moves a pooled bullet down every frame. It hands the bullet back to the bullet pool once it
 * leaves the camera region. Restart, UI and boss-death events hand it back as well.
 */
using UnityEngine;

public class BulletMove : MonoBehaviour
{
    public float Speed;
    private System.Action<object> onGameOverHandler;
    private System.Action<object> onUIHandler;

    void Start()
    {
        onGameOverHandler = (param) => { OnGameOver(); };
        onUIHandler = (param) => { OnUI((int)param); };
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onGameOverHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, onUIHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnBossDie, onGameOverHandler);
    }

    void OnGameOver()
    {
        // Skips bullets already returned and inactive, so an event does not despawn them a second
        // time.
        if (gameObject.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }

    void OnUI(int index)
    {
        // The UI index is ignored; any UI event clears the bullet.
        OnGameOver();
    }

    void OnDestroy()
    {
        if (onGameOverHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onGameOverHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnBossDie, onGameOverHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, onUIHandler);
    }

    void Update()
    {
        // Translate defaults to local space, so "down" follows the bullet's own rotation.
        transform.Translate(Vector3.down * Speed * Time.deltaTime);
        DestroyBullet();
    }

    private void DestroyBullet()
    {
        // Despawns as soon as RegionCamera reports false for this transform.
        if (!GameHelper.RegionCamera(gameObject.transform))
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }

}
