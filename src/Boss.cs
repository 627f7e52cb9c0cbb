/*
 * Base for boss enemies. On enable it flies the boss to its attack position under damage
 * protection, then lifts protection, posts OnLoadBoss and starts the subclass Attack coroutine.
 * Alongside that, AutoMove runs every 2.5 s and wanders the boss to the other half of the screen
 * unless BS is Attack, which subclasses set while they hold position. Global events stop or
 * restart the attack or return the boss to the enemy pool, and the health controller's OnStateDead
 * event drives OnDead.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

public class Boss : MonoBehaviour, IHealth
{

    [HideInInspector]
    public ProCamera2DShake CamShake;
    [HideInInspector]
    public GameObject Player;
    [HideInInspector]
    public PlayerController PlayerScript;

    public HealthController HealthBoss;

    public Spine.Unity.SkeletonAnimation AnimSpine;

    /// <summary>
    /// Handle of the running Attack coroutine, kept so death, revival and disable can stop that
    /// routine.
    /// </summary>
    [HideInInspector]
    public Coroutine CRTAtt;

    Vector3 temp;

    public enum BossStates { None, Attack };

    public BossStates BS;

    public MeshRenderer BossMeshRender;
    private System.Action<object> onGameOverHandler;
    private System.Action<object> onPlayerDieHandler;
    private System.Action<object> onPlayerRevivalHandler;
    private System.Action<object> onUIHandler;

    public readonly string MoveFunction = "AutoMove";

    public virtual void Awake()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        PlayerScript = Player.GetComponent<PlayerController>();
        CamShake = FindObjectOfType<ProCamera2DShake>();
    }

    public virtual void OnEnable()
    {
        HealthBoss.isProtected = true;
        // SetSpeedBased turns 3 into a speed in units per second, so the approach time depends on
        // where the boss spawns.
        transform.DOMove(Vector3Manager.Instance.POSATTACKBOS, 3).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(() =>
        {
            this.PostEvent(EventID.OnLoadBoss);
            HealthBoss.isProtected = false;
            CRTAtt = StartCoroutine(Attack());
        });
        // First wander 3 s after enable, then every 2.5 s, running alongside the approach tween.
        InvokeRepeating(MoveFunction, 3.0f, 2.5f);
    }

    public virtual void Start()
    {
        onGameOverHandler = (param) => OnGameOver();
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, onGameOverHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onGameOverHandler);
        onPlayerDieHandler = (param) => OnPlayerDie();
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerDie, onPlayerDieHandler);
        onPlayerRevivalHandler = (param) => OnPlayerRevive();
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerRevival, onPlayerRevivalHandler);
        onUIHandler = (param) => OnUI((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, onUIHandler);
        // OnDead runs when the health controller raises its dead state; OnDestroy removes it
        // again.
        HealthBoss.OnStateDead += OnDead;
    }


    void OnUI(int index)
    {
        StopAllCoroutines();
        OnGameOver();
    }

    public virtual void OnGameOver()
    {
        StopAllCoroutines();
        if (PoolManagerController.Enemy.IsSpawned(transform))
        {
            PoolManagerController.Enemy.Despawn(transform);
        }
    }

    public virtual void OnPlayerRevive()
    {
        if (gameObject.activeInHierarchy)
        {
            if (CRTAtt != null)
            {
                StopCoroutine(CRTAtt);
            }
            // Restarts Attack from its beginning instead of resuming where it stopped.
            CRTAtt = StartCoroutine(Attack());
        }
    }

    public virtual void OnPlayerDie()
    {
        if (CRTAtt != null)
        {
            StopCoroutine(CRTAtt);
        }
    }

    public virtual void TakeDamage(int damage)
    {
        HealthBoss.CurrentHealth -= damage;
    }

    public virtual void OnDead()
    {
        StopAllCoroutines();
        SoundController.PlaySoundEffect(SoundController.Instance.BossDie);
        GameData.DataDailyQuest.ListDailyQuests[8]++;
    }

    public void AutoMove()
    {
        if (BS != BossStates.Attack)
        {
            // Always heads for the other half: x >= 0 picks x between -2.5 and 0, otherwise
            // between 0 and 2.5, with y between 1 and 4; temp.z is never written, so it stays 0.
            if (transform.position.x >= 0)
            {
                temp.x = Random.Range(-2.5f, 0);
                temp.y = Random.Range(1f, 4f);
                transform.DOMove(temp, 3).SetEase(Ease.Linear);
            }
            else
            {
                temp.x = Random.Range(0f, 2.5f);
                temp.y = Random.Range(1f, 4f);
                transform.DOMove(temp, 3).SetEase(Ease.Linear);
            }
        }
    }

    public virtual IEnumerator Attack()
    {
        yield return null;
    }

    public virtual void OnDisable()
    {
        if (CRTAtt != null)
        {
            StopCoroutine(CRTAtt);
        }
        // Parks the pooled boss above the screen at y = 8 and cancels its tweens and wandering, so
        // nothing carries over into the next spawn.
        transform.position = Vector3.up * 8f;
        transform.DOKill();
        CancelInvoke(MoveFunction);
        StopAllCoroutines();
    }

    public virtual void OnDestroy()
    {
        // Removed before the null check, so it is dropped even when Start registered none of the
        // other handlers.
        HealthBoss.OnStateDead -= OnDead;
        if (onGameOverHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnGameOver, onGameOverHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onGameOverHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerDie, onPlayerDieHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerRevival, onPlayerRevivalHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, onUIHandler);
    }

    public void MoveCotinue()
    {
        // Each call schedules AutoMove again with the same 3 s delay and 2.5 s repeat.
        BS = BossStates.None;
        InvokeRepeating(MoveFunction, 3.0f, 2.5f);
    }
}
