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
    public WaitForSeconds wfsFire;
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
        EventDispatcher.Instance.RegisterListener(EventID.OnStartGame, (param) => Attack());
        EventDispatcher.Instance.RegisterListener(EventID.OnLevelComplete, (param) => OnLevelComplete());
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, (param) => OnMap((int)param));
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerDie, (param) => OnPlayerDie());
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerRevival, (param) => Attack());
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, (param) => OnRestart());
        offset = new Vector3(-1f, 0f, 0f);
        float limitY = Camera.main.orthographicSize;
        float limitX = Camera.main.aspect * limitY;
        _limitMaxX = limitX - 0.35f;
        _limitMinX = -_limitMaxX;
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerStartMove, (param) => OnStartMove());
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerMove, (param) => OnStartMove());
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
        if(PoolManagerController.Drone.IsSpawned(this.transform))
        {
            PoolManagerController.Drone.Despawn(this.transform);
        }
    }
    void Update()
    {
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
            transform.position = Vector3.Lerp(transform.position, tempPosition, smoothTime *2);
        }
        else
        {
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
                yield break;
            }
        }
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListener(EventID.OnStartGame, (param) => Attack());
        EventDispatcher.Instance.RemoveListener(EventID.OnLevelComplete, (param) => OnLevelComplete());
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, (param) => OnMap((int)param));
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerDie, (param) => OnPlayerDie());
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerRevival, (param) => Attack());
    }
}
