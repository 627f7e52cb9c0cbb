/*
 * Pooled enemy that scales in, fires a bullet on a fixed cycle, and leaves the enemy pool in one
 * of three ways. It can take a timed spin-and-shrink exit after TimeDespawn, die through its
 * HealthController, or be removed by game over, restart, boss death or UI events. IHealth damage
 * only lowers CurrentHealth, and OnDead is subscribed to that controller's OnStateDead. Listeners
 * are added once in Start and removed in OnDestroy, while the exit timer and attack coroutine
 * restart on each enable and stop on each disable.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class MiniBoss : MonoBehaviour, IHealth
{
    private Coroutine CrtAttack;
    [SerializeField] private GameObject Bullet;
    [SerializeField] private float TimeDespawn;
    [SerializeField] private GameObject Hut;
    private HealthController HealthMB;
    private System.Action<object> onGameOverHandler;
    private System.Action<object> onBossDieHandler;
    private void Awake()
    {
        HealthMB = GetComponent<HealthController>();
    }
    private void OnEnable()
    {
        // Invoked by string name. CancelInvoke in OnDisable drops this call if the object leaves
        // the pool earlier.
        Invoke("Despawn", TimeDespawn);
        // The handle is kept so that OnDisable can stop this endless loop.
        CrtAttack = StartCoroutine(Attack());
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 1f);
    }
    private void Start()
    {
        onGameOverHandler = (param) => OnGameOver();
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, onGameOverHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onGameOverHandler);
        // OnBossDie and OnUI share one handler, and its id argument is not used.
        onBossDieHandler = (param) => OnBossDie((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnBossDie, onBossDieHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, onBossDieHandler);
        HealthMB.OnStateDead += OnDead;
    }

    IEnumerator Attack()
    {
        while (true)
        {
            // Each cycle waits 1 then 2 seconds, so the first shot comes 1 s after spawn and later
            // shots come every 3 s.
            yield return new WaitForSeconds(1);
            PoolManagerController.Bullet.Spawn(Bullet, transform.position, Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.BossShoot);
            yield return new WaitForSeconds(2);
        }

    }
    private void OnBossDie(int id)
    {
        if (gameObject.activeInHierarchy)
        {
            if (PoolManagerController.Enemy.IsSpawned(transform))
            {
                PoolManagerController.Enemy.Despawn(transform);
            }
        }
    }
    public void OnGameOver()
    {
        if (gameObject.activeInHierarchy)
        {
            if (PoolManagerController.Enemy.IsSpawned(transform))
            {
                PoolManagerController.Enemy.Despawn(gameObject.transform);
            }
        }
    }
    private void Despawn()
    {
        if (gameObject.activeInHierarchy)
        {
            PoolManagerController.Effect.Spawn(Hut, transform.position, Quaternion.identity);
            // Rotation and shrink both last one second, and only the shrink's completion despawns.
            transform.DORotate(new Vector3(0, 0, 90), 1);
            transform.DOScale(Vector3.zero, 1f).OnComplete(() =>
                {
                    if (PoolManagerController.Enemy.IsSpawned(transform))
                    {
                        PoolManagerController.Enemy.Despawn(gameObject.transform);
                    }
                });
        }
    }
    private void OnDead()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyDie);
        PoolManagerController.Effect.Spawn(EffectManager.Instance.EnemyDie[0], transform.position, Quaternion.identity).transform.SetParent(GameObject.FindGameObjectWithTag("EffectManager").transform);
        if (PoolManagerController.Enemy.IsSpawned(transform))
        {
            PoolManagerController.Enemy.Despawn(gameObject.transform);
        }
    }
    public void TakeDamage(int damage)
    {
        HealthMB.CurrentHealth -= damage;
    }
    private void OnDisable()
    {
        StopCoroutine(CrtAttack);
        CancelInvoke();
    }
    private void OnDestroy()
    {
        // A null handler means Start never ran, so nothing was registered and there is nothing to
        // remove.
        if (onGameOverHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnBossDie, onBossDieHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnGameOver, onGameOverHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onGameOverHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, onBossDieHandler);
        HealthMB.OnStateDead -= OnDead;
    }
}
