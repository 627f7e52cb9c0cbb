/*
 * Base behaviour for a helper drone that follows the player and fires on a timer. Start finds the
 * player, hooks game events to Attack and to the stop and despawn handlers, and computes
 * horizontal screen limits; Update then trails the player inside those limits each frame. Attack
 * only sets isFire, and subclasses start a coroutine such as Fire, which runs until isFire is
 * cleared or the player's health reaches zero. A later Attack, for example on OnPlayerRevival, is
 * needed to resume firing.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Drone : MonoBehaviour
{
    [HideInInspector] public GameObject BulletMng;
    public GameObject PosFire;

    [HideInInspector] public GameObject Player;
    private Vector3 offset;
    private Vector3 velocity;
    private Vector3 tempPosition;
    public Coroutine crtAttack;
    [HideInInspector]public bool isFire;
    public float FireRate;
    private float smoothTime = 0.1f;
    private float _limitMinX;
    private float _limitMaxX;
    [HideInInspector] public PlayerController PlayerControll;
    public int IDDrone;
    /// <summary>
    /// Built once in Awake from FireRate, so changes to FireRate made after Awake are not picked
    /// up.
    /// </summary>
    public WaitForSeconds wfsFire;
    /// <summary>
    /// Handlers are kept in fields so that OnDestroy can remove the very same delegate instances
    /// that were registered.
    /// </summary>
    private System.Action<object> attackHandler;
    private System.Action<object> onLevelCompleteHandler;
    private System.Action<object> onUIHandler;
    private System.Action<object> onPlayerDieHandler;
    private System.Action<object> onRestartHandler;
    private System.Action<object> onStartMoveHandler;
    public virtual void Awake()
    {
        BulletMng = GameObject.FindGameObjectWithTag("BulletManager");
        wfsFire = new WaitForSeconds(FireRate);
    }
    public virtual void OnEnable()
    {
        
    }

    public virtual void Start()
    {
        Player = GameObject.FindWithTag("Player");
        PlayerControll = Player.GetComponent<PlayerController>();
        attackHandler = (param) => Attack();
        EventDispatcher.Instance.RegisterListener(EventID.OnStartGame, attackHandler);
        onLevelCompleteHandler = (param) => OnLevelComplete();
        EventDispatcher.Instance.RegisterListener(EventID.OnLevelComplete, onLevelCompleteHandler);
        onUIHandler = (param) => OnMap((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, onUIHandler);
        onPlayerDieHandler = (param) => OnPlayerDie();
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerDie, onPlayerDieHandler);
        // Revival reuses attackHandler, so the drone resumes firing when the player comes back.
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerRevival, attackHandler);
        onRestartHandler = (param) => OnRestart();
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onRestartHandler);
        // The drone sits one unit to the left of the player.
        offset = new Vector3(-1f, 0f, 0f);
        float limitY = Camera.main.orthographicSize;
        float limitX = Camera.main.aspect * limitY;
        // The limit is half the visible width minus a 0.35 margin: with orthographicSize 5 and
        // aspect 0.5625, limitX is 2.8125 and the drone is kept within ±2.4625.
        _limitMaxX = limitX - 0.35f;
        _limitMinX = -_limitMaxX;
        onStartMoveHandler = (param) => OnStartMove();
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerStartMove, onStartMoveHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerMove, onStartMoveHandler);
    }
    private void OnStartMove()
    {

    }
    private void OnPlayerMove()
    {
        
    }
    private void OnRestart()
    {
        StopAllCoroutines();
    }

    public virtual void Attack()
    {
        isFire = true;
    }
    public virtual void OnLevelComplete()
    {
        isFire = false;
        StopAllCoroutines();
    }
    private void OnPlayerDie()
    {
        isFire = false;
        GameHelper.TimeGameNormal();
    }
    public virtual void OnMap(int index)
    {
        StopAllCoroutines();
        // Despawns only when the pool still counts this drone as spawned, which avoids a second
        // despawn.
        if(PoolManagerController.Drone.IsSpawned(this.transform))
        {
            PoolManagerController.Drone.Despawn(this.transform);
        }
    }
    void Update()
    {
        // A drone that leaves the screen above y 6.5 is returned to the pool.
        if(transform.position.y > 6.5f)
        {
            PoolManagerController.Drone.Despawn(this.transform);
        }
        if (IDDrone != 6)
        {
            tempPosition = Player.transform.position+ offset;
            if (tempPosition.x < _limitMinX)
            {
                tempPosition.x = _limitMinX;
            }
            if (tempPosition.x > _limitMaxX)
            {
                tempPosition.x = _limitMaxX;
            }
            // Moves 20% of the remaining distance each frame, which gives a frame-rate dependent
            // ease toward the target.
            transform.position = Vector3.Lerp(transform.position, tempPosition, smoothTime *2);
        }
        else
        {
            // The drone with ID 6 snaps exactly onto the player instead of trailing it.
            transform.position = Player.transform.position;
        }
    }
    public virtual void OnDisable()
    {
        if (crtAttack != null)
        {
            StopCoroutine(crtAttack);
        }
    }
    public virtual IEnumerator Fire(GameObject _bullet)
    {
        while (true)
        {
            if (PlayerControll.healthPlayer.CurrentHealth >0 && isFire)
            {
                Transform tForm = PoolManagerController.Bullet.Spawn(_bullet, PosFire.transform.position, Quaternion.identity);
                // A spawned bullet may be a reused instance that still holds old trail points, and
                // clearing the child trails stops a streak being drawn from its previous position.
                foreach (Transform child in tForm)
                {
                    TrailRenderer trail = child.GetComponent<TrailRenderer>();
                    if (trail != null)
                    {
                        trail.Clear();
                    }
                }
                yield return wfsFire;
            }
            else
            {
                // Once the coroutine ends here, firing stays stopped until some caller starts it
                // again.
                yield break;
            }
        }
    }

    public virtual void OnDestroy()
    {
        // Null means Start never ran, so nothing was registered.
        if (attackHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnStartGame, attackHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnLevelComplete, onLevelCompleteHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, onUIHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerDie, onPlayerDieHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerRevival, attackHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onRestartHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerStartMove, onStartMoveHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerMove, onStartMoveHandler);
    }
}
