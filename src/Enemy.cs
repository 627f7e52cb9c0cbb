/*
 * Serves as the base for pooled enemies: it wires health events to death and hit handling, and
 * moves the enemy along DOTween paths. Awake fetches the HealthController, OnEnable subscribes to
 * its events and OnDisable unsubscribes, so overrides must call the base methods. Every movement
 * method sets isRunning while moving, then clears it and lifts health protection on arrival.
 * OnEnemyDie posts the death and score events, spawns drops and updates achievements, but leaves
 * despawning to subclasses.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour,IHealth
{
    public TypeItem itemDrop;
    public TypeCoin coinDrop;

    public HealthController healthEnemy;
    public EnemyConfig enemyData;
    public Transform PosFire;
    [HideInInspector]
    public int idPosidtion;
    public int Score;
    public float SpeedMove;
    /// <summary>
    /// While true, OnHealthChange skips the hit bob so that it does not disturb movement tweens.
    /// </summary>
    public bool isRunning;
    /// <summary>
    /// Set during a hit bob so a new bob cannot start until the previous one returns.
    /// </summary>
    public bool isHit;
    public Transform RotateObj;

    [HideInInspector]
    public Vector3 PosInit;
    public virtual void Awake()
    {
        healthEnemy = GetComponent<HealthController>();
    }
    public virtual void OnEnable()
    {
        isHit = false;
        itemDrop = TypeItem.None;
        healthEnemy.OnStateDead += OnEnemyDie;
        healthEnemy.OnHealthChange += OnHealthChange;
    }
    public virtual void Start()
    {
        // Start runs only once per object, so each pooled enemy registers one listener for the
        // level-complete event, not one per reuse.
        EventDispatcher.Instance.RegisterListener(EventID.OnLevelComplete, (param) =>
        {
            OnLevelComplete();
        });
    }
    #region Function
    public virtual void OnLevelComplete()
    {
        
        if(PoolManagerController.Enemy.IsSpawned(transform))
        PoolManagerController.Enemy.Despawn(transform);
    }
    public void MoveWaitTime(Vector3[] Paths,Vector3 PosInit, Vector3 EndPos, float Speed, float _timeStartMove,TypeRotate typeRotate,float speed2 = 10, Action calback = null)
    {
        StartCoroutine(MovePath(Paths,PosInit, EndPos, Speed, _timeStartMove,typeRotate,speed2, calback));
    }
    public IEnumerator MovePath(Vector3[] Paths, Vector3 PosInit, Vector3 EndPos, float Speed, float _timeStartMove,TypeRotate typeRotate, float speed2 = 10, Action calback = null)
    {
        // The -90° turn happens before the wait, so the sprite is already turned when the path
        // starts.
        if(typeRotate !=  TypeRotate.Normal)
        {
            RotateObj.Rotate(0, 0, -90);
        }
        yield return new WaitForSeconds(_timeStartMove);

        isRunning = true;
        // The PosInit parameter hides the field of the same name, so the field is not changed
        // here.
        transform.localPosition = PosInit;
        if (typeRotate != TypeRotate.Normal)
        {
            transform.DOLocalPath(Paths, Speed, PathType.CatmullRom, PathMode.TopDown2D).SetSpeedBased().SetEase(Ease.Linear).SetLookAt(0.01f)
              .OnComplete(() =>
              {
                  // RotateEndPath makes the enemy upright when the path ends. RotateEndPos waits
                  // until after the one-second move to EndPos.
                  if (typeRotate == TypeRotate.RotateEndPath)
                  {
                      transform.DOLocalRotate(Vector3.zero, 0.4f, RotateMode.Fast);
                      RotateObj.DOLocalRotate(Vector3.zero, 0.4f, RotateMode.Fast);
                  }
                  transform.DOLocalMove(EndPos, 1f).OnComplete(() =>
                  {
                      if (typeRotate == TypeRotate.RotateEndPos)
                      {
                          transform.DOLocalRotate(Vector3.zero, 0.4f, RotateMode.Fast);
                          RotateObj.DOLocalRotate(Vector3.zero, 0.4f, RotateMode.Fast);
                      }
                      isRunning = false;
                      healthEnemy.isProtected = false;
                      if (calback != null)
                      {
                          calback.Invoke();
                      }
                  });
              });
        }
        else
        {
            transform.DOLocalPath(Paths, Speed, PathType.CatmullRom, PathMode.TopDown2D).SetSpeedBased().SetEase(Ease.Linear)
              .OnComplete(() =>
              {
                  transform.DOLocalMove(EndPos, 1f).OnComplete(() =>
                  {
                      isRunning = false;
                      healthEnemy.isProtected = false;
                      if (calback != null)
                      {
                          calback.Invoke();
                      }
                  });
              });
        }

    }
    public virtual void MovePositionTarget(Vector3 PosTarget, float _speed = 7)
    {
        isRunning = true;
        transform.DOLocalMove(PosTarget, 1f).OnComplete(() =>
        {
            isRunning = false;
            healthEnemy.isProtected = false;
        });
    }
    public virtual void EnemyMoveShape(Vector3[] path, WaveEnemyInfos _wave, float _timeWait)
    {
        StartCoroutine(ShapeMove(path, _wave, _timeWait));
    }
    public virtual void EnemyMoveShape2(Vector3[] path, WaveEnemyInfos _wave, float _timeWait)
    {
        StartCoroutine(ShapeMove2(path, _wave, _timeWait));
    }
    IEnumerator ShapeMove(Vector3[] path, WaveEnemyInfos _wave, float _timeWait)
    {
        yield return new WaitForSeconds(_timeWait);
        isRunning = true;


        // With no PathType given, DOTween uses straight segments. ShapeMove2 uses a Catmull-Rom
        // curve and an OutSine ease instead.
        transform.DOLocalPath(path, _wave.Speed).SetSpeedBased().SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                isRunning = false;
                healthEnemy.isProtected = false;

            });
    }
    IEnumerator ShapeMove2(Vector3[] path, WaveEnemyInfos _wave, float _timeWait)
    {
        yield return new WaitForSeconds(_timeWait);
        isRunning = true;

        transform.DOLocalPath(path, _wave.Speed, PathType.CatmullRom).SetSpeedBased().SetEase(Ease.OutSine)
            .OnComplete(() =>
            {
                isRunning = false;
                healthEnemy.isProtected = false;

            });
    }
    public virtual void MovePositionPathTarget(Vector3 PosTarget, Vector3[] Paths,float Speed)
    {
        isRunning = true;
        // Unlike the other movement methods, this one tweens world position rather than local
        // position.
        transform.DOPath(Paths, Speed).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {

            transform.DOMove(PosTarget, 1).OnComplete(() =>
            {
                isRunning = false;
                healthEnemy.isProtected = false;
            });


        });
    }

    public virtual void Attack()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyShoot);
    }
    public virtual void SetPosition(Vector3 Pos)
    {

        transform.position = Pos;
    }
    public virtual void DropItem(TypeItem _item)
    {
        // Only Super and Power drop anything, from slots 3 and 4. OnEnable resets itemDrop to
        // None, so an item drops only if it is set after the enemy is enabled.
        switch (_item)
        {
            case TypeItem.Super:
                PoolManagerController.Item.Spawn(ItemManager.Instance.arrItem[3], transform.position, Quaternion.identity);
                break;
            case TypeItem.Power:
                PoolManagerController.Item.Spawn(ItemManager.Instance.arrItem[4], transform.position, Quaternion.identity);
                break;
            default:
                break;
        }
    }
    public virtual void DropCoin(TypeCoin _coin)
    {
        // Coin1, Coin2 and Coin5 map to item slots 0, 1 and 2. coinDrop is not reset on enable, so
        // it carries over between reuses.
        switch (_coin)
        {
            case TypeCoin.Coin1:
                PoolManagerController.Item.Spawn(ItemManager.Instance.arrItem[0], transform.position, Quaternion.identity);
                break;
            case TypeCoin.Coin2:
                PoolManagerController.Item.Spawn(ItemManager.Instance.arrItem[1], transform.position, Quaternion.identity);
                break;
            case TypeCoin.Coin5:
                PoolManagerController.Item.Spawn(ItemManager.Instance.arrItem[2], transform.position, Quaternion.identity);
                break;
        }
    }
    public virtual void OnEnemyDie()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyDie);

        EventDispatcherExtension.PostEvent(this, EventID.OnEnemyDie, gameObject.name);
        EventDispatcherExtension.PostEvent(this,EventID.OnEnemyScore, Score);
        PoolManagerController.Effect.Spawn(EffectManager.Instance.EnemyDie[0], transform.position, Quaternion.identity);



        DropItem(itemDrop);
        DropCoin(coinDrop);

        // Kills add to achievement slot 0 in Classic mode and slot 1 in Endless mode.
        if (GameManager.Instance.TypeMode == GameManager.TypeModeGame.Classic)
        {
            GameData.DataAchievements.ArrayAchievements[0]++;
        }
        else if (GameManager.Instance.TypeMode == GameManager.TypeModeGame.Endless)
        {
            GameData.DataAchievements.ArrayAchievements[1]++;
        }

    }
    public virtual void OnHealthChange(float value)
    {
        if (!isRunning && !isHit)
        {
            isHit = true;
            SoundController.PlaySoundEffect(SoundController.Instance.EnemyHit);
            // Saving the starting y makes the bob return to the same height: up 0.2 in 0.05 s,
            // then back in 0.1 s.
            float savePos = transform.localPosition.y;
            transform.DOLocalMoveY(transform.localPosition.y + 0.2f, 0.05f).OnComplete(()=>
            {
                transform.DOLocalMoveY(savePos, 0.1f).OnComplete(()=> 
                {
                    isHit = false;
                });
            });  
           
        }
    }
    public virtual void TakeDamage(int damage)
    {
        healthEnemy.CurrentHealth -= damage;
    }

    public virtual void OnDisable()
    {
        // Resets the rotations applied by MovePath so a reused enemy starts upright.
        transform.localEulerAngles = Vector3.zero;
        RotateObj.localEulerAngles = Vector3.zero;

        // Passing false kills the tweens without completing them, so no OnComplete callback runs
        // after disable.
        DOTween.Kill(transform, false);
        // Unsubscribing here matches the subscription in OnEnable and prevents duplicate handlers
        // after reuse.
        healthEnemy.OnStateDead -= OnEnemyDie;
        healthEnemy.OnHealthChange -= OnHealthChange;

        StopAllCoroutines();
    }
    #endregion
}
