/*
 * Drives a boss that cycles through three attacks as its health falls through fixed bands. Attack
 * runs one coroutine per band, and each one loops while the health fraction stays inside its band.
 * Each cycle plays four dash sweeps across the player's row or column, then three teleporting
 * lightning strikes on the player's position, then four charges by pooled copies if health dropped
 * below the band during that cycle. Counters and used-choice lists in shared fields keep
 * directions and copies from repeating, and tween callbacks and flags mark when each attack ends.
 * Each attack cancels the repeating MoveFunction invoke and sets BS, and each finish restarts the
 * invoke.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using PathologicalGames;
using Spine.Unity.Modules;
using UnityEngine;
using Spine.Unity;
using Random = UnityEngine.Random;
using Sequence = DG.Tweening.Sequence;
using UnityEngine.Events;



public class B6 : Boss
{
    #region VARS

    /// <summary>
    /// Four fixed spawn points for the skill 3 copies, filled in Awake; AddlistBossMini indexes 0
    /// to 3 and RandomSkill3 draws from the same range, so the count must stay four.
    /// </summary>
    private Vector3[] PosSpawns;
    /// <summary>
    /// Copies spawned for the current skill 3 round, in PosSpawns order; rdSkill3 indexes it, and
    /// it is cleared after the fourth charge so the next round's indices start at zero again.
    /// </summary>
    public List<Transform> B6Virtuals;
    public GameObject WarLine;
    public GameObject Danger;
    public GameObject FlashVirtual;
    public GameObject Fx_Lighting;
    public GameObject Fx_Spawn;

    public GameObject Fx_Start;
    private bool IsCompleteSkill1;
    private bool IsCompleteSkill2;
    private bool IsCompleteSkill3;
    public SkeletonGhost GhostAnim;

    /// <summary>
    /// Directions (1 to 4) already used in the current skill 1 round; RandomSkill rerolls until it
    /// finds one not listed and clears the list after the fourth sweep.
    /// </summary>
    public List<int> ListRandomSkill1;
    /// <summary>
    /// Copy indices already sent in the current skill 3 round, cleared once all four have charged.
    /// </summary>
    public List<int> ListRandomSkill3;
    private Vector3 PosRandom;
    private Vector3 PosBoss;
    private Vector3 VtScale;
    private Vector3 PosDanger;
    /// <summary>
    /// Skill 1 counter: starts at 1 and is advanced by RandomSkill after each sweep; the sweep that
    /// runs while it is 4 ends with MoveCenter.
    /// </summary>
    private int numSkill1;
    private int numSkill2;
    /// <summary>
    /// Skill 3 counter: set to 1 by StartSkill3 and advanced after each copy charge until it passes
    /// 4.
    /// </summary>
    private int numSkill3;
    /// <summary>
    /// Current sweep direction, 1 to 4, matching the cases in Skill1Action and MoveStartAttack.
    /// </summary>
    private int rdSkill1;
    private int rdSkill3;
    public MeshRenderer MeshSpine;
    public BoxCollider2D BoxCol;
    #endregion
    public override void Awake()
    {
        base.Awake();
        SetPos();
    }

    #region SET

    private void SetPos()
    {
        PosSpawns = new Vector3[4];
        PosSpawns[0] = new Vector3(2f, 4f, 0);
        PosSpawns[1] = new Vector3(-2f, 4, 0);
        PosSpawns[2] = new Vector3(1.4f, 1.2f, 0);
        PosSpawns[3] = new Vector3(-1.4f, 1.2f, 0);
    }

    public override void Start()
    {
        base.Start();
        ListRandomSkill1 = new List<int>();
        VtScale = Vector3.one;
    }
    public override void OnPlayerDie()
    {
    }

    public override void OnPlayerRevive()
    {
    }
    #endregion
    #region BOSS_ACTION

    /// <summary>
    /// Runs the bands from highest to lowest health; each inner coroutine returns at once when
    /// health is outside its band, so a band already passed falls straight through to the next.
    /// </summary>
    public override IEnumerator Attack()
    {
        // 100% : 90%      90 : 80       80:70     70:60     60:50 ;   50:40   40:30   30:20    20:10   10:5   5:0
        
        yield return Attack(0.9f, 1f, 0.9f);
        
        yield return Attack(0.8f, 0.9f, 0.8f);
        
        yield return Attack(0.7f, 0.8f, 0.7f);

        yield return Attack(0.6f, 0.7f, 0.6f);
        
        yield return Attack(0.5f, 0.6f, 0.5f);

        yield return Attack(0.4f, 0.5f, 0.4f);
        
        yield return Attack(0.3f, 0.4f, 0.3f);
        
        yield return Attack(0.2f, 0.3f, 0.2f);
        
        yield return Attack(0.1f, 0.2f, 0.1f);
        
        yield return Attack(0.05f, 0.1f, 0.05f);
        
        // The last band's check value 0.02 is above its floor, so skill 3 runs in that band
        // whenever health is at or below 2% after the lightning strikes.
        yield return Attack(0, 0.05f, 0.02f);
 

    }

    /// <summary>
    /// Loops one attack cycle at a time while CurrentHealth / MaxHealth lies in (minHp, maxHp];
    /// health is only rechecked at the top of each cycle, so a cycle started in one band finishes
    /// even if damage pushes health below it.
    /// </summary>
    private IEnumerator Attack(float minHp,float maxHp,float checkHpMax)
    {
        while ((HealthBoss.CurrentHealth / HealthBoss.MaxHealth) > minHp &&
               (HealthBoss.CurrentHealth / HealthBoss.MaxHealth) <= maxHp)
        {
            yield return new WaitForSeconds(1f);
            // Started without waiting so the wind-up dash runs while the 0.8 s delay counts down;
            // it also picks the first direction used by Skill1Action.
            StartCoroutine(MoveStartAttack());
            yield return new WaitForSeconds(0.8f);

            // RandomSkill increments numSkill1 after each sweep, so starting at 1 gives four
            // sweeps: 2, 3, 4, then 5 ends the loop.
            numSkill1 = 1;
            while (numSkill1 < 5)
            {
                yield return Skill1Action();
            }

            // CompleteSkill1 returns true on its first check, so this wait ends at once and its
            // side effects run a single time.
            yield return new WaitUntil(() => { return CompleteSkill1(); });
            yield return new WaitForSeconds(2.5f);

            yield return StartSkill2();

            // The break on the third pass means exactly three strikes: after passes 1 and 2 the
            // boss vanishes again, while pass 3 stays visible and flies back.
            numSkill2 = 0;
            while (numSkill2 < 4)
            {
                numSkill2++;
                if (numSkill2 <= 2)
                {
                    yield return SpawnLightingSkill2();
                    yield return DisiableSpinAnim();
                }
                else
                {
                    yield return SpawnLightingSkill2();
                    yield return CompleteSkill2();
                    break;
                }
            }

            yield return new WaitUntil(() => { return IsCompleteSkill2; });

            // In every band but the last, checkHpMax equals minHp and health was above minHp when
            // the cycle began, so skill 3 only runs when damage in this cycle drove health to the
            // band floor or below; in the 0.8 to 0.9 band, a drop from 0.85 to 0.78 triggers it.
            if ((HealthBoss.CurrentHealth / HealthBoss.MaxHealth) <= checkHpMax)
            {
                yield return new WaitForSeconds(1f);

                yield return StartSkill3();

                while (numSkill3 < 5)
                {
                    yield return MiniBossAttack();
                }

                yield return new WaitUntil(() => { return CompleteSkill3(); });
            }

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Ends skill 1 by marking it done, setting BS to None and restarting MoveFunction after 3 s,
    /// repeating every 2.5 s; always returns true.
    /// </summary>
    private bool CompleteSkill1()
    {
        IsCompleteSkill1 = true;
        BS = BossStates.None;
        InvokeRepeating(MoveFunction, 3, 2.5f);
        return IsCompleteSkill1;
    }

    /// <summary>
    /// Marks skill 3 done and turns the collider back on; always returns true, so the WaitUntil
    /// using it finishes on its first check.
    /// </summary>
    private bool CompleteSkill3()
    {
        IsCompleteSkill3 = true;
        ActiveBox(true);
        return IsCompleteSkill3;
    }

    /// <summary>
    /// Starts the sweep for the current rdSkill1 without waiting for it, then after 1.3 s, longer
    /// than the 1.2 s a sweep takes, advances the counter and picks the next direction.
    /// </summary>
    IEnumerator Skill1Action()
    {
        switch (rdSkill1)
        {
            case 1:
                // up to down
                StartCoroutine(MoveVertical(9, -9, 180));

                break;
            case 2:
                // down to up
                StartCoroutine(MoveVertical(-9, 9, 0));

                break;
            case 3:
                // left to right
                StartCoroutine(MoveHorizontal(7, -7, -1, -90));
                break;
            case 4:
                // right to left
                StartCoroutine(MoveHorizontal(-7, 7, 1, 90));
                break;
        }

        yield return new WaitForSeconds(1.3f);
        RandomSkill();
    }

    #region SKILL_2

    /// <summary>
    /// Opens skill 2: plays the attack, shakes the camera, hides the skeleton and disables the
    /// collider, stops the idle invoke and kills any running tween; 2 s in total.
    /// </summary>
    IEnumerator StartSkill2()
    {
        AnimSpine.state.SetAnimation(0, "Attack_02", false);
        PoolManagerController.Effect.Spawn(Fx_Start, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        CamShake.Shake();
        yield return new WaitForSeconds(0.5f);
        AnimSpine.gameObject.SetActive(false);
        ActiveBox(false);
        yield return new WaitForSeconds(0.22f);
        PoolManagerController.Effect.Spawn(Fx_Spawn, transform.position, Quaternion.identity);
        CancelInvoke(MoveFunction);
        BS = BossStates.Attack;
        transform.DOKill();
        yield return new WaitForSeconds(0.78f);
    }

    private void ActiveBox(bool isActive)
    {
        BoxCol.enabled = isActive;
    }

    /// <summary>
    /// Marks the player's current position, then 0.6 s later teleports the boss there and shows it;
    /// the collider turns on with the lightning effect 0.5 s after that. The mark is kept in
    /// PosDanger for DisiableSpinAnim's effect.
    /// </summary>
    IEnumerator SpawnLightingSkill2()
    {
        Transform danger = PoolManagerController.Others.Spawn(Danger, Player.transform.position,
            Quaternion.identity);
        PosDanger = danger.position;
        yield return new WaitForSeconds(0.3f);
        PoolManagerController.Effect.Spawn(Fx_Spawn, danger.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.3f);
        transform.position = danger.position;
        AnimSpine.gameObject.SetActive(true);
        AnimSpine.state.SetAnimation(0, "Attack_02", false);
        yield return new WaitForSeconds(0.5f);
        ActiveBox(true);
        CamShake.Shake();
        PoolManagerController.Effect.Spawn(Fx_Lighting, danger.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// After 0.7 s hides the skeleton and collider again and plays the spawn effect where the boss
    /// struck; 1.7 s in total.
    /// </summary>
    IEnumerator DisiableSpinAnim()
    {
        yield return new WaitForSeconds(0.7f);
        AnimSpine.gameObject.SetActive(false);
        ActiveBox(false);
        yield return new WaitForSeconds(0.22f);
        PoolManagerController.Effect.Spawn(Fx_Spawn, PosDanger, Quaternion.identity);
        yield return new WaitForSeconds(0.78f);
    }

    /// <summary>
    /// Final strike: returns to the looping clip, then flies to POSATTACKBOS over 0.8 s; only the
    /// tween's completion sets IsCompleteSkill2, sets BS to None and restarts MoveFunction.
    /// </summary>
    IEnumerator CompleteSkill2()
    {
        yield return new WaitForSeconds(0.5f);
        AnimSpine.state.SetAnimation(0, "animation", true);

        yield return new WaitForSeconds(0.8f);
        transform.DOMove(Vector3Manager.Instance.POSATTACKBOS, 0.8f).SetEase(Ease.Linear).OnComplete(() =>
        {
            IsCompleteSkill2 = true;
            BS = BossStates.None;
            InvokeRepeating(MoveFunction, 3, 2.5f);
        });
    }

    #endregion
    #region SKILL_1

    /// <summary>
    /// Advances numSkill1 and, while it is 4 or less, rerolls rdSkill1 from 1 to 4 until it finds a
    /// value not yet listed. A round needs only three picks after the first, so a free value always
    /// exists; on the fifth call the list is cleared.
    /// </summary>
    void RandomSkill()
    {
        numSkill1++;

        if (numSkill1 <= 4)
        {
            while (true)
            {
                if (ListRandomSkill1.Contains(rdSkill1))
                {
                    rdSkill1 = Random.Range(1, 5);
                }
                else
                {
                    ListRandomSkill1.Add(rdSkill1);
                    break;
                }
            }
        }
        else
        {
            ListRandomSkill1.Clear();
        }
    }

    #endregion SKILL_1

    #region SKILL_3

    /// <summary>
    /// Spawns four copies from the enemy pool at PosSpawns 0 to 3 with the skeleton colour's alpha
    /// at 0, each with a spawn effect, appended to B6Virtuals in that order.
    /// </summary>
    private void AddlistBossMini()
    {
        for (int i = 0; i < 4; i++)
        {
            Transform temp = PoolManagerController.Enemy.Spawn(FlashVirtual, PosSpawns[i], Quaternion.identity);
            temp.GetComponentInChildren<SkeletonAnimation>().skeleton.SetColor(new Color(1, 1, 1, 0));
            PoolManagerController.Effect.Spawn(Fx_Spawn, PosSpawns[i], Quaternion.identity);
            B6Virtuals.Add(temp);
        }
        
    }

    /// <summary>
    /// Opens skill 3: plays Attack_03 with the collider off, stops the idle invoke, spawns the
    /// copies and draws a first index from 0 to 3; resetting numSkill3 to 1 makes the charge loop
    /// run four times. Lasts 2.9 s.
    /// </summary>
    IEnumerator StartSkill3()
    {
        AnimSpine.state.SetAnimation(0, "Attack_03", false);
        BoxCol.enabled = false;
        ActiveBox(false);
        yield return new WaitForSeconds(0.8f);
        PoolManagerController.Effect.Spawn(Fx_Spawn, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.3f);
        BS = BossStates.None;
        CancelInvoke(MoveFunction);
        yield return new WaitForSeconds(0.5f);
        AddlistBossMini();
        rdSkill3 = Random.Range(0, 4);

        numSkill3 = 1;
        yield return new WaitForSeconds(1.3f);
    }

    /// <summary>
    /// Rerolls rdSkill3 from 0 to 3 until it is not in ListRandomSkill3, then records it; four
    /// charges use all four indices, so the list must be cleared before the next round.
    /// </summary>
    void RandomSkill3()
    {
        while (true)
        {
            if (ListRandomSkill3.Contains(rdSkill3))
            {
                rdSkill3 = Random.Range(0, 4);
            }
            else
            {
                ListRandomSkill3.Add(rdSkill3);
                break;
            }
        }
    }

    IEnumerator MiniBossAttack()
    {
        RandomSkill3();
        // Boss-to-player direction, scaled to length 8 below; B6Virtual hands it to DOMove as a
        // world position, so with the boss at (0, 2) and the player at (0, -2) the copy heads to
        // (0, -8).
        Vector3 direct = PlayerScript.transform.position - transform.position;
        direct.Normalize();
        B6Virtuals[rdSkill3].GetComponent<B6Virtual>().AttackPlayer(direct * 8f);
        yield return new WaitForSeconds(1.1f);
        numSkill3++;
        // After the fourth charge numSkill3 is 5: the lists are reset for the next round, movement
        // restarts and the boss reappears with the looping clip.
        if (numSkill3 > 4)
        {
            IsCompleteSkill3 = true;
            ListRandomSkill3.Clear();
            B6Virtuals.Clear();
            BS = BossStates.None;
            InvokeRepeating(MoveFunction, 3, 2.5f);
            yield return new WaitForSeconds(0.8f);
            PoolManagerController.Effect.Spawn(Fx_Spawn, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
            AnimSpine.state.SetAnimation(0, "animation", true);
        }
    }

    #endregion

    /// <summary>
    /// Ends skill 1: after _second it resets rotation and scale, picks 1 or 2 with Random.Range(1,
    /// 3), and slides from x = -7 or x = 7 to x = 0 at y = 2.8 over 0.5 s. The right-hand entry is
    /// mirrored with x scale -1, then restored.
    /// </summary>
    IEnumerator MoveCenter(float _second)
    {
        AnimSpine.state.SetAnimation(0, "Attack_01_Ngang", false);
        yield return new WaitForSeconds(_second);
        transform.localScale = Vector3.one;
        transform.eulerAngles = Vector3.zero;
        int _rd = Random.Range(1, 3);
        if (_rd == 1)
        {
            transform.localScale = Vector3.one;
            transform.position = new Vector3(-7, 2.8f, 0);
            transform.DOMoveX(0, 0.5f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.2667f);
            AnimSpine.state.SetAnimation(0, "Attack_01_Ngang_Close", false);
            yield return new WaitForSeconds(0.4f);
            AnimSpine.state.SetAnimation(0, "animation", true);
            BS = BossStates.None;
            yield return new WaitForSeconds(0.5f);
            IsCompleteSkill1 = true;
            InvokeRepeating(MoveFunction, 3, 2.5f);
        }
        else
        {
            transform.position = new Vector3(7, 2.8f, 0);
            VtScale.x = -1;
            transform.localScale = VtScale;
            transform.DOMoveX(0, 0.5f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.2667f);
            AnimSpine.state.SetAnimation(0, "Attack_01_Ngang_Close", false);
            yield return new WaitForSeconds(0.4f);
            AnimSpine.state.SetAnimation(0, "animation", true);
            transform.localScale = Vector3.one;
            BS = BossStates.None;
            IsCompleteSkill1 = true;
            InvokeRepeating(MoveFunction, 3, 2.5f);
        }
    }

    /// <summary>
    /// Vertical sweep along the player's current column: the boss starts at y = _posStart rotated
    /// by _angle, with a warning line at (player x, 0); 0.7 s later it moves to y = _posEnd in 0.5
    /// s, 1.2 s in all.
    /// </summary>
    IEnumerator MoveVertical(float _posStart, float _posEnd, float _angle)
    {
        PosRandom.x = Player.transform.position.x;
        PosRandom.y = 0;
        PosBoss.y = _posStart;
        PosBoss.x = PosRandom.x;
        transform.position = PosBoss;
        transform.eulerAngles = Vector3.zero;
        transform.rotation = Quaternion.Euler(0f, 0f, _angle);
        VtScale = Vector3.one;
        transform.localScale = VtScale;
        PoolManagerController.Others.Spawn(WarLine, PosRandom, Quaternion.identity);
        yield return new WaitForSeconds(0.4f);
        AnimSpine.state.SetAnimation(0, "Attack_01_Doc", false);
        yield return new WaitForSeconds(0.3f);
        // numSkill1 is only raised 1.3 s after the sweep starts, so this callback still sees the
        // current sweep's value; only the fourth sweep (value 4) goes on to MoveCenter.
        transform.DOMoveY(_posEnd, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            if (numSkill1 >= 4)
            {
                StartCoroutine(MoveCenter(0.6f));
            }
        });
    }

    /// <summary>
    /// Horizontal sweep along the player's current row: the boss faces by _xScale from x =
    /// _posStart, with the warning line at (0, player y) turned by _angle; case 3 runs from 7 to
    /// -7, case 4 from -7 to 7, starting 0.7 s in.
    /// </summary>
    IEnumerator MoveHorizontal(float _posStart, float _posEnd, float _xScale, float _angle)
    {
        PosRandom.y = Player.transform.position.y;
        PosRandom.x = 0;
        transform.eulerAngles = Vector3.zero;
        VtScale.x = _xScale;
        transform.localScale = VtScale;
        PosBoss.x = _posStart;
        PosBoss.y = PosRandom.y;
        transform.position = PosBoss;
        PoolManagerController.Others.Spawn(WarLine, PosRandom, Quaternion.Euler(0f, 0f, _angle));
        yield return new WaitForSeconds(0.2667f);
        AnimSpine.state.SetAnimation(0, "Attack_01_Ngang", false);
        yield return new WaitForSeconds(0.4333f);
        transform.DOMoveX(_posEnd, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            if (numSkill1 >= 4)
            {
                StartCoroutine(MoveCenter(0.6f));
            }
        });
    }

    /// <summary>
    /// Wind-up for skill 1: draws and records the first direction, stops tweens and the idle
    /// invoke, turns on GhostAnim and dashes at 50 units per second (speed-based) to y = 9 for
    /// cases 1 and 2, or to x = -5 or 5 for cases 3 and 4, with case 3 mirrored.
    /// </summary>
    IEnumerator MoveStartAttack()
    {
        rdSkill1 = Random.Range(1, 5);
        ListRandomSkill1.Add(rdSkill1);
        transform.DOKill();
        CancelInvoke(MoveFunction);
        BS = BossStates.Attack;
        switch (rdSkill1)
        {
            case 1:
                GhostAnim.enabled = true;
                AnimSpine.state.SetAnimation(0, "Attack_01_Doc", false);
                yield return new WaitForSeconds(0.4f);
                transform.DOMoveY(9, 50f).SetSpeedBased().SetEase(Ease.Linear);
                break;
            case 2:
                GhostAnim.enabled = true;
                AnimSpine.state.SetAnimation(0, "Attack_01_Doc", false);
                yield return new WaitForSeconds(0.4f);
                transform.DOMoveY(9, 50f).SetSpeedBased().SetEase(Ease.Linear);
                break;
            case 3:
                VtScale.x = -1;
                transform.localScale = VtScale;
                AnimSpine.state.SetAnimation(0, "Attack_01_Ngang", false);
                yield return new WaitForSeconds(0.2123f);
                GhostAnim.enabled = true;
                yield return new WaitForSeconds(0.2213f);
                transform.DOMoveX(-5, 50f).SetSpeedBased().SetEase(Ease.Linear);
                break;
            case 4:
                AnimSpine.state.SetAnimation(0, "Attack_01_Ngang", false);
                yield return new WaitForSeconds(0.2123f);
                GhostAnim.enabled = true;
                yield return new WaitForSeconds(0.2213f);
                transform.DOMoveX(5, 50f).SetSpeedBased().SetEase(Ease.Linear);
                break;
        }
       
    }
    public override void OnDisable()
    {
        base.OnDisable();
        AnimSpine.state.SetAnimation(0, "animation", true);
    }

    /// <summary>
    /// Plays the boss death effect, raises OnLevelComplete only while the player's health component
    /// is enabled, and returns the boss to the enemy pool.
    /// </summary>
    public override void OnDead()
    {
        base.OnDead();
        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Boss_Die, transform.position, Quaternion.identity);
        if (PlayerScript.healthPlayer.enabled)
        {
            this.PostEvent(EventID.OnLevelComplete);
        }
        PoolManagerController.Enemy.Despawn(transform);
    }

    /// <summary>
    /// Debug builds only: each Space press deals 90 damage.
    /// </summary>
    void Update()
    {
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Space))
        {
            TakeDamage(90);
        }
    }

    #endregion
}
