/*
 * Runs the player ship. This one component spawns the chosen cat model from a pool, fires bullet
 * patterns on a timed coroutine (or plays sword swings for cat 6), takes damage and pickups
 * through 2D triggers, and drags the ship with touch input kept inside the camera view. Flow is
 * driven by events registered in Start: OnSelectPlayer sets the type and fire rate, OnReady resets
 * the run, and OnStartGame begins firing. Death, revival, level complete and game over handlers
 * then stop the coroutines and park or fly off the ship. levelBullet (1 to 5) and isSuper together
 * pick the firing pattern and the cat 6 skin. healthPlayer reports death through OnStateDead, and
 * the third death ends the game.
 */
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerController : MonoBehaviour, IHealth
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened controller; other scripts
    /// reach the player through it.
    /// </summary>
    public static PlayerController Instance;

    /// <summary>
    /// Used only when cat 6 (id 5) is selected. If it was not assigned in the Inspector,
    /// OnSelectPlayer and OnReady look it up in the scene with FindObjectOfType.
    /// </summary>
    [SerializeField]
    private PlayerSword CatSword;

    /// <summary>
    /// Every bullet and laser is placed at this position plus the per-pattern offset passed to
    /// CreateBullet or CreateBullet4Laser.
    /// </summary>
    public Transform PosFire; //pos fire bullet in Ship;
    public TypePlayer typePlayer;

    /// <summary>
    /// Keeps the SpawnBullet enumerator so it can be stopped by reference. Passing the same
    /// enumerator back to StartCoroutine, as OnPlayerRevival does, resumes the existing loop
    /// instead of building a new one, so the fire rate is not recomputed.
    /// </summary>
    private IEnumerator ieSpawnBullet;

    [HideInInspector] public HealthController healthPlayer; //healt of player;
    /// <summary>
    /// Awake and OnReady set this to 1. Power items raise it by one, capped at 5. It picks both the
    /// bullet pattern in Bullet and the cat 6 skin in FixedUpdate.
    /// </summary>
    public int levelBullet; //level bullet of bullet player;

    /// <summary>
    /// Index received by OnSelectPlayer. It selects the prefab in DataManager.ArrPlayer and the
    /// colours of the death effect.
    /// </summary>
    private int IDCat;
    /// <summary>
    /// Deaths since the last OnReady or OnRestart. OnPlayerDie ends the game when it reaches 3.
    /// </summary>
    private int NumberDie;
    /// <summary>
    /// Gates every call to OnStartMove and OnMove. It becomes true one second after OnReady, and is
    /// set back to false on map, restart, game over, level complete and shortly after a boss dies.
    /// </summary>
    public bool isControll;

    /// <summary>
    /// Set by OnBossDie and cleared in OnStartGame. MovePosEnd reads it to decide whether the ship
    /// flies to the boss icon before leaving.
    /// </summary>
    private bool IsBossDie;
    /// <summary>
    /// IsS6 is true only after id 5 was selected. isSuper lasts from an OnEatSuper event until the
    /// shared reset wait elapses, and start, ready and revival clear it early.
    /// </summary>
    private bool IsS6, isSuper;

    /// <summary>
    /// Pooled model instance, parented to this transform by SpawnPlayer.
    /// </summary>
    private GameObject Cat;
    /// <summary>
    /// Handle of the running super timer, so a second super pickup can stop it and restart the full
    /// duration instead of letting an older timer end super early.
    /// </summary>
    private Coroutine ResetBullet;
    private SkeletonAnimation AnimSpine;

    private BoxCollider2D BoxCollider;

    /// <summary>
    /// Time.time when OnStartGame last ran.
    /// </summary>
    public static float startTime;

    private MeshRenderer MeshCat;

    [Space(20)]
    private WaitForSeconds wfs;
    /// <summary>
    /// Seconds between shots per cat. S1 to S5 are read from FireRate[0] of the first bullet config
    /// of that cat in OnSelectPlayer. S6 is fixed at 1.333, and each stays 0 until that cat is
    /// selected.
    /// </summary>
    private float rateS1, rateS2, rateS3, rateS4, rateS5, rateS6;
    /// <summary>
    /// Spine animation names for the two sword swings that alternate in Ship6Attack.
    /// </summary>
    private const string Att1 = "Attack";
    private const string Att2 = "Attack1";
    /// <summary>
    /// Skin names for cat 6. "1" to "5" match levelBullet, and "5" is also the super skin.
    /// </summary>
    private const string Skill1 = "1";
    private const string Skill2 = "2";
    private const string Skill3 = "3";
    private const string Skill4 = "4";
    private const string Skill5 = "5";

    [Space(10)]
    [Tooltip("Cat 6")]
    public float timeScale;
    public float timeWait;
    public GameObject Slash1;
    public GameObject Slash2;

    /// <summary>
    /// Each tag check is independent. Enemy or EnemyTrap contact costs 10 health. An Item needs an
    /// ItemConfig component: its effect is applied and it is returned to the Item pool. An IconBoss
    /// is destroyed, the gameplay page is hidden, and the drone reward opens 0.6 s later.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Enemy" || collider.tag == "EnemyTrap")
        {
            SoundController.PlaySoundEffect(SoundController.Instance.PlayerDie);
            TakeDamage(10);
        }

        if (collider.tag == "Item")
        {
            ItemConfig _item = collider.GetComponent<ItemConfig>();
            if (_item != null)
            {
                SoundController.PlaySoundEffect(SoundController.Instance.CoinEat);
                PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_EatItem, collider.transform.position, Quaternion.identity);
                SwitchItem(_item);

                PoolManagerController.Item.Despawn(collider.transform);
            }
        }

        if (collider.tag == "IconBoss")
        {
            Destroy(collider.gameObject);
            UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(false);
            // The delay runs as a coroutine on this component, so a StopAllCoroutines here (for
            // example in MovePosComplete or OnPlayerDie) before 0.6 s would cancel the reward
            // panel.
            StartCoroutine(ActiveUnlockDrone(0.6f));
        }
    }
    /// <summary>
    /// Only the Enemy tag is damaged on stay, not EnemyTrap. Damage repeats every physics step
    /// while the overlap lasts. TakeDamage does not read isProtected itself.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            TakeDamage(10);
        }
    }

    /// <summary>
    /// Shows the shared background and the reward drone panel.
    /// </summary>
    void ActiveUnlockDrone()
    {
        UIManager.Instance.BG.SetActive(true);
        UnlockDrone.Instance.RewardDrone.SetActive(true);
    }
    private IEnumerator ActiveUnlockDrone(float second)
    {
        yield return new WaitForSeconds(second);
        ActiveUnlockDrone();
    }

    /// <summary>
    /// Both switches run for every item, so one whose typeItem and typeCoin both match gets both
    /// effects. Shield and Power post no score, while Drone, Super and every coin post _item.Score.
    /// </summary>
    void SwitchItem(ItemConfig _item)
    {
        switch (_item.typeItem)
        {
            case TypeItem.Drone:
                SoundController.PlaySoundEffect(SoundController.Instance.PowerUpSuper);
                this.PostEvent(EventID.OnEatDrone);
                this.PostEvent(EventID.OnEnemyScore, _item.Score);
                break;
            case TypeItem.Power:
                SoundController.PlaySoundEffect(SoundController.Instance.PowerUpSuper);
                // Increment then clamp keeps the level within 0..5. At level 5 a Power item plays
                // its sound but the level stays 5.
                levelBullet++;
                levelBullet = Mathf.Clamp(levelBullet, 0, 5);
                break;
            case TypeItem.Shield:
                this.PostEvent(EventID.OnEatShield);
                break;
            case TypeItem.Super:
                SoundController.PlaySoundEffect(SoundController.Instance.PowerUpSuper);
                this.PostEvent(EventID.OnEatSuper);
                this.PostEvent(EventID.OnEnemyScore, _item.Score);
                break;
        }

        // Coin payouts differ from the enum names: Coin1 gives 2 coins, Coin2 gives 5, Coin5 gives
        // 10.
        switch (_item.typeCoin)
        {
            case TypeCoin.Coin1:
                this.PostEvent(EventID.OnEatCoin, 2);
                this.PostEvent(EventID.OnEnemyScore, _item.Score);
                SetDailyPickupCoin();
                break;
            case TypeCoin.Coin2:
                this.PostEvent(EventID.OnEatCoin, 5);
                this.PostEvent(EventID.OnEnemyScore, _item.Score);
                SetDailyPickupCoin();
                break;
            case TypeCoin.Coin5:
                this.PostEvent(EventID.OnEatCoin, 10);
                this.PostEvent(EventID.OnEnemyScore, _item.Score);
                SetDailyPickupCoin();
                break;
        }
    }

    /// <summary>
    /// Adds one to daily quest counters 11, 12 and 13 per coin picked up, whatever the coin's
    /// value. A Coin5 pickup posts 10 coins but adds only 1 to each counter.
    /// </summary>
    void SetDailyPickupCoin()
    {
        GameData.DataDailyQuest.ListDailyQuests[11]++;
        GameData.DataDailyQuest.ListDailyQuests[12]++;
        GameData.DataDailyQuest.ListDailyQuests[13]++;
    }

    /// <summary>
    /// Runs before OnEnable and Start, so healthPlayer and BoxCollider are cached before Start
    /// subscribes to OnStateDead and before any event handler uses them.
    /// </summary>
    void Awake()
    {
        StopAllCoroutines();
        Instance = this;
        healthPlayer = GetComponent<HealthController>();
        BoxCollider = GetComponent<BoxCollider2D>();
        levelBullet = 1;
    }

    /// <summary>
    /// SetLevelBullet only assigns, so re-enabling the object keeps the current level rather than
    /// resetting it.
    /// </summary>
    void OnEnable()
    {
        SetLevelBullet(levelBullet);
    }

    //hieu ung doi skin khi co sieu nong;
    void FixedUpdate()
    {
        if (typePlayer == TypePlayer.S6 && IsS6 && !isSuper)
        {
            switch (levelBullet)
            {
                case 1:
                    AnimSpine.skeleton.SetSkin(Skill1);
                    break;
                case 2:
                    AnimSpine.skeleton.SetSkin(Skill2);
                    break;
                case 3:
                    AnimSpine.skeleton.SetSkin(Skill3);
                    break;
                case 4:
                    AnimSpine.skeleton.SetSkin(Skill4);
                    break;
                case 5:
                    AnimSpine.skeleton.SetSkin(Skill5);
                    break;
            }
        }
    }

    /// <summary>
    /// Ids 0 to 5 map to S1 to S6, and any other id leaves typePlayer as it was. The model is
    /// spawned first, using ArrPlayer[idCat] for every id. Each case stores only its own fire rate,
    /// which SwitchFireRatePlayer reads later. For that reason this must run before OnStartGame.
    /// </summary>
    public void OnSelectPlayer(int idCat)
    {
        IDCat = idCat;
        if (IDCat != 5)
        {
            IsS6 = false;
        }
        SpawnPlayer(idCat);
        switch (idCat)
        {
            case 0:
                typePlayer = TypePlayer.S1;
                rateS1 = BulletManager.Instance.ArrBullet1Player1.BulletConfig.FireRate[0];
                break;
            case 1:
                typePlayer = TypePlayer.S2;
                rateS2 = BulletManager.Instance.ArrBullet1Player2[0].BulletConfig.FireRate[0];
                break;
            case 2:
                typePlayer = TypePlayer.S3;
                rateS3 = BulletManager.Instance.ArrBullet1Player3.BulletConfig.FireRate[0];
                break;
            case 3:
                typePlayer = TypePlayer.S4;
                rateS4 = BulletManager.Instance.Bullet_Laser[0].BulletConfig.FireRate[0];
                break;
            case 4:
                typePlayer = TypePlayer.S5;
                rateS5 = BulletManager.Instance.ArrBullet1Player5[0].BulletConfig.FireRate[0];
                break;
            case 5:
                IsS6 = true;
                typePlayer = TypePlayer.S6;
                rateS6 = 1.333f;
                // The sword is looked up only when none is held. One that is already held is
                // simply re-enabled.
                if (CatSword == null)
                {
                    CatSword = FindObjectOfType<PlayerSword>();
                }
                else
                {
                    CatSword.gameObject.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Only an active previous model is returned to the Ship pool, so a model hidden by OnPlayerDie
    /// stays out. The new one is spawned at this position, parented, given this scale and reset to
    /// zero rotation. Its MeshRenderer and SkeletonAnimation are then cached for the blink and the
    /// cat 6 animations.
    /// </summary>
    public void SpawnPlayer(int idCat)
    {
        if (Cat != null && Cat.activeInHierarchy)
        {
            PoolManagerController.Ship.Despawn(Cat.transform);
        }

        Transform tempTran = PoolManagerController.Ship.Spawn(DataManager.Instance.ArrPlayer[idCat], transform.position, Quaternion.identity);
        Cat = tempTran.gameObject;
        tempTran.gameObject.transform.SetParent(transform);
        tempTran.transform.localScale = transform.localScale;
        tempTran.transform.rotation = Quaternion.identity;
        MeshCat = Cat.GetComponentInChildren<MeshRenderer>();
        AnimSpine = Cat.GetComponentInChildren<SkeletonAnimation>();
    }

    /// <summary>
    /// One path here is the first touch: OnPlayerStartMove posts OnStartGame when TouchFirt is 1.
    /// StopAllCoroutines cancels any earlier fire loop before a new one starts, along with pending
    /// timers such as CrtSetControll. The ship is protected for the first 2 seconds.
    /// </summary>
    void OnStartGame()
    {
        StopAllCoroutines();
        IsBossDie = false;
        isSuper = false;
        startTime = Time.time;
        OnProtected();
        StartCoroutine(ResetProtected(2f));
        if (typePlayer != TypePlayer.S6)
        {
            // A fresh enumerator is created for each start, so SwitchFireRatePlayer runs again
            // with the current type.
            ieSpawnBullet = SpawnBullet();
            StartCoroutine(ieSpawnBullet);
        }
        else
        {
            if (CatSword != null)
            {
                CatSword.gameObject.SetActive(true);
            }
            StartCoroutine(Ship6Attack());
        }
    }

    /// <summary>
    /// Enables control one second after OnReady. A StopAllCoroutines before then leaves control
    /// disabled.
    /// </summary>
    private IEnumerator CrtSetControll()
    {
        yield return new WaitForSeconds(1f);
        isControll = true;
    }

    /// <summary>
    /// Resets a run: full health, zero deaths, no super, level 1 and a freshly spawned model.
    /// Control is disabled and re-enabled one second later. Cat 6 also gets its sword and the idle
    /// animation with skin "1".
    /// </summary>
    void OnReady()
    {
        healthPlayer.ResetHealth();
        NumberDie = 0;
        isSuper = false;
        isControll = false;
        StartCoroutine(CrtSetControll());
        SetLevelBullet(1);
        SpawnPlayer(IDCat);

        //reset play when player is Cat6;
        if (typePlayer == TypePlayer.S6)
        {
            if (CatSword == null)
            {
                CatSword = GameObject.FindObjectOfType<PlayerSword>();
            }
            else
            {
                CatSword.gameObject.SetActive(true);
            }
            AnimSpine.state.SetAnimation(0, "idle", true);
            AnimSpine.skeleton.SetSkin(Skill1);
        }
    }

    /// <summary>
    /// TouchFirt counts touch starts, so only the first one posts OnStartGame. For example, the
    /// second touch posts 2 and nothing starts. OnRestart sets the counter back to 0.
    /// </summary>
    void OnPlayerStartMove(int _touchCount)
    {
        if (_touchCount == 1)
        {
            this.PostEvent(EventID.OnStartGame);
        }
    }

    //reset level bullet when Player is Super;
    void OnSuper()
    {
        isSuper = true;
        if (ResetBullet != null)
        {
            StopCoroutine(ResetBullet);
        }
        if (typePlayer == TypePlayer.S6)
        {
            AnimSpine.skeleton.SetSkin(Skill5);
        }
        ResetBullet = StartCoroutine(ResetLevelBulletCurrent());
    }

    /// <summary>
    /// Only clears isSuper. levelBullet is untouched, so the ship returns to the pattern of its
    /// current level.
    /// </summary>
    private IEnumerator ResetLevelBulletCurrent()
    {
        yield return WaiForSecondManager.Instance.WFSRESETBULLET;
        isSuper = false;
    }

    /// <summary>
    /// Resets health, deaths, TouchFirt, level and model. It then calls OnGameOver to park the ship
    /// at (0, -8) and stop the fire loop, so the next first touch starts a new game.
    /// </summary>
    void OnRestart()
    {
        SoundController.PlayBackgroundSound(SoundController.Instance.GamePlay, true);
        healthPlayer.ResetHealth();
        NumberDie = 0;
        isControll = false;
        TouchFirt = 0;
        SetLevelBullet(1);
        SpawnPlayer(IDCat);
        OnGameOver();
        if (typePlayer == TypePlayer.S6)
        {
            CatSword.gameObject.SetActive(true);
            AnimSpine.state.SetAnimation(0, "idle", true);
            AnimSpine.skeleton.SetSkin(Skill1);
        }
    }

    /// <summary>
    /// Handles the OnUI event. Control is disabled, the collider and health are re-enabled, and the
    /// ship is parked at (0, -8). All coroutines on this component stop, and the model goes back to
    /// the pool only if the pool still tracks it as spawned.
    /// </summary>
    void OnMap(int _index)
    {
        isControll = false;
        BoxCollider.enabled = true;
        healthPlayer.enabled = true;
        transform.position = (Vector3.down * 8);
        StopAllCoroutines();
        if (typePlayer == TypePlayer.S6)
        {
            CatSword.gameObject.SetActive(true);
            AnimSpine.state.SetAnimation(0, "idle", true);
            AnimSpine.skeleton.SetSkin(Skill1);
        }
        if (Cat != null && PoolManagerController.Ship.IsSpawned(Cat.transform))
        {
            PoolManagerController.Ship.Despawn(Cat.transform);
        }
    }
    /// <summary>
    /// The blink tweens the material to the opacity colour in 0.1 s over 10 yoyo loops, which is
    /// five fade-out-and-back pairs lasting about 1 s. It then sets the default colour. The ship is
    /// protected for 2 s and firing resumes. For S1 to S5 this relies on ieSpawnBullet having been
    /// created by OnStartGame.
    /// </summary>
    void OnPlayerRevival()
    {
        if (MeshCat != null)
        {
            MeshCat.material.DOColor(ColorManager.Instance.ColorDefaultOpacity, 0.1f).SetLoops(10, LoopType.Yoyo).OnComplete(() =>
            {
                MeshCat.material.color = ColorManager.Instance.ColorDefault;
            });
        }
        isSuper = false;
        healthPlayer.ResetHealth();
        healthPlayer.enabled = true;
        healthPlayer.isProtected = true;
        Cat.SetActive(true);
        transform.eulerAngles = Vector3.zero;
        if (typePlayer != TypePlayer.S6)
        {
            StartCoroutine(ieSpawnBullet);
        }
        else
        {
            StartCoroutine(Ship6Attack());
        }
        BoxCollider.enabled = true;
        StartCoroutine(ResetProtected(2f));
    }
    /// <summary>
    /// Parks the ship at (0, -8) with no rotation and re-enables health and collider. Of the
    /// running coroutines, only the bullet loop is stopped here.
    /// </summary>
    void OnGameOver()
    {
        isControll = false;
        transform.rotation = Quaternion.identity;
        transform.position = (Vector3.down * 8);
        healthPlayer.enabled = true;
        BoxCollider.enabled = true;
        if (ieSpawnBullet != null)
        {
            StopCoroutine(ieSpawnBullet);
        }
    }

    /// <summary>
    /// Stops shooting and switches cat 6 to idle, then hands over to MovePosEnd for the exit
    /// sequence.
    /// </summary>
    void OnLevelComplete()
    {
        isControll = false;
        if (ieSpawnBullet != null)
        {
            StopCoroutine(ieSpawnBullet);
        }
        if (typePlayer == TypePlayer.S6)
        {
            AnimSpine.state.SetAnimation(0, "idle", true);
        }
        StartCoroutine(MovePosEnd());
    }

    /// <summary>
    /// Both branches wait 1.5 s. Without a boss death the ship leaves through MovePosComplete. With
    /// one, it tweens onto the IconBoss object over 1.5 s so that OnTriggerEnter2D picks it up and
    /// opens the drone reward. When no icon is found, it falls back to the normal exit.
    /// </summary>
    private IEnumerator MovePosEnd()
    {
        if (IsBossDie == false)
        {
            yield return new WaitForSeconds(1.5f);
            MovePosComplete();
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            isControll = false;
            GameObject iconBoss = GameObject.FindGameObjectWithTag("IconBoss");
            if (iconBoss != null)
            {
                transform.DOMove(iconBoss.transform.position, 1.5f);
            }
            else
            {
                MovePosComplete();
            }
        }
    }
    /// <summary>
    /// StopAllCoroutines does not touch DOTween tweens, so the exit move still runs. SetSpeedBased
    /// turns the 8 into units per second, so from (0, -3) the ship takes about 1.4 s to reach (0,
    /// 8). It also drifts to x = 0 on the way. On arrival it shows Victory, hides gameplay, parks
    /// at (0, -8) and returns the model to the pool.
    /// </summary>
    public void MovePosComplete()
    {
        isControll = false;
        if (typePlayer == TypePlayer.S6)
        {
            CatSword.gameObject.SetActive(true);
            AnimSpine.state.SetAnimation(0, "idle", true);
        }
        if (ieSpawnBullet != null)
        {
            StopCoroutine(ieSpawnBullet);
        }
        StopAllCoroutines();
        transform.eulerAngles = Vector3.zero;
        transform.DOMove(Vector3.up * 8, 8).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {
            if (typePlayer == TypePlayer.S6)
            {
                AnimSpine.skeleton.SetSkin(Skill1);
            }
            SoundController.StopBackgroundSound();
            transform.position = (Vector3.down * 8);
            UIManager.Instance.ListUI[(int)Page.Victory].SetActive(true);
            UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(false);
            PoolManagerController.Ship.Despawn(Cat.transform);
        });
    }

    /// <summary>
    /// Marks the boss as dead for MovePosEnd and removes control 1.5 s later.
    /// </summary>
    void OnBossDie(int id)
    {
        IsBossDie = true;
        StartCoroutine(LockControll(1.5f));
    }

    private IEnumerator LockControll(float time)
    {
        yield return new WaitForSeconds(time);
        isControll = false;
    }


    #region IHealt
    /// <summary>
    /// Sets the protection flag on healthPlayer.
    /// </summary>
    public void OnProtected()
    {
        healthPlayer.isProtected = true;
    }

    void ResetProtected()
    {
        healthPlayer.isProtected = false;
    }

    /// <summary>
    /// Clears protection after the delay. A StopAllCoroutines before then, as in OnPlayerDie,
    /// leaves the flag set until something clears it.
    /// </summary>
    private IEnumerator ResetProtected(float second)
    {
        yield return new WaitForSeconds(second);
        ResetProtected();
    }

    /// <summary>
    /// Subtracts straight from CurrentHealth. Death is reported back through
    /// healthPlayer.OnStateDead, which Start wires to OnPlayerDie.
    /// </summary>
    public void TakeDamage(int damage)
    {
        healthPlayer.CurrentHealth -= damage;
    }
    #endregion

    /// <summary>
    /// Called through OnStateDead. The death effect is tinted per cat, and ids 1 and 3 share the
    /// same four colours. The model is hidden, every coroutine is stopped, and the collider is
    /// disabled so no further triggers arrive. Deaths 1 and 2 post OnPlayerDie after 0.65 s, and
    /// the third opens the game-over page after 1.5 s.
    /// </summary>
    void OnPlayerDie()
    {
        transform.rotation = Quaternion.identity;
        NumberDie++;
        Transform Fx_Die = PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_PlayerDie, transform.position, Quaternion.identity).transform;
        switch (IDCat)
        {
            case 0:
                SetColor(Fx_Die, ColorManager.Instance.ColorShip11, ColorManager.Instance.ColorShip12,
                ColorManager.Instance.ColorShip13, ColorManager.Instance.ColorShip14);
                break;
            case 1:
                SetColor(Fx_Die, ColorManager.Instance.ColorShip21, ColorManager.Instance.ColorShip22,
                ColorManager.Instance.ColorShip23, ColorManager.Instance.ColorShip24);
                break;
            case 2:
                SetColor(Fx_Die, ColorManager.Instance.ColorShip31, ColorManager.Instance.ColorShip32,
                ColorManager.Instance.ColorShip33, ColorManager.Instance.ColorShip34);
                break;
            case 3:
                SetColor(Fx_Die, ColorManager.Instance.ColorShip21, ColorManager.Instance.ColorShip22,
                ColorManager.Instance.ColorShip23, ColorManager.Instance.ColorShip24);
                break;
            case 4:
                SetColor(Fx_Die, ColorManager.Instance.ColorShip21, ColorManager.Instance.ColorShip22,
                ColorManager.Instance.ColorShip53, ColorManager.Instance.ColorShip54);
                break;
            case 5:
                SetColor(Fx_Die, ColorManager.Instance.ColorShip11, ColorManager.Instance.ColorShip12,
                ColorManager.Instance.ColorShip51, ColorManager.Instance.ColorShip52);
                break;
        }
        if (Cat != null)
        {
            Cat.SetActive(false);
        }
        if (ieSpawnBullet != null)
        {
            StopCoroutine(ieSpawnBullet);
        }
        StopAllCoroutines();
        BoxCollider.enabled = false;
        if (NumberDie < 3)
        {
            StartCoroutine(PosEventDie());
        }
        else
        {
            StartCoroutine(PosEventGO());
        }
    }

    //set parcile effect player die;
    void SetColor(Transform t, Color color1, Color color2, Color color3, Color color4)
    {
        t.GetComponent<ParticleSystem>().startColor = color1;
        t.GetChild(0).GetComponent<ParticleSystem>().startColor = color2;
        t.GetChild(1).GetComponent<ParticleSystem>().startColor = color3;
        t.GetChild(2).GetComponent<ParticleSystem>().startColor = color4;
    }

    /// <summary>
    /// Delay lets the death effect play before listeners react to OnPlayerDie.
    /// </summary>
    private IEnumerator PosEventDie()
    {
        yield return new WaitForSeconds(0.65f);
        this.PostEvent(EventID.OnPlayerDie);
    }
    /// <summary>
    /// Stops the music, posts OnGameOver, and swaps the gameplay page for the game-over page.
    /// </summary>
    private IEnumerator PosEventGO()
    {
        yield return new WaitForSeconds(1.5f);
        SoundController.StopBackgroundSound();
        this.PostEvent(EventID.OnGameOver);
        UIManager.Instance.ListUI[(int)Page.GameOver].SetActive(true);
        UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(false);
    }

    /// <summary>
    /// Plain assignment with no clamp, unlike the Power item path.
    /// </summary>
    void SetLevelBullet(int level)
    {
        levelBullet = level;
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Endless loop for cat 6 that alternates the two swing animations with the shared slash waits,
    /// until a StopAllCoroutines ends it. The super branch reapplies skin "5" every cycle because
    /// FixedUpdate skips skin changes while isSuper is set.
    /// </summary>
    IEnumerator Ship6Attack()
    {
        while (true)
        {
            if (!isSuper)
            {
                AnimSpine.state.SetAnimation(0, Att1, false);
                yield return WaiForSecondManager.Instance.WfsSlash1;
                AnimSpine.state.SetAnimation(0, Att2, false);
                yield return WaiForSecondManager.Instance.WfsSlash2;
            }
            else
            {
                AnimSpine.skeleton.SetSkin(Skill5);
                AnimSpine.state.SetAnimation(0, Att1, false);
                yield return WaiForSecondManager.Instance.WfsSlash1;
                AnimSpine.state.SetAnimation(0, Att2, false);
                yield return WaiForSecondManager.Instance.WfsSlash2;
            }
        }
    }

    /// <summary>
    /// The wait is computed once when the loop starts. Each tick then starts a Bullet coroutine
    /// with the current type and level, so a Power pickup changes the pattern on the next shot
    /// without restarting the loop.
    /// </summary>
    IEnumerator SpawnBullet()
    {
        SwitchFireRatePlayer(typePlayer);
        while (true)
        {
            StartCoroutine(Bullet(typePlayer, levelBullet));
            yield return wfs;
        }
    }

    /// <summary>
    /// Each CreateBullet call gives an x,y offset from PosFire and a z rotation in degrees. While
    /// super, the level-5 pattern of the cat fires whatever the level. Levels outside 1 to 5 log a
    /// message for S1, S4 and S5, and fire nothing for any cat. The method ends at its first yield,
    /// so all bullets of a volley spawn in the same frame.
    /// </summary>
    IEnumerator Bullet(TypePlayer _type, int _levelBulet)
    {
        switch (_type)
        {
            case TypePlayer.S1:
                SoundController.PlaySoundEffect(SoundController.Instance.Shooting);
                if (!isSuper)
                {
                    switch (_levelBulet)
                    {
                        case 1:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[0]);
                            break;
                        case 2:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, 0.15f, 0, 0, GameData.Instance.PiDatas.ShipInfos[0]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, -0.15f, 0, 0, GameData.Instance.PiDatas.ShipInfos[0]);
                            break;
                        case 3:
                            // Three bullets in a row. The left one is rotated +8 degrees and the
                            // right one -8, mirroring each other around the straight centre shot.
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, 0.1f, 0, -8f, GameData.Instance.PiDatas.ShipInfos[0]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, -0.1f, 0, 8f, GameData.Instance.PiDatas.ShipInfos[0]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[0]);
                            break;
                        case 4:

                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, -0.13f, 0, 0, GameData.Instance.PiDatas.ShipInfos[0]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, 0.13f, 0, 0, GameData.Instance.PiDatas.ShipInfos[0]);
                            // The outer pair sits at x ±0.25 with ±8 degrees around an untilted
                            // inner pair at ±0.13. Level 5 adds a third pair at ±0.45 and eases
                            // the middle pair to ±6 degrees.
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, -0.25f, 0, 8f, GameData.Instance.PiDatas.ShipInfos[0]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, 0.25f, 0, -8f, GameData.Instance.PiDatas.ShipInfos[0]);
                            break;
                        case 5:

                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, -0.13f, 0, 0, GameData.Instance.PiDatas.ShipInfos[0]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, 0.13f, 0, 0, GameData.Instance.PiDatas.ShipInfos[0]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, -0.25f, 0, 6f, GameData.Instance.PiDatas.ShipInfos[0]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, 0.25f, 0, -6f, GameData.Instance.PiDatas.ShipInfos[0]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, -0.45f, 0, 8f, GameData.Instance.PiDatas.ShipInfos[0]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player1, 0.45f, 0, -8f, GameData.Instance.PiDatas.ShipInfos[0]);
                            break;
                        default:
                            Debug.Log("Level bullet1 other!");
                            break;
                    }
                }
                else
                {
                    CreateBullet(BulletManager.Instance.ArrBullet1Player1, -0.13f, 0, 0, GameData.Instance.PiDatas.ShipInfos[0]);
                    CreateBullet(BulletManager.Instance.ArrBullet1Player1, 0.13f, 0, 0, GameData.Instance.PiDatas.ShipInfos[0]);
                    CreateBullet(BulletManager.Instance.ArrBullet1Player1, -0.25f, 0, 6f, GameData.Instance.PiDatas.ShipInfos[0]);
                    CreateBullet(BulletManager.Instance.ArrBullet1Player1, 0.25f, 0, -6f, GameData.Instance.PiDatas.ShipInfos[0]);
                    CreateBullet(BulletManager.Instance.ArrBullet1Player1, -0.45f, 0, 8f, GameData.Instance.PiDatas.ShipInfos[0]);
                    CreateBullet(BulletManager.Instance.ArrBullet1Player1, 0.45f, 0, -8f, GameData.Instance.PiDatas.ShipInfos[0]);
                }
                break;
            case TypePlayer.S2:
                SoundController.PlaySoundEffect(SoundController.Instance.Shooting);
                if (!isSuper)
                {
                    switch (_levelBulet)
                    {
                        case 1:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player2[0], 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                            break;
                        case 2:
                            // Levels 2, 4 and 5 use the second S2 bullet prefab,
                            // ArrBullet1Player2[1], for at least the centre shot. The y offsets of
                            // -0.05 and -0.3 pull the side shots back behind the centre one.
                            CreateBullet(BulletManager.Instance.ArrBullet1Player2[1], 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                            break;
                        case 3:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player2[0], 0.24f, 0, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player2[0], -0.24f, 0, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player2[0], 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                            break;
                        case 4:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player2[0], 0.28f, -0.05f, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player2[0], -0.28f, -0.05f, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player2[1], 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                            break;
                        case 5:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player2[1], 0.32f, -0.3f, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player2[1], -0.32f, -0.3f, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player2[1], 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                            break;
                    }
                }
                else
                {
                    CreateBullet(BulletManager.Instance.ArrBullet1Player2[1], 0.32f, -0.3f, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                    CreateBullet(BulletManager.Instance.ArrBullet1Player2[1], -0.32f, -0.3f, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                    CreateBullet(BulletManager.Instance.ArrBullet1Player2[1], 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[1]);
                }
                break;
            case TypePlayer.S3:
                SoundController.PlaySoundEffect(SoundController.Instance.Shooting);
                if (!isSuper)
                {
                    switch (_levelBulet)
                    {
                        case 1:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            break;
                        case 2:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0.2f, -0.24f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, -0.2f, -0.24f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            break;
                        case 3:
                            // Lasers and S3 bullets take no angle. Patterns differ only by offset,
                            // and the larger y values put the centre shot further ahead, for
                            // example 1 unit at level 4.
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0, 0.6f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0.23f, 0, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, -0.23f, 0, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            break;
                        case 4:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0, 1f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0, -0.2f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0.23f, 0.4f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, -0.23f, 0.4f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            break;
                        case 5:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0, 0.3f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0.22f, -0.2f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, -0.22f, -0.2f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0.45f, -0.7f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            CreateBullet(BulletManager.Instance.ArrBullet1Player3, -0.45f, -0.7f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                            break;
                    }
                }
                else
                {
                    CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0, 0.3f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                    CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0.22f, -0.2f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                    CreateBullet(BulletManager.Instance.ArrBullet1Player3, -0.22f, -0.2f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                    CreateBullet(BulletManager.Instance.ArrBullet1Player3, 0.45f, -0.7f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                    CreateBullet(BulletManager.Instance.ArrBullet1Player3, -0.45f, -0.7f, 0, GameData.Instance.PiDatas.ShipInfos[2]);
                }
                break;
            case TypePlayer.S4:
                SoundController.PlaySoundEffect(SoundController.Instance.LaserShoot);
                if (!isSuper)
                {
                    switch (_levelBulet)
                    {
                        case 1:
                            // Lasers take no angle. From level 4 the centre beam uses the second
                            // laser prefab, and level 5 uses it for all three beams.
                            CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[0], 0, 0.3f, GameData.Instance.PiDatas.ShipInfos[3]);
                            break;
                        case 2:
                            CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[0], 0.15f, 0.3f, GameData.Instance.PiDatas.ShipInfos[3]);
                            CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[0], -0.15f, 0.3f, GameData.Instance.PiDatas.ShipInfos[3]);
                            break;
                        case 3:
                            CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[0], 0.26f, 0.42f, GameData.Instance.PiDatas.ShipInfos[3]);
                            CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[0], -0.26f, 0.42f, GameData.Instance.PiDatas.ShipInfos[3]);
                            CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[0], 0f, 0.2f, GameData.Instance.PiDatas.ShipInfos[3]);
                            break;
                        case 4:
                            CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[0], 0.3f, 0.42f, GameData.Instance.PiDatas.ShipInfos[3]);
                            CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[0], -0.3f, 0.42f, GameData.Instance.PiDatas.ShipInfos[3]);
                            CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[1], 0f, 0.2f, GameData.Instance.PiDatas.ShipInfos[3]);
                            break;
                        case 5:
                            CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[1], 0.25f, 0.1f, GameData.Instance.PiDatas.ShipInfos[3]);
                            CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[1], -0.25f, 0.1f, GameData.Instance.PiDatas.ShipInfos[3]);
                            CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[1], 0f, 0.1f, GameData.Instance.PiDatas.ShipInfos[3]);
                            break;
                        default:
                            Debug.Log("Level bullet1 other!");
                            break;
                    }
                }
                else
                {
                    CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[1], 0.25f, 0.1f, GameData.Instance.PiDatas.ShipInfos[3]);
                    CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[1], -0.25f, 0.1f, GameData.Instance.PiDatas.ShipInfos[3]);
                    CreateBullet4Laser(BulletManager.Instance.Bullet_Laser[1], 0f, 0.1f, GameData.Instance.PiDatas.ShipInfos[3]);
                }
                break;
            case TypePlayer.S5:
                SoundController.PlaySoundEffect(SoundController.Instance.Shooting);
                if (!isSuper)
                {
                    switch (_levelBulet)
                    {
                        case 1:
                            // One S5 bullet per shot, taken from ArrBullet1Player5[level - 1]. For
                            // example, level 3 uses index 2.
                            CreateBullet(BulletManager.Instance.ArrBullet1Player5[0], 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[4]);
                            break;
                        case 2:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player5[1], 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[4]);
                            break;
                        case 3:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player5[2], 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[4]);
                            break;
                        case 4:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player5[3], 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[4]);
                            break;
                        case 5:
                            CreateBullet(BulletManager.Instance.ArrBullet1Player5[4], 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[4]);
                            break;
                        default:
                            Debug.Log("Level bullet1 other!");
                            break;
                    }
                }
                else
                {
                    CreateBullet(BulletManager.Instance.ArrBullet1Player5[4], 0, 0, 0, GameData.Instance.PiDatas.ShipInfos[4]);
                }
                break;
            case TypePlayer.S6:
                // Re-enables the sword and loops the second swing animation.
                SoundController.PlaySoundEffect(SoundController.Instance.Slash6S1);
                CatSword.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, Att2, true);
                break;
            default:
                Debug.Log("Don't have Player select");
                break;
        }
        yield break;
    }

    /// <summary>
    /// InitBullet is called on the passed-in bullet1 before Spawn, with the current levelBullet
    /// rather than the level Bullet captured. Clearing the trail stops a reused pooled bullet from
    /// drawing a streak from its previous position. The spawned object therefore needs a
    /// TrailRenderer among its children. A missing PlayerInfo logs and stops every coroutine on
    /// this component, firing included.
    /// </summary>
    void CreateBullet(Bullet1 bullet1, float deltaX, float deltaY, float angle, PlayerInfo player)
    {
        if (player != null)
        {
            bullet1.InitBullet(levelBullet, player);
            Vector3 offset_Pos = new Vector3(deltaX, deltaY);
            Transform Fx_Bullet = PoolManagerController.Bullet.Spawn(bullet1.gameObject, PosFire.position + offset_Pos, Quaternion.Euler(0, 0, angle));
            Fx_Bullet.GetComponentInChildren<TrailRenderer>().Clear();
        }
        else
        {
            Debug.Log("Player is null data");
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Lasers are not pooled: a new instance is created per shot and parented to the ship, so it
    /// moves with it. It is initialised with the current game level and levelBullet. A missing
    /// PlayerInfo just fires nothing.
    /// </summary>
    void CreateBullet4Laser(LaserBeam _laser, float offsetX, float _offsetY, PlayerInfo _player)
    {
        if (_player != null)
        {
            Vector3 offset_Pos = Vector3.zero;
            offset_Pos.x = offsetX;
            offset_Pos.y = _offsetY;
            _laser.InitBullet(GameManager.Instance.LevelCurrent, levelBullet, _player);
            GameObject _Bullet = Instantiate(_laser.gameObject, PosFire.position + offset_Pos, Quaternion.identity);
            _Bullet.transform.SetParent(transform);
        }
    }

    /// <summary>
    /// Builds the wait from the rate OnSelectPlayer stored for this type. An unknown type leaves
    /// wfs as it was.
    /// </summary>
    void SwitchFireRatePlayer(TypePlayer _type)
    {
        switch (_type)
        {
            case TypePlayer.S1:
                wfs = new WaitForSeconds(rateS1);
                break;
            case TypePlayer.S2:
                wfs = new WaitForSeconds(rateS2);
                break;
            case TypePlayer.S3:
                wfs = new WaitForSeconds(rateS3);
                break;
            case TypePlayer.S4:
                wfs = new WaitForSeconds(rateS4);
                break;
            case TypePlayer.S5:
                wfs = new WaitForSeconds(rateS5);
                break;
            case TypePlayer.S6:
                wfs = new WaitForSeconds(rateS6);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Start runs after Awake, so healthPlayer is already cached when OnStateDead is subscribed.
    /// Each listener casts its parameter to int where the handler needs one.
    /// </summary>
    void Start()
    {
        EventDispatcher.Instance.RegisterListener(EventID.OnReady, (param) => OnReady());
        EventDispatcher.Instance.RegisterListener(EventID.OnStartGame, (param) => OnStartGame());
        EventDispatcher.Instance.RegisterListener(EventID.OnLevelComplete, (param) => OnLevelComplete());
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, (param) => OnGameOver());
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerRevival, (param) => OnPlayerRevival());
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerStartMove, (param) => OnPlayerStartMove((int)param));
        EventDispatcher.Instance.RegisterListener(EventID.OnSelectPlayer, (param) => OnSelectPlayer((int)param));
        EventDispatcher.Instance.RegisterListener(EventID.OnEatSuper, (param) => OnSuper());
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, (param) => OnRestart());
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, (param) => OnMap((int)param));
        EventDispatcher.Instance.RegisterListener(EventID.OnBossDie, (param) => OnBossDie((int)param));
        healthPlayer.OnStateDead += OnPlayerDie;

        // IsPointerOverGameObject uses -1 for the mouse pointer. On phones the first touch's id 0
        // is checked instead.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _eventIndex = 0;
        }
        //get limit of movement player;
        float halfHeight = Camera.main.orthographicSize;
        float halfWidth = Camera.main.aspect * halfHeight;
        _limitMaxX = halfWidth - 0.6f;
        _limitMinX = -_limitMaxX;
        _limitMaxY = halfHeight - 0.7f;
        _limitMinY = -_limitMaxY + 0.2f;
    }

    #region ControlPlayer;
    /// <summary>
    /// Lerp factor per second for dragging. OnStartMove sets it to 8, and OnMove then raises it by
    /// 8 per second up to 25.
    /// </summary>
    [SerializeField] private float LefpSpeed;
    [SerializeField] private float RotateSpeed;
    private Vector3 angleRotate;
    /// <summary>
    /// Offset from the pointer to the ship, captured when a drag starts so the ship keeps its
    /// distance instead of jumping under the finger.
    /// </summary>
    private Vector3 deltaPos;
    private Vector3 tempPosition;

    private float _limitMinX;
    private float _limitMinY;

    private float _limitMaxY;
    private float _limitMaxX;
    //Input Control;
    private int fingerId;
    /// <summary>
    /// Public counter of touch starts, read by OnPlayerStartMove through the posted event.
    /// </summary>
    public int TouchFirt;
    private Touch touch;
    private bool _isPress;
    /// <summary>
    /// Pointer id passed to IsPointerOverGameObject: -1 (mouse) by default, set to 0 on Android and
    /// iPhone in Start.
    /// </summary>
    private int _eventIndex = -1;

    void Update()
    {
        MobileMove();
    }

    /// <summary>
    /// Only the first touch is read. Began, Moved and Ended each return early when the touch is
    /// over UI. After those checks, the shared block at the end moves the ship on every frame in
    /// which the press is held and control is on.
    /// </summary>
    void MobileMove()
    {
        if (Input.touchCount > 0)
        {
            touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                //if touching UI, break;
                if (EventSystem.current.IsPointerOverGameObject(_eventIndex))
                {
                    return;
                }
                // Each touch start restores normal time.
                GameHelper.TimeGameNormal();
                _isPress = true;
                fingerId = touch.fingerId;
                TouchFirt++;
                this.PostEvent(EventID.OnPlayerStartMove, TouchFirt);
                if (isControll)
                {
                    OnStartMove(Camera.main.ScreenToWorldPoint(touch.position));
                }
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                //if touching UI, break;
                if (EventSystem.current.IsPointerOverGameObject(_eventIndex))
                {
                    return;
                }
                // Handles a drag whose Began was skipped, for example one that began over UI, so
                // _isPress is still false. A different finger id re-anchors the offset first.
                if (!_isPress)
                {
                    if (isControll)
                    {
                        if (fingerId != touch.fingerId)
                        {
                            OnStartMove(Camera.main.ScreenToWorldPoint(touch.position));
                        }
                    }
                    if (isControll)
                    {
                        OnMove(Camera.main.ScreenToWorldPoint(touch.position));
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                //if touching UI, break;
                if (EventSystem.current.IsPointerOverGameObject(_eventIndex))
                {
                    return;
                }

                // Release clears the press and posts OnPlayerEndMove even when control is off.
                // OnEndMove runs only with control.
                _isPress = false;
                this.PostEvent(EventID.OnPlayerEndMove);

                if (isControll)
                {
                    OnEndMove();
                }
            }
            // A new finger id under touch 0 re-anchors the offset so the ship does not jump to the
            // new finger.
            if (_isPress && isControll)
            {
                if (fingerId != touch.fingerId)
                {
                    OnStartMove(Camera.main.ScreenToWorldPoint(touch.position));
                }
                OnMove(Camera.main.ScreenToWorldPoint(touch.position));
            }
        }
    }

    /// <summary>
    /// Mouse counterpart of MobileMove. A press here calls OnStartMove without checking isControll,
    /// and only the drag step is gated by it.
    /// </summary>
    void PCMove()
    {
        if (Input.GetMouseButtonDown(0))
        {
            //if touching UI, break;
            if (EventSystem.current.IsPointerOverGameObject(_eventIndex))
            {
                return;
            }
            GameHelper.TimeGameNormal();
            TouchFirt++;
            OnStartMove(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            this.PostEvent(EventID.OnPlayerStartMove, TouchFirt);
        }

        else if (Input.GetMouseButton(0))
        {
            //if touching UI, break;
            if (EventSystem.current.IsPointerOverGameObject(_eventIndex))
            {
                return;
            }

            if (isControll)
            {
                OnMove(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            //if touching UI, break;
            if (EventSystem.current.IsPointerOverGameObject(_eventIndex))
            {
                return;
            }

            OnEndMove();
            this.PostEvent(EventID.OnPlayerEndMove);
        }
    }

    /// <summary>
    /// Stores ship minus pointer. For example, ship (0, -3) and finger (0.5, -4) give (-0.5, 1), so
    /// the ship stays half a unit left of and one unit above the finger.
    /// </summary>
    void OnStartMove(Vector3 position)
    {
        LefpSpeed = 8f;
        deltaPos = transform.position - position;
    }

    /// <summary>
    /// Also returns early over UI. Control mode replaces the offset with one unit straight up, so
    /// the ship sits above the finger wherever the drag began. The target is clamped to the camera
    /// bounds.
    /// </summary>
    void OnMove(Vector3 position)
    {
        //if touching UI, break;
        if (EventSystem.current.IsPointerOverGameObject(_eventIndex))
        {
            return;
        }

        if (Setting.ControlMode)
        {
            deltaPos = Vector2.up;
        }

        tempPosition = position + deltaPos;
        //set limit body ship when ship move;

        if (tempPosition.x < _limitMinX)
        {
            tempPosition.x = _limitMinX;
        }
        if (tempPosition.x > _limitMaxX)
        {
            tempPosition.x = _limitMaxX;
        }

        if (tempPosition.y < _limitMinY)
        {
            tempPosition.y = _limitMinY;
        }
        if (tempPosition.y > _limitMaxY)
        {
            tempPosition.y = _limitMaxY;
        }
        //move ship;
        if (LefpSpeed < 25f)
        {
            // Ramps the lerp factor. With deltaTime 0.016 it starts at 8 × 0.016 = 0.128, covering
            // about 13% of the gap per frame. At 25 and deltaTime 0.05 the factor would be 1.25,
            // which Vector2.Lerp clamps to 1 and so snaps.
            LefpSpeed += 8f * Time.deltaTime;
        }
        LefpSpeed = Mathf.Clamp(LefpSpeed, 8f, 25f);
        // Vector2.Lerp drops z, so the assigned position always has z = 0.
        transform.position = Vector2.Lerp(transform.position, tempPosition, LefpSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Skipped while time is paused. Otherwise the current position becomes the stored target, and
    /// normal time is restored when healthPlayer is disabled.
    /// </summary>
    void OnEndMove()
    {
        if (Time.timeScale != 0)
        {
            tempPosition = transform.position;
            if (!healthPlayer.enabled)
            {
                GameHelper.TimeGameNormal();
            }
        }
    }
    #endregion
}
