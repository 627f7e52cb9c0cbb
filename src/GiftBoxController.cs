/*
 * Runs a pooled gift box that falls down the screen and pays out when destroyed. GiftBoxManager
 * configures it with SetPosition, SetInits, SetHealth and Move, in that order. If the box reaches
 * y = -8 it posts OnEnemyDie and despawns. If its HealthController fires OnStateDead first, it
 * spawns coins and items, plays an effect, posts OnEnemyDie and despawns. The death handler is
 * added in OnEnable and removed in OnDisable so pooled reuse does not subscribe twice.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftBoxController : MonoBehaviour , IHealth {

    public TypeCoin typeCoin;
    public TypeItem typeItem;

    [SerializeField]
    private Sprite Sprite1, Sprite2;

    private Vector3 VtPos;
    private HealthController Health;
    private float Hp;
    private float Speed;
    private int TotalSuper, TotalCoin , TotalUpgrade;
    private System.Action<object> onRestartHandler;

    private void Awake()
    {
        Health = GetComponent<HealthController>();
    }
    private void OnEnable()
    {
        Health.OnStateDead += OnExplosionBox;
    }

    /// <summary>
    /// Only stores the values. SetHealth must be called afterwards to apply Hp to the health
    /// component.
    /// </summary>
    public void SetInits(float _hp, int _totalCoin , int _totalU, int totalS)
    {
        Hp = _hp;
        TotalCoin = _totalCoin;
        TotalUpgrade = _totalU;
        TotalSuper = totalS;
    }

    public void SetPosition(float xPos)
    {
        VtPos.x = xPos;
        // Boxes start at y = 8. VtPos.z is never set and stays 0.
        VtPos.y = 8f;
        transform.position = VtPos;
    }

    public void Move(float _waitTime, float _speed)
    {
        StartCoroutine(StartMove(_waitTime, _speed));
    }

    public IEnumerator StartMove(float _waitTime, float _speed)
    {
        yield return new WaitForSeconds(_waitTime);
        // SetSpeedBased makes _speed units per second: from y 8 to -8 is 16 units, so a speed of 4
        // takes about 4 seconds. InSine makes the box accelerate.
        transform.DOMoveY(-8f, _speed).SetSpeedBased().SetEase(Ease.InSine).OnComplete(() => {
            EventDispatcherExtension.PostEvent(this, EventID.OnEnemyDie);
            // Despawns only while the pool still counts the box as spawned, since a restart or
            // death may already have despawned it.
            if(PoolManagerController.Item.IsSpawned(transform))
            {
                PoolManagerController.Item.Despawn(transform);
            }
        });
    }

    private void Start()
    {
        onRestartHandler = (param) => OnRestart();
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onRestartHandler);
    }

    void OnRestart()
    {
        // Killing the fall tween stops its OnComplete from posting OnEnemyDie for a box removed by
        // the restart.
        transform.DOKill();
        if(PoolManagerController.Item.IsSpawned(transform))
        {
            PoolManagerController.Item.Despawn(transform);
        }
    }

    void OnExplosionBox()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyDie);
        // Integer division: TotalCoin 25 spawns 2 coins and 9 spawns none.
        for(int i =0; i < TotalCoin/10; i++)
        {
            PoolManagerController.Item.Spawn(ItemManager.Instance.arrItem[2], transform.position, Quaternion.identity);
        }

        DropItem(ItemManager.Instance.arrItem[3].gameObject, TotalSuper);
        DropItem(ItemManager.Instance.arrItem[4].gameObject, TotalUpgrade);

        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_EatItem, transform.position, Quaternion.identity);

        EventDispatcherExtension.PostEvent(this, EventID.OnEnemyDie);
        if (PoolManagerController.Item.IsSpawned(transform))
        {
            PoolManagerController.Item.Despawn(transform);
        }
    }

    void DropItem(GameObject obj, int number)
    {
        for(int i =0; i < number; i++)
        {
            PoolManagerController.Item.Spawn(obj, transform.position, Quaternion.identity);
        }
    }

    public void SetHealth()
    {
        Health.MaxHealth = Hp;
        Health.ResetHealth();
    }

    public void TakeDamage(int damage)
    {
        // Subtracts directly; reaching death is left to HealthController, which raises
        // OnStateDead.
        Health.CurrentHealth -= damage;
    }

    private void OnDisable()
    {
        transform.DOKill();
        Health.OnStateDead -= OnExplosionBox;
    }

    private void OnDestroy()
    {
        if (onRestartHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onRestartHandler);
    }
}
