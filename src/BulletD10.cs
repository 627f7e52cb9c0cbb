/*
 * Moves a pooled bullet straight up to y = 7, turns it half around, halves its damage, then flies
 * it down to y = -7 and returns it to the bullet pool. Enemies touched on either leg take whatever
 * damage the bullet has at that moment.
 */
using DG.Tweening;
using UnityEngine;

public class BulletD10 : MonoBehaviour
{
    public BulletConfig BulletConfig;
    int Damage;
    Vector3 vectorRotate;
  private void Awake()
    {
        // Only z is set, so the DORotate target is a half turn about the screen axis.
        vectorRotate.z = 180;
        Damage = BulletConfig.Damage[0];

    }
    private void OnEnable()
    {
        // Reset on every spawn because the return leg halves Damage, and a pooled object keeps its
        // old value.
        Damage = BulletConfig.Damage[0];
        transform.DOMoveY(7, BulletConfig.SpeedMove)
        .SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(() =>
            {
                transform.DORotate(vectorRotate, 0.3f).OnComplete(() =>
                {
                    // Integer halving: a configured 5 becomes 2 for the way down.
                    Damage /= 2;
                    transform.DOMoveY(-7, BulletConfig.SpeedMove)
                     .SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(() =>
                     {
                         transform.DOKill();
                         PoolManagerController.Bullet.Despawn(gameObject.transform);
                     });
                });
            });
    }
    private void Start()
    {

    }
    public virtual  void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "ProtectedBoss")
        {
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet_Boss, transform.position, Quaternion.identity);
            PoolManagerController.Bullet.Despawn(transform);
        }
        // Enemy hits do not despawn the bullet, so it can pass through and damage several enemies.
        if (coll.tag == "Enemy")
        {
            IHealth health = coll.GetComponent<IHealth>();
            if (health != null)
            {
                health.TakeDamage(Damage);
            }
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet_Explosive, transform.position, Quaternion.identity);
        }
    }
    private void OnUI(int index)
    {
        transform.DOKill();
        PoolManagerController.Bullet.Despawn(transform);
    }
    private void OnRestart()
    {
        transform.DOKill();
        PoolManagerController.Bullet.Despawn(transform);
    }
    private void OnDisable()
    {
        transform.DOKill();
    }
    private void OnDestroy()
    {


    }
}
