/*
 * Makes a pooled enemy that switches to an explosive state the first time its health falls to half
 * or less. The switch swaps which of its two circle colliders is active, plays the "Idle_02" loop
 * and spawns an effect. OnEnable restores the non-explosive setup and OnDisable restores the
 * "animation" loop, so each reuse from the pool starts fresh.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class E9 : Enemy,IExplositive, IAttack
{
    public SkeletonAnimation SpineAnim;
    public CircleCollider2D[] circles;

    public bool isExplosive = false;

    public GameObject Fx_Duoi;
    public override void Awake()
    {
        base.Awake();
        // The order of these colliders follows the component order on the GameObject. Index 1 is
        // the normal collider and index 0 is the one used in the explosive state.
        circles = GetComponents<CircleCollider2D>();
    }
    public override void OnEnable()
    {
        base.OnEnable();
        
        isExplosive = false;
        circles[0].enabled = false;
        circles[1].enabled = true;
        if(Fx_Duoi != null)
        {
            Fx_Duoi.SetActive(true);
        }
    }
    public override void OnHealthChange(float value)
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyHit);
        // Runs once per life: isExplosive blocks repeats. With a maximum of 100, a health of 50
        // triggers it because 0.5 ≤ 0.5.
        if (!isExplosive && healthEnemy.CurrentHealth / healthEnemy.MaxHealth <= 0.5f)
        {
            transform.DORotate(Vector3.zero,1f,RotateMode.Fast);
            isExplosive = true;
            Explositive();
            circles[0].enabled = true;
            circles[1].enabled = false;
            SpineAnim.state.SetAnimation(0, "Idle_02", true);
            // Stops any pending movement coroutines from Enemy, such as a delayed MovePath, so
            // they cannot start after the switch.
            StopAllCoroutines();
        }
        
    }

    public override void OnEnemyDie()
    {
        base.OnEnemyDie();
        PoolManagerController.Enemy.Despawn(transform);
    }
    public override void OnDisable()
    {
        base.OnDisable();
        SpineAnim.state.SetAnimation(0, "animation", true);
    }
    private void Update()
    {
        // Lets a development build deal 10 damage with the space key.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Space))
        {
            TakeDamage(10);
            Debug.Log(healthEnemy.CurrentHealth);
        }
    }
    public virtual void Explositive()
    {
        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_E9, transform.position, Quaternion.identity);
    }
    public virtual void AttackFunction()
    {
        
    }
}
