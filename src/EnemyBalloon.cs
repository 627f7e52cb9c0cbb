/*
 * Runs a pooled balloon enemy that rocks side to side while it drifts, then switches to a fall
 * once its health ratio drops below 0.7. OnEnable picks a drift mode from the spawn height
 * compared with the player, and Update moves the balloon each frame and returns it to the pool
 * once it leaves the camera region. OnEnemyDie posts death and score events, spawns the drops and
 * raises an achievement counter for the current game mode before despawning.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using Spine.Unity;

public class EnemyBalloon : Enemy
{
    private GameObject Player;
    private Vector3 Direct;
    private Vector3 VtRotate;
    /// <summary>
    /// When true the balloon drifts straight down; when false it travels along Direct.
    /// </summary>
    private bool IsFollow;
    private bool IsFall;

    public SkeletonAnimation SpineAnim;

    /// <summary>
    /// Fall speed. It starts at 0 and only CrtSetStartFall sets it to 3. OnEnable does not reset
    /// it, so a pooled balloon that has fallen before starts its next fall at 3 with no pause.
    /// </summary>
    private float Speed2;

    public override void Awake()
    {
        base.Awake();
        VtRotate = new Vector3(0, 0, 10);
    }
    public override void OnEnable()
    {
        base.OnEnable();
        Player = GameObject.FindGameObjectWithTag("Player");
        // Starts the endless rocking tween that Rotate chains through OnComplete.
        Rotate(true);
        isRunning = true;
        IsFall = false;
        // Direct is taken once, from the player's position at enable time, and is not updated
        // later.
        Direct = Player.transform.position - transform.position;
        Direct.Normalize();

        // PosInit comes from the base class. For example, with PosInit.y = 5 and the player at
        // local y = -3.5, 4 > -3.5 gives IsFollow = false and the balloon heads toward the player.
        // A balloon spawned no more than 1 unit above the player drifts straight down.
        if (PosInit.y - 1f > Player.transform.localPosition.y)
        {
            IsFollow = false;
        }
        else
        {
            IsFollow = true;
        }
    }
    public override void DropItem(TypeItem _item)
    {
        switch (_item)
        {
            case TypeItem.Super:
                // Super uses the item prefab at index 3 and Power the one at index 4, the same
                // pairing GiftBoxController uses. Drops spawn at the Spine child's position, not
                // at the root.
                PoolManagerController.Item.Spawn(ItemManager.Instance.arrItem[3],SpineAnim.transform.position,Quaternion.identity);
                break;
            case TypeItem.Power:
                PoolManagerController.Item.Spawn(ItemManager.Instance.arrItem[4], SpineAnim.transform.position, Quaternion.identity);
                break;
            default:
                break;
        }
    }

    IEnumerator CrtProtected()
    {
        // For 0.8 seconds after ProtectedSpawn the health component is flagged as protected.
        healthEnemy.isProtected = true;
        yield return new WaitForSeconds(.8f);
        healthEnemy.isProtected = false;
    }

    public void ResetItem()
    {
        // With both set to None, OnEnemyDie spawns no item and no coin.
        itemDrop = TypeItem.None;
        coinDrop = TypeCoin.None;
    }

    public void ProtectedSpawn()
    {
        StartCoroutine(CrtProtected());
    }

    void DropCoin(TypeCoin _coin)
    {
        switch (_coin)
        {
            case TypeCoin.Coin5:
                // Only Coin5 spawns anything, and it spawns at the root transform's position.
                Transform _coin5 = PoolManagerController.Item.Spawn(ItemManager.Instance.arrItem[2],transform.position,Quaternion.identity);
                ItemConfig coinConfig = _coin5.GetComponent<ItemConfig>();
                break;        
            default:
                break;
        }
    }

    public override void OnEnemyDie()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyDie);
        EventDispatcherExtension.PostEvent(this, EventID.OnEnemyDie, gameObject.name);
        EventDispatcherExtension.PostEvent(this, EventID.OnEnemyScore, Score);

        PoolManagerController.Effect.Spawn(EffectManager.Instance.EnemyDie[0], SpineAnim.transform.position,
        Quaternion.identity);

        // Drops spawn before the despawn below, while the transform still has the balloon's
        // position.
        DropItem(itemDrop);
        DropCoin(coinDrop);

        //NHIEM VU
        if (GameManager.Instance.TypeMode == GameManager.TypeModeGame.Classic)
        {
            GameData.DataAchievements.ArrayAchievements[0]++;
        }
        else if (GameManager.Instance.TypeMode == GameManager.TypeModeGame.Endless)
        {
            GameData.DataAchievements.ArrayAchievements[1]++;
        }
        PoolManagerController.Enemy.Despawn(transform);
    }

    public override void OnHealthChange(float value)
    {
        // Example: with MaxHealth 10, CurrentHealth 6 gives 0.6 < 0.7 and the fall starts. IsFall
        // lets this branch run only once per enable.
        if ((healthEnemy.CurrentHealth / healthEnemy.MaxHealth) < 0.7f && !IsFall)
        {
            // Killing the rocking tweens first stops Rotate's OnComplete chain from restarting a
            // tilt that would fight the return to zero rotation.
            transform.DOKill();
            transform.DOLocalRotate(Vector3.zero,0.6f);
            IsFall = true;
            StartCoroutine(CrtSetStartFall());
            SpineAnim.state.SetAnimation(0, "animation_2", true);
            SoundController.PlaySoundEffect(SoundController.Instance.BubblePop);
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Balloon,transform.position,Quaternion.identity);
        }
    }

    IEnumerator CrtSetStartFall()
    {
        yield return new WaitForSeconds(.2f);
        Speed2 = 3f;
    }

    private void Update()
    {
        if (!IsFall)
        {
            if (IsFollow)
            {
                // Translate works in local space by default, so the ±10° rocking tilts the path.
                // After the fall starts, the rotation is tweened back to zero, which straightens
                // the descent.
                transform.Translate(Vector3.down * SpeedMove * Time.deltaTime);
            }
            else
            {
                transform.Translate(Direct * SpeedMove * Time.deltaTime);
            }
        }
        else
        {
            transform.Translate(Vector3.down * Speed2 * Time.deltaTime);
        }
        // Runs every frame, in every movement state.
        Despawn();
    }

    public void Rotate(bool left = false)
    {
        // Swings between -10° and +10° on Z, one second per leg, and calls itself on completion.
        // The loop goes on until DOKill is called, in OnHealthChange or OnDisable.
        transform.DOLocalRotate(left ? -VtRotate : VtRotate, 1).SetEase(Ease.OutSine).OnComplete(() =>
        {
            Rotate(!left);
        });
    }

    private void Despawn()
    {
        if (!GameHelper.RegionCamera(transform))
        {
            // Leaving the camera posts OnEnemyDie but no score event and no drops.
            EventDispatcherExtension.PostEvent(this, EventID.OnEnemyDie, gameObject.name);
            PoolManagerController.Enemy.Despawn(transform);

        }
    }


    public override void OnDisable()
    {
        base.OnDisable();
        transform.DOKill();
        // Resets the Spine loop to "animation" so a reused balloon does not start on the fall
        // animation "animation_2".
        SpineAnim.state.SetAnimation(0, "animation", true);
    }


}
