/*
 * Bullet variant that, on hitting an enemy, casts a ray upward from that enemy and damages every
 * collider on LayerCollier along it, then despawns itself.
 */
using UnityEngine;

public class BulletD3 : Bullet1
{
   public  LayerMask LayerCollier;
    private Vector3 Direction;
    [SerializeField] private float MaxRayLength;
    public override void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "ProtectedBoss")
        {
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet_Boss, transform.position, Quaternion.identity);
            if (gameObject.activeInHierarchy)
            {
                PoolManagerController.Bullet.Despawn(transform);
            }
        }
        if (coll.tag == "Enemy")
        {
            // Direction is a point 0.5 above the enemy, so Direction minus the enemy position is
            // (0, 0.5) and the ray points straight up. MaxRayLength, not that vector, sets how far
            // the ray reaches.
            Direction.x = coll.transform.position.x;
            Direction.y = coll.transform.position.y + 0.5f;
            RaycastHit2D[] arrRaycast = Physics2D.RaycastAll(coll.transform.position, Direction - coll.transform.position, MaxRayLength, LayerCollier);
            Debug.DrawRay(coll.transform.position, Direction - coll.transform.position, Color.green);
            if (arrRaycast != null)
            {
                for (int i = 0; i < arrRaycast.Length; i++)
                {
                    IHealth health = arrRaycast[i].collider.GetComponent<IHealth>();
                    if (health != null)
                    {
                        // Every collider found takes the full first configured damage, and each
                        // one gets its own explosion effect at its position.
                        health.TakeDamage(BulletConfig.Damage[0]);
                    }
                    PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet_Explosive, arrRaycast[i].transform.position, Quaternion.identity);
                }
            }

            // Despawns only while active, so a bullet already returned to the pool is not
            // despawned again.
            if (gameObject.activeInHierarchy)
            {
                PoolManagerController.Bullet.Despawn(transform);
            }
        }
    }
}
