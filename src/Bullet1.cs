/*
 * Moves a pooled player bullet along its local up axis each frame and returns it to the bullet
 * pool when it leaves the camera region, on restart, game over or a UI event, or when it hits
 * something. Hits are resolved by the collider's tag. Damage is read from BulletConfig.Damage
 * using LevelPlayer, which InitBullet copies from the player's info; if InitBullet is not called,
 * the default of 1 selects the first entry. Every despawn path checks IsSpawned first, so a bullet
 * is not returned to the pool twice.
 */
using UnityEngine;

public class Bullet1 : MonoBehaviour
{
    public BulletConfig BulletConfig;
    /// <summary>
    /// One-based level: hits read Damage[LevelPlayer - 1], so 1 reads Damage[0], and 0 or a value
    /// above the array length throws.
    /// </summary>
    public int LevelPlayer = 1;
    // Start is called before the first frame update
    void Start()
    {
        // All three listeners end in the same despawn. The OnUI payload is unboxed to int, so that
        // event must be raised with an int.
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, (param) => DisiableObject());
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, (param) => DisiableObject());
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, (param) => OnUI((int)param));
    }
    public virtual void OnEnable()
    {

    }
    private void OnUI(int index)
    {
        DisiableObject();
    }
    void DisiableObject()
    {
        if (PoolManagerController.Bullet.IsSpawned(transform))
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }
    public virtual void Update()
    {
        // The region test runs before the move, so it uses the position reached in the previous
        // frame.
        DestroyBullet();
        BulletMove();
    }
    public void InitBullet(int lvBullet, PlayerInfo pi)
    {
        LevelPlayer = pi.Level;
        // Resetting the rotation makes the local-up Translate in BulletMove move straight up the
        // screen.
        transform.localEulerAngles = Vector3.zero;
        
    }
    void BulletMove()
    {
        // Translate works in local space, so the bullet travels along its own up axis at SpeedMove
        // units per second.
        transform.Translate(Vector3.up * Time.deltaTime * BulletConfig.SpeedMove);
    }
    void DestroyBullet()
    {
        // A false result from RegionCamera is treated as outside the camera view.
        if (!GameHelper.RegionCamera(gameObject.transform))
        {
            if (PoolManagerController.Bullet.IsSpawned(transform))
            {
                PoolManagerController.Bullet.Despawn(transform);
            }
        }
    }
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        // These are separate ifs rather than else-if, but each branch tests a different tag, so at
        // most one branch runs per contact.
        if (coll.tag == "ProtectedBoss")
        {
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet_Boss, transform.position, Quaternion.identity);
            if (PoolManagerController.Bullet.IsSpawned(transform))
            {
                PoolManagerController.Bullet.Despawn(transform);
            }
        }

        if (coll.tag == "Enemy")
        {
            // A bullet that was already returned to the pool earlier in the same step deals no
            // further damage.
            if (PoolManagerController.Bullet.IsSpawned(transform))
            {

                // Example: with LevelPlayer 3 and Damage {10, 15, 20}, damage is 20.
                int damage = BulletConfig.Damage[LevelPlayer - 1];
                var enemy = coll.GetComponent<IHealth>();
                if (enemy != null)
                {
                    enemy.TakeDamage(damage);
                }

                PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet_Explosive, transform.position, Quaternion.identity);

                if (PoolManagerController.Bullet.IsSpawned(transform))
                {
                    PoolManagerController.Bullet.Despawn(transform);
                }
            }
        }
        // Unlike the Enemy branch, this branch parents a death effect under the object tagged
        // EffectManager. It also deals damage before checking IsSpawned.
        if (coll.tag == "GiftBox")
        {
            GameObject Explosive = PoolManagerController.Effect.Spawn(EffectManager.Instance.EnemyDie[0], transform.position, Quaternion.identity).gameObject;
            Explosive.transform.SetParent(GameObject.FindGameObjectWithTag("EffectManager").transform);
            int damage = BulletConfig.Damage[LevelPlayer - 1];
            var enemy = coll.GetComponent<IHealth>();
            if (enemy != null)
            {
                enemy.TakeDamage(damage);
            }

            if (PoolManagerController.Bullet.IsSpawned(transform))
            {
                PoolManagerController.Bullet.Despawn(transform);
            }
        }
    }
}
