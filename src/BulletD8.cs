/*
 * Bullet1 variant whose trigger handler damages enemies with the first configured damage and keeps
 * flying. On ProtectedBoss-tagged colliders it spawns the boss effect and despawns instead.
 */
using UnityEngine;

public class BulletD8 : Bullet1
{
    public override void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "ProtectedBoss")
        {
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet_Boss, transform.position, Quaternion.identity);
            PoolManagerController.Bullet.Despawn(transform);
        }
        if (coll.tag == "Enemy")
        {
            // Read from the inherited config on each hit rather than cached.
            int Damage = BulletConfig.Damage[0];
            IHealth healthCN = coll.GetComponent<IHealth>();
            if (healthCN != null)
            {
                healthCN.TakeDamage(Damage);
            }
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet_Explosive, transform.position, Quaternion.identity);
        }

    }
}
