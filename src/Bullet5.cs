/*
 * Adds an area hit to the basic bullet. On striking an Enemy or GiftBox, it spawns a tinted
 * explosion and deals the full configured damage to the struck collider. It then damages every
 * collider in a circle around that collider by a share of the same damage, set by the player's
 * bullet level. Both branches finish through OverlapCastAll and DamagerBonus before the bullet
 * returns to the pool. Movement, camera culling, event despawns and LevelPlayer handling are
 * inherited from Bullet1.
 */
using UnityEngine;

public class Bullet5 : Bullet1
{
    public LayerMask layerMask;
    /// <summary>
    /// Holds the last splash damage computed; each hit overwrites it.
    /// </summary>
    private int SpreadDamage;
    [SerializeField] float RadiusCollider;
    /// <summary>
    /// Selects the tint in SetColorFxBullet; values outside 1 to 5 leave the effect's colour
    /// unchanged.
    /// </summary>
    [SerializeField] int Id;
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Enemy")
        {
            // GetChild(7) is the eighth child, so the explosion prefab needs at least eight
            // children, with a ParticleSystem on that one.
            ParticleSystem ExplosiveKhiDan = PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet5_Explosive, transform.position, Quaternion.identity).transform.GetChild(7).GetComponent<ParticleSystem>();
            SetColorFxBullet(Id, ExplosiveKhiDan);
            var enemy = coll.GetComponent<IHealth>();
            if (enemy != null)
            {
                enemy.TakeDamage(BulletConfig.Damage[LevelPlayer - 1]);
            }
            
            // The circle is centred on the struck collider. If that collider is on layerMask, it
            // is inside the circle and takes splash damage on top of the direct hit.
            OverlapCastAll(coll.transform);
            // The bullet despawns only while it is still active, so a second trigger after
            // despawning does nothing here.
            if (gameObject.activeInHierarchy)
                PoolManagerController.Bullet.Despawn(transform);
        }
        if (coll.tag == "GiftBox")
        {
            ParticleSystem ExplosiveKhiDan = PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet5_Explosive, transform.position, Quaternion.identity).transform.GetChild(7).GetComponent<ParticleSystem>();
            SetColorFxBullet(Id, ExplosiveKhiDan);
            GameObject Explosive = PoolManagerController.Effect.Spawn(EffectManager.Instance.EnemyDie[0], transform.position, Quaternion.identity).gameObject;
            Explosive.transform.SetParent(GameObject.FindGameObjectWithTag("EffectManager").transform);
            int damage = BulletConfig.Damage[LevelPlayer - 1];
            var enemy = coll.GetComponent<IHealth>();
            if (enemy != null)
            {
                enemy.TakeDamage(damage);
            }
            OverlapCastAll(coll.transform);
            if (gameObject.activeInHierarchy)
                PoolManagerController.Bullet.Despawn(transform);

        }
    }
    void SetColorFxBullet(int _id, ParticleSystem _fx)
    {
        switch (_id)
        {
            case 1:
                // startColor sets the colour new particles start with; cases that use the same
                // values give the same tint.
                _fx.startColor = new Color(0, 0.94509804f, 0.98039216f, 0.46666667f);
                break;
            case 2:
                _fx.startColor = new Color(0, 0.94509804f, 0.98039216f, 0.46666667f);
                break;
            case 3:
                _fx.startColor = new Color(0, 0.9764706f, 3f, 0.46666667f);
                break;
            case 4:
                _fx.startColor = new Color(0, 0.9764706f, 3f, 0.46666667f);
                break;
            case 5:
                _fx.startColor = new Color(0, 0.94509804f, 0.98039216f, 0.46666667f);
                break;
            default:
                break;
        }
    }
    private void OverlapCastAll(Transform target)
    {
        SoundController.PlaySoundEffect(SoundController.Instance.S5Explosive);
        // Collects every collider on layerMask within RadiusCollider of the target. An empty
        // result still plays the sound but deals no splash damage.
        Collider2D[] col2Ds = Physics2D.OverlapCircleAll(target.position, RadiusCollider, layerMask);

        // The splash share is 10% per bullet level. Example: with Damage[LevelPlayer - 1] = 25 and
        // levelBullet 3, 25 * 0.3 = 7.5, which truncates to 7. Bullet levels outside 1 to 5 deal
        // no splash damage.
        switch (PlayerController.Instance.levelBullet)
        {
            case 1:
                SpreadDamage = (int)(BulletConfig.Damage[LevelPlayer - 1] * 0.1f);
                DamagerBonus(SpreadDamage, col2Ds, target);
                break;
            case 2:
                SpreadDamage = (int)(BulletConfig.Damage[LevelPlayer - 1] * 0.2f);
                DamagerBonus(SpreadDamage, col2Ds, target);
                break;
            case 3:
                SpreadDamage = (int)(BulletConfig.Damage[LevelPlayer - 1] * 0.3f);
                DamagerBonus(SpreadDamage, col2Ds, target);
                break;
            case 4:
                SpreadDamage = (int)(BulletConfig.Damage[LevelPlayer - 1] * 0.4f);
                DamagerBonus(SpreadDamage, col2Ds, target);
                break;
            case 5:
                SpreadDamage = (int)(BulletConfig.Damage[LevelPlayer - 1] * 0.5f);
                DamagerBonus(SpreadDamage, col2Ds, target);
                break;
            default:
                break;
        }
    }
    void DamagerBonus(int damage, Collider2D[] hits, Transform posFx)
    {
        if (hits != null)
            for (int i = 0; i < hits.Length; i++)
            {
                // One explosion effect is spawned per collider found, all at the struck target's
                // position, including colliders without IHealth.
                PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet_Explosive, posFx.position, Quaternion.identity);
                IHealth hit = hits[i].GetComponent<IHealth>();
                if (hit != null)
                {
                    hit.TakeDamage(damage);
                }
            }
    }
}
