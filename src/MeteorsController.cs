/*
 * Moves a pooled meteor along its tilted downward axis every frame and despawns it once it leaves
 * the play area. Damage reaches it through IHealth.TakeDamage, which lowers
 * HealthController.CurrentHealth. The death path runs through HealthController's OnStateDead
 * event: it plays a sound, posts OnEnemyDie and OnEnemyScore with Score, spawns an effect and
 * despawns the meteor.
 */
using DG.Tweening;
using UnityEngine;

public class MeteorsController : MonoBehaviour, IHealth {
    public float Speed;
    public float Angle;
    public int IDMeteor;
    private Vector3 vtAngle;
    private HealthController Health;
    public int Score;
    [HideInInspector]
    public GameObject TrapManager;

    void Awake() {
        Health = GetComponent<HealthController>();
        TrapManager = GameObject.FindGameObjectWithTag(Tags.Trap);
    }

    /// <summary>
    /// Subscribed here and unsubscribed in OnDisable so that each reuse from the pool holds exactly
    /// one OnDead handler.
    /// </summary>
    private void OnEnable() {
        Health.OnStateDead += OnDead;
    }

    void Update() {
        vtAngle.z = Angle;
        transform.localEulerAngles = vtAngle;
        // Translate works in local space, so the rotation set above tilts the path. With Angle 45,
        // local down becomes about (0.71, -0.71), moving right and down; with -45, it moves left
        // and down.
        transform.Translate(Vector3.down * Speed * Time.deltaTime);
        Destroy();
    }

    private void Destroy() {
        // Below y = -8 the meteor is removed for any angle. The side checks that follow apply only
        // when Angle equals exactly 45 or -45, matching the side each tilt drifts toward.
        if (transform.position.y < -8) {
            this.PostEvent(EventID.OnEnemyDie);
            if (PoolManagerController.Enemy.IsSpawned(transform))
                PoolManagerController.Enemy.Despawn(transform);
        }
        if (Angle == -45) {
            if (transform.position.x < -5) {
                this.PostEvent(EventID.OnEnemyDie);
                if (PoolManagerController.Enemy.IsSpawned(transform))
                    PoolManagerController.Enemy.Despawn(transform);
            }
        }
        if (Angle == 45) {
            if (transform.position.x > 5) {
                this.PostEvent(EventID.OnEnemyDie);
                if (PoolManagerController.Enemy.IsSpawned(transform))
                    PoolManagerController.Enemy.Despawn(transform);
            }
        }
    }

    void OnDead() {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyDie);
        this.PostEvent(EventID.OnEnemyDie);
        this.PostEvent(EventID.OnEnemyScore, Score);
        PoolManagerController.Effect.Spawn(EffectManager.Instance.EnemyDie[0], transform.position, Quaternion.identity);
        PoolManagerController.Enemy.Despawn(transform);
    }

    public void TakeDamage(int damage) {
        Health.CurrentHealth -= damage;
    }

    void OnDisable() {
        Health.OnStateDead -= OnDead;
    }
}
