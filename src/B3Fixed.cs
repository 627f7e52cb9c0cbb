/*
 * Runs a boss fight as a chain of coroutines. Attack walks five health bands from top to bottom.
 * While the health ratio stays inside a band, it repeats the sword volley and then the hammer
 * throw, and it adds the mace lightning attack once health has fallen to the band's threshold. The
 * coroutines hand control to each other through the flags IsCompleteS1, IsCompleteS2, IsCompleteS3
 * and MoveCompleteS2, which tween callbacks or Update set and WaitUntil waits on. ResetSkill
 * clears the three IsComplete flags at the start of each cycle. Swords, the hammer, warning lines
 * and lightning are pooled objects spawned here and returned to their pools on death or game over.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class B3Fixed : Boss
{
    #region B3_Skill_1
    public GameObject Lighting;
    #endregion

    #region B3_Skill_2
    public GameObject ThorHammer;
    #endregion

    #region B3_Skill_3
    public GameObject LineWarning;
    #endregion

    #region B3_Skill_1
    /// <summary>
    /// Swords thrown in the current volley, kept so StartSkill1 can call them back to the boss; the
    /// list is cleared on enable and in ResetStateboss.
    /// </summary>
    public List<Transform> B3Sword;
    #endregion

    #region Mace
    /// <summary>
    /// Must hold at least four entries: indices 0 and 1 form the left pair that fires from
    /// PosFireLU/PosFireLD, and indices 2 and 3 form the right pair that fires from
    /// PosFireRU/PosFireRD.
    /// </summary>
    [SerializeField]
    List<GameObject> Maces;
    #endregion

    //Check skill;
    bool IsCompleteS1, IsCompleteS2, IsCompleteS3, MoveCompleteS2;

    #region Pos_Fire
    /// <summary>
    /// Muzzle points for the four maces; warning lines and lightning spawn at these positions.
    /// </summary>
    public Transform PosFireLU, PosFireLD, PosFireRU, PosFireRD;
    //Fire
    public Transform PosFireBua;
    #endregion

    #region Pos_Target
    /// <summary>
    /// Where the maces fly when skill 3 opens: mace 0 to posLU, mace 2 to posRU, then mace 1 to
    /// posLD and mace 3 to posRD.
    /// </summary>
    public Transform posLU, posRU, posLD, posRD;
    Vector3 PosMace1, PosMace2;
    #endregion

    /// <summary>
    /// The last hammer spawned by StartSkill2; Update polls its position, and OnGameOver and OnDead
    /// return it to the pool if it is still active.
    /// </summary>
    B3Skill2 HammerScript;

    //Variable Animations;
    private readonly string Isdle = "idle";
    private readonly string Skill1 = "skill1";
    private readonly string Skill3Start = "skill3Start";

    /// <summary>
    /// Hides the maces and clears the sword list left from a previous use, then plays thunder with
    /// two lightning effects at (-3, 8) and (3, 8).
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        B3Sword.Clear();
        ActiveMace(false);
        SoundController.PlaySoundEffect(SoundController.Instance.ThunderStom);
        PoolManagerController.Effect.Spawn(Lighting, new Vector3(-3, 8), Quaternion.identity);
        PoolManagerController.Effect.Spawn(Lighting, new Vector3(3, 8), Quaternion.identity);
    }

    /// <summary>
    /// Each band loops until health leaves it, so a band skipped by one large hit is never entered.
    /// checkHp equals each band's lower bound except in the last band, where it is 0.1, so below
    /// 10% health the mace attack follows every hammer throw.
    /// </summary>
    public override IEnumerator Attack()
    {
        yield return Attack(0.8f, 1f, 0.8f);
        yield return Attack(0.6f, 0.8f, 0.6f);
        yield return Attack(0.4f, 0.6f, 0.4f);
        yield return Attack(0.2f, 0.4f, 0.2f);
        yield return Attack(0, 0.2f, 0.1f);
    }
    /// <summary>
    /// Example: at 70% health the band (0.6, 0.8] is active; if the hammer phase ends at 55%, then
    /// 0.55 &lt;= 0.6 triggers skill 3, and afterwards 0.55 fails the &gt; 0.6 test, so the next
    /// band takes over.
    /// </summary>
    IEnumerator Attack(float minHealth, float maxHealth, float checkHp)
    {
        //Attack
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth > minHealth && HealthBoss.CurrentHealth / HealthBoss.MaxHealth <= maxHealth)
        {
            ResetSkill();

            #region Skill_1
            yield return StartSkill1();
            #endregion

            #region Skill_2
            yield return StartSkill2(checkHp);
            #endregion
        }
    }

    private IEnumerator StartSkill1() //Attack Sword
    {
        AnimSpine.state.SetAnimation(0, Isdle, true);
        yield return new WaitForSeconds(0.4f);
        // hard code 
        for (int i = 0; i < 4; i = i + 1)
        {
            AnimSpine.state.SetAnimation(0, Skill1, false);
            // Each sword spawns at the boss and waits 0.3s, then flies over 1.5s to where the
            // player is at that moment; it does not follow the player afterwards.
            Transform skill1 = PoolManagerController.Bullet.Spawn(BulletManager.Instance.B3S1.gameObject, transform.position, Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.SwordSpin);
            yield return new WaitForSeconds(0.3f);
            skill1.GetComponent<B3Skill1>().MoveTarget(Player.transform.position, 1.5f);
            B3Sword.Add(skill1);
            yield return new WaitForSeconds(0.8f);
        }
        AnimSpine.state.SetAnimation(0, Isdle, true);
        yield return new WaitForSeconds(Random.Range(1f, 1.5f));
        // Stops boss movement tweens and the repeating move call so the boss holds still while the
        // swords fly back to it.
        transform.DOKill();
        BS = BossStates.None;
        BS = BossStates.Attack;
        CancelInvoke(MoveFunction);
        #region Move_Boss_Sword
        for (int a = 0; a < B3Sword.Count; a++)
        {
            // MoveTarget2 despawns each sword when it arrives, so the whole volley is gone after
            // 0.5s.
            B3Sword[a].GetComponent<B3Skill1>().MoveTarget2(transform.position, 0.5f);
        }
        #endregion
        yield return new WaitForSeconds(0.5f);
        IsCompleteS1 = true;
        MoveCotinue();
        yield return new WaitForSeconds(1.5f);
        // IsCompleteS1 was set above, so the predicate passes on its first check and
        // ResetStateboss runs once, restarting the repeating movement.
        yield return new WaitUntil(() => CompleteSkill1());
    }

    private IEnumerator StartSkill2(float checkHp) //Throw_Hummer
    {
        BS = BossStates.Attack;
        transform.DOKill();
        CancelInvoke(MoveFunction);
        // The thunder, animation and lightning play only when the boss reaches the attack position
        // after 1s.
        transform.DOMove(Vector3Manager.Instance.POSATTACKBOS, 1).SetEase(Ease.Linear).OnComplete(()=> {
            SoundController.PlaySoundEffect(SoundController.Instance.ThunderStom);
            AnimSpine.state.SetAnimation(0, Skill3Start, false);
            PoolManagerController.Effect.Spawn(Lighting, new Vector3(-3, 8), Quaternion.identity);
            PoolManagerController.Effect.Spawn(Lighting, new Vector3(3, 8), Quaternion.identity);
        });
        yield return new WaitForSeconds(0.7f);
        // Spawned 0.7s into the 1s approach, before the boss arrives; the hammer circles whatever
        // position the boss has on each frame.
        HammerScript = PoolManagerController.Bullet.Spawn(ThorHammer, transform.position, Quaternion.identity).GetComponent<B3Skill2>();
        SoundController.PlaySoundEffect(SoundController.Instance.HamerSpin);
        yield return new WaitForSeconds(1);
        AnimSpine.state.SetAnimation(0, Isdle, true);
        yield return new WaitForSeconds(1f);
        // The descending boss drags the hammer's orbit down with it; Update starts checking the
        // hammer's exit point only after this tween ends.
        transform.DOMoveY(-2.8f, 3).SetEase(Ease.Linear).OnComplete(() =>
        {
            MoveCompleteS2 = true;
        });
        // Blocks until Update has slid the hammer out and despawned it.
        yield return new WaitUntil(() => IsCompleteS2);
        #region Skill_3
        // Reads health again after the hammer phase, so skill 3 runs only if damage taken during
        // this cycle brought health to checkHp or below.
        if (HealthBoss.CurrentHealth / HealthBoss.MaxHealth <= checkHp)
        {
            yield return new WaitForSeconds(1);
            BS = BossStates.Attack;
            transform.DOKill();
            // The maces appear only after the boss reaches (0, 3), so they show up around its
            // final position.
            transform.DOMove(Vector3.up * 3, 1).OnComplete(()=> {
                ActiveMace(true);
            });
            yield return new WaitForSeconds(1);
            AnimSpine.state.SetAnimation(0, Skill3Start, false);
            // Maces 0 and 2 start 0.15s before maces 1 and 3. Each mace takes 0.5s to fly plus
            // 0.2s to level out, so all four are in place within the 0.85s that follows.
            MoveTarget(0, posLU.position);
            MoveTarget(2, posRU.position);
            yield return new WaitForSeconds(0.15f);
            MoveTarget(1, posLD.position);
            MoveTarget(3, posRD.position);
            yield return new WaitForSeconds(0.7f);
            AnimSpine.state.SetAnimation(0, Isdle, true);
            yield return new WaitForSeconds(0.5f);
            yield return Skill3Attack();
            yield return new WaitUntil(() => IsCompleteS3);
            yield return new WaitForSeconds(1.5f);
            // RotateRatget already called MoveCotinue when mace 3 landed; this call comes 1.5s
            // after that.
            MoveCotinue();
        }
        else
        {
            MoveCotinue();
        }

        #endregion

    }
    /// <summary>
    /// Flies the mace to pos, then levels its rotation to zero so the aim in Skill3Attack starts
    /// from a known angle.
    /// </summary>
    void MoveTarget(int index, Vector3 pos)
    {
        Maces[index].transform.DOMove(pos, 0.5f).OnComplete(() => {
            Maces[index].transform.DORotate(Vector3.zero, 0.2f);
        });
    }
    /// <summary>
    /// Rotates the mace first, then moves it. Only mace 3 ends skill 3: it sets IsCompleteS3,
    /// clears BS, hides every mace and resumes movement. Mace 3 is launched with the later pair,
    /// 0.05s after maces 0 and 2, with the same 0.2s + 0.2s timing, so it finishes last.
    /// </summary>
    void RotateRatget(int index, Vector3 pos, Vector3 angle)
    {
        Maces[index].transform.DORotate(angle, 0.2f).OnComplete(()=> {
            Maces[index].transform.DOMove(pos, 0.2f).OnComplete(() => {
                if (index == 3)
                {
                    IsCompleteS3 = true;
                    BS = BossStates.None;
                    ActiveMace(false);
                    MoveCotinue();
                }
            });
        });
    }
    void Update()
    {
        if (MoveCompleteS2 && HammerScript != null)
        {
            // Exit window: the hammer is right of centre and below y = -5.7. Setting DoneMove
            // stops its orbit, and clearing MoveCompleteS2 makes this branch fire once. The hammer
            // then slides to x = 5 before IsCompleteS2 releases StartSkill2.
            if (HammerScript.transform.position.x >= 0)
            {
                if (HammerScript.transform.position.y <= -5.7f)
                {
                    HammerScript.GetComponent<B3Skill2>().DoneMove = true;
                    MoveCompleteS2 = false;
                    HammerScript.transform.DOMoveX(5, 0.5f).SetEase(Ease.OutSine).OnComplete(() =>
                    {
                        IsCompleteS2 = true;
                        HammerScript.Despawn();
                    });
                }
            }
        }

        // In development builds only, Space deals 9000 damage to the boss.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Space))
        {
            TakeDamage(9000);
        }
    }

    /// <summary>
    /// Fires four volleys 2.1s apart. In each volley the left pair shares one aim angle computed
    /// from mace 0, and the right pair shares one computed from mace 3, each with its own fixed
    /// offset. Both angles are locals of the loop body, so the callbacks keep the value for their
    /// own volley.
    /// </summary>
    IEnumerator Skill3Attack()
    {
        for (int i = 0; i < 4; i = i + 1)
        {
            float angle = GameHelper.GetAngle(Maces[0].transform.position, Player.transform.position) - 174;
            Maces[0].transform.DORotate(new Vector3(0, 0, angle), 0.5f).OnComplete(() =>
            {
                Transform lineWar = PoolManagerController.Others.Spawn(LineWarning, PosFireLU.position, Quaternion.Euler(0, 0, angle));
                // The warning line is parented to the boss so it stays with the boss; OnDead kills
                // tweens on the boss's children.
                lineWar.transform.SetParent(transform);
                SpriteRenderer lineSprite = lineWar.GetComponentInChildren<SpriteRenderer>();
                lineSprite.color = ColorManager.Instance.ColorDefault;
                // The line flashes for three yoyo half-cycles of 0.15s, 0.45s in all, and is then
                // replaced by lightning from the same point and angle.
                lineSprite.DOColor(ColorManager.Instance.ColorDefaultOpacity, 0.15f).SetLoops(3, LoopType.Yoyo).OnComplete(() =>
                {
                    PoolManagerController.Others.Despawn(lineWar);
                    PoolManagerController.Effect.Spawn(Lighting, PosFireLU.position, Quaternion.Euler(0, 0, angle)).transform.SetParent(transform);
                    SoundController.PlaySoundEffect(SoundController.Instance.LightingShoot);
                });
            });

            Maces[1].transform.DORotate(new Vector3(0, 0, angle), 0.5f).OnComplete(() =>
            {
                Transform lineWar = PoolManagerController.Others.Spawn(LineWarning, PosFireLD.position, Quaternion.Euler(0, 0, angle));
                lineWar.transform.SetParent(transform);
                SpriteRenderer lineSprite = lineWar.GetComponentInChildren<SpriteRenderer>();
                lineSprite.color = ColorManager.Instance.ColorDefault;
                lineSprite.DOColor(ColorManager.Instance.ColorDefaultOpacity, 0.15f).SetLoops(3, LoopType.Yoyo).OnComplete(() =>
                {
                    PoolManagerController.Others.Despawn(lineWar);
                    PoolManagerController.Effect.Spawn(Lighting, PosFireLD.position, Quaternion.Euler(0, 0, angle)).transform.SetParent(transform);
                    SoundController.PlaySoundEffect(SoundController.Instance.LightingShoot);
                });
            });

            float _angle = GameHelper.GetAngle(Maces[3].transform.position, Player.transform.position) + 180;
            Maces[2].transform.DORotate(new Vector3(0, 0, _angle), 0.4f).OnComplete(() =>
            {
                Transform lineWar = PoolManagerController.Others.Spawn(LineWarning, PosFireRU.position, Quaternion.Euler(0, 0, _angle));
                lineWar.transform.SetParent(transform);
                SpriteRenderer lineSprite = lineWar.GetComponentInChildren<SpriteRenderer>();
                lineSprite.color = ColorManager.Instance.ColorDefault;
                lineSprite.DOColor(ColorManager.Instance.ColorDefaultOpacity, 0.15f).SetLoops(3, LoopType.Yoyo).OnComplete(() =>
                {
                    PoolManagerController.Others.Despawn(lineWar);
                    PoolManagerController.Effect.Spawn(Lighting, PosFireRU.position, Quaternion.Euler(0, 0, _angle)).transform.SetParent(transform);
                    SoundController.PlaySoundEffect(SoundController.Instance.LightingShoot);
                });
            });

            Maces[3].transform.DORotate(new Vector3(0, 0, _angle), 0.4f).OnComplete(() =>
            {
                Transform lineWar = PoolManagerController.Others.Spawn(LineWarning, PosFireRD.position, Quaternion.Euler(0, 0, _angle));
                lineWar.transform.SetParent(transform);
                SpriteRenderer lineSprite = lineWar.GetComponentInChildren<SpriteRenderer>();
                lineSprite.color = ColorManager.Instance.ColorDefault;
                lineSprite.DOColor(ColorManager.Instance.ColorDefaultOpacity, 0.15f).SetLoops(3, LoopType.Yoyo).OnComplete(() =>
                {
                    PoolManagerController.Others.Despawn(lineWar);
                    PoolManagerController.Effect.Spawn(Lighting, PosFireRD.position, Quaternion.Euler(0, 0, _angle)).transform.SetParent(transform);
                    SoundController.PlaySoundEffect(SoundController.Instance.LightingShoot);
                });
            });
            yield return new WaitForSeconds(2.1f);
            // After the fourth volley (i == 3) the maces fold back to 0.67 above the boss.
            if (i >= 3)
            {
                RotateRatget(0, new Vector3(transform.position.x, transform.position.y + 0.67f), new Vector3(0, 0, -133f));
                RotateRatget(2, new Vector3(transform.position.x, transform.position.y + 0.67f), new Vector3(0, 0, 133));
                yield return new WaitForSeconds(0.05f);
                RotateRatget(1, new Vector3(transform.position.x, transform.position.y + 0.67f), new Vector3(0, 0, 133));
                RotateRatget(3, new Vector3(transform.position.x, transform.position.y + 0.67f), new Vector3(0, 0, -133f));
            }
        }


    }
    private void ResetSkill()
    {
        IsCompleteS1 = false;
        IsCompleteS2 = false;
        IsCompleteS3 = false;
    }

    public override void OnPlayerDie()
    {
    }
    public override void OnPlayerRevive()
    {
    }

    /// <summary>
    /// Used as a WaitUntil predicate; on each call it also runs ResetStateboss before reporting the
    /// flag.
    /// </summary>
    private bool CompleteSkill1()
    {
        ResetStateboss();
        return IsCompleteS1;
    }
    /// <summary>
    /// Clears the sword list, sets BS back to None and restarts the repeating MoveFunction call,
    /// first after 3s and then every 2.5s.
    /// </summary>
    void ResetStateboss()
    {
        B3Sword.Clear();
        BS = BossStates.None;
        InvokeRepeating(MoveFunction, 3, 2.5f);
        AnimSpine.state.SetAnimation(0, Isdle, true);
    }

    void ActiveMace(bool isActive)
    {
        for (int a = 0; a < Maces.Count; a = a + 1)
        {
            Maces[a].SetActive(isActive);
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        AnimSpine.state.SetAnimation(0, Isdle, true);
    }

    public override void OnGameOver()
    {
        if (HammerScript != null && HammerScript.gameObject.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(HammerScript.transform);
        }
        base.OnGameOver();
    }

    public override void OnDead()
    {
        base.OnDead();
        //Stop DOTween
        foreach (Transform item in transform)
        {
            item.DOKill();
        }
        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Boss_Die, transform.position, Quaternion.identity);
        GameData.DataAchievements.ArrayAchievements[3]++;
        EventDispatcherExtension.PostEvent(this, EventID.OnLevelComplete);
        // Swords still in flight are found across the scene rather than through B3Sword, which may
        // already be cleared; only the active ones are returned to the pool.
        B3Skill1[] _swords = FindObjectsOfType<B3Skill1>();
        if (_swords != null)
        {
            foreach (B3Skill1 sword in _swords)
            {
                if (sword.gameObject.activeInHierarchy)
                {
                    PoolManagerController.Bullet.Despawn(sword.transform);
                }
            }
        }

        if (HammerScript != null && HammerScript.gameObject.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(HammerScript.transform);
        }

        // The boss returns itself to the enemy pool last, after everything it spawned is cleaned
        // up.
        if (gameObject.activeInHierarchy)
        {
            PoolManagerController.Enemy.Despawn(transform);
        }
    }
}
