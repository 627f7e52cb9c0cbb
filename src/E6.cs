/*
 * Makes a pooled enemy that leaves formation and dives at the player, then explodes and damages
 * whatever lies nearby. Attack pauses the current tweens, rises 1 unit and 0.5 units toward the
 * screen centre, then flies to the player's position plus a side offset. When that flight ends,
 * SelfDestruct deals lethal damage, spawns an effect and, 0.12 seconds later, runs the blast. A
 * second, independent route to removal is OnEnemyDie, which kills the tweens so that a pending
 * dive cannot end in a blast.
 */
using DG;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.U2D;

public class E6 : Enemy
{
    /// <summary>
    /// Offset from the player that the dive aims at, picked by SetPosDelta from which side of x = 0
    /// this enemy is on.
    /// </summary>
    private Vector3 PosDelta;
    private Vector3 PosAttack;
    private GameObject Player;
    public float rateAttack;
    public float SpeedMoveAttack;
    public LayerMask layerMask;
    private HealthController HealthPlayer;
    
    public override void Awake()
    {
        base.Awake();
        Player = GameObject.FindGameObjectWithTag("Player");

        // Read by Attack, which does nothing once the player's health is zero or below.
        HealthPlayer = Player.GetComponent<HealthController>();
    }
    /// <summary>
    /// The first match wins. At x = 2 the result is the left offset even if the player is also at x
    /// = 2. At x = 0, or at x = -1 with the player at x = -1, the result is the centre offset.
    /// Other negative x values get the right offset.
    /// </summary>
    void SetPosDelta()
    {
        if (transform.position.x > 0)
        {
            PosDelta = Vector3Manager.Instance.LEFTPOSATTACKE6;
        }
        else if (transform.position.x == 0 || transform.position.x == Player.transform.position.x)
        {
            PosDelta = Vector3Manager.Instance.CENTERPOSATTACKE6;
        }
        else if (transform.position.x < 0)
        {
            PosDelta = Vector3Manager.Instance.RIGHTPOSATTACKE6;
        }
    }
    public override void Attack()
    {
        transform.DOPause();
        if (HealthPlayer.CurrentHealth > 0)
        {
            // Setting isRunning stops the base hit bob from fighting the dive tweens.
            isRunning = true;
            SetPosDelta();
            if (transform.position.x> 0)
            {
                // At (2, 3), for example, the rise target is (1.5, 4). The z value stays whatever
                // the field already held.
                PosAttack.x = transform.position.x - 0.5f;
                PosAttack.y = transform.position.y + 1;
                transform.DOMove(PosAttack, SpeedMoveAttack).SetSpeedBased().SetEase(Ease.OutSine).OnComplete(()=> {
                    // The player's position is read when the rise finishes, so the dive aims at
                    // where the player is then and does not follow later movement.
                    transform.DOMove(Player.transform.position+ PosDelta, 8f).SetSpeedBased().SetEase(Ease.OutSine).OnComplete(() => {
                        SelfDestruct();
                    });
                    });
            }
            else
            {
                PosAttack.x = transform.position.x + 0.5f;
                PosAttack.y = transform.position.y + 1;
                transform.DOMove(PosAttack, SpeedMoveAttack).SetSpeedBased().SetEase(Ease.OutSine).OnComplete(() => {
                    transform.DOMove(Player.transform.position + PosDelta, 8f).SetSpeedBased().SetEase(Ease.OutSine).OnComplete(() => { 
                        SelfDestruct();
                    });
                    
                });
            }
            
           
        }
    }
    void SelfDestruct()
    {
        TakeDamage(100);
        PoolManagerController.Effect.Spawn(EffectManager.Instance.EnemyDie[1], transform.position, Quaternion.identity);

        // If the lethal damage already led to despawning, the object is inactive and Unity cannot
        // start a coroutine on it, so the blast is skipped.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(E6Explosive(0.12f));
        }
    }
    private IEnumerator E6Explosive(float second)
    {
        yield return new WaitForSeconds(second);
        OverlapCastAll();
    }
    void OverlapCastAll()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy6Explosive);
        Collider2D[] hits;
        // Radius 1, filtered by layerMask. Each collider hit takes 10 damage through its IHealth.
        hits = Physics2D.OverlapCircleAll(transform.position, 1, layerMask);
        if (hits != null)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                IHealth health = hits[i].GetComponent<IHealth>();

                health.TakeDamage(10);
            }
        }


        EventDispatcherExtension.PostEvent(this, EventID.OnEnemyDie, gameObject.name);


        // The IsSpawned check avoids despawning twice when OnEnemyDie has already returned this
        // object to the pool.
        if (PoolManagerController.Enemy.IsSpawned(transform))
            PoolManagerController.Enemy.Despawn(transform);
    }

    //POOLING
    public override void OnEnemyDie()
    {
        base.OnEnemyDie();

        // Stops the dive so its completion callback cannot trigger SelfDestruct after death.
        DOTween.Kill(transform);


        GameData.DataDailyQuest.ListDailyQuests[5]++;

        PoolManagerController.Enemy.Despawn(transform);


    }

    public override void OnDisable()
    {
        base.OnDisable();

        SetPosDelta();
        DOTween.Kill(transform);
    }
}
