/*
 * Drives a Spine-animated boss through five health bands. In each band it fires volleys of five
 * pooled bullets and, on every third volley, runs a fist-slam sequence aimed at the player's
 * position. Attack is one long coroutine. The fist callbacks HandLMovePosInit/HandRMovePosInit and
 * ScaleHandL/ScaleHandR feed back into it by setting each fist's CompleteAttack flag, which
 * Skill2Complete polls before the shield step. FistL, FistR and War are shared by the coroutine,
 * the tween callbacks and the cleanup overrides, so OnDead, OnGameOver and PlayerDie test them
 * before hiding or despawning. BS is set to Attack during slams and shield casting, and back to
 * None when each ends.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Members used but not declared here, such as HealthBoss, AnimSpine, Player, PlayerScript, BS and
/// CRTAtt, come from the Boss base class.
/// </summary>
public class B2 : Boss
{
    /// <summary>
    /// Counts finished bullet volleys across all phases and is reset only when it reaches 3 and a
    /// slam starts. A count left at 2 in one phase therefore makes the first volley of the next
    /// phase trigger the slam.
    /// </summary>
    private int NumAttSkill1;
    /// <summary>
    /// Left fist instance from the latest slam. It stays assigned after Skill2Complete returns it
    /// to the pool, which is why cleanup code tests activeInHierarchy as well as null.
    /// </summary>
    private B2Skill2 FistL;
    private B2Skill2 FistR;
    /// <summary>
    /// World anchors the fists slide out to after spawning and return to between single punches.
    /// </summary>
    public Transform PosL;
    public Transform PosR;
    /// <summary>
    /// Warning instance spawned once per slam and then moved to the player before each punch. The
    /// cleanup in this class hides it with SetActive(false).
    /// </summary>
    private GameObject War;
    /// <summary>
    /// Prefab spawned into War from the Others pool.
    /// </summary>
    public GameObject Warning;
    /// <summary>
    /// Shield prefab. Inside CreateShield(ShieldMaskBoss) a local variable reuses this name for the
    /// spawned instance.
    /// </summary>
    public ShieldMaskBoss ShieldMask;
    /// <summary>
    /// Material assigned to both shield sprites before each shield spawn.
    /// </summary>
    public Material Default;

    /// <summary>
    /// Runs the five phases in order as consecutive while loops. Each loop tests health only at the
    /// top of an iteration, so a phase always finishes its current volley and slam before
    /// switching. Once a loop exits, the earlier ones are never re-entered. A drop that skips a
    /// band makes that band's condition false at once: falling from 0.85 to 0.5 during phase 1 goes
    /// straight into the third loop. If the fraction is below 0.001, every loop fails and the
    /// coroutine ends.
    /// </summary>
    public override IEnumerator Attack()
    {
        // Phase 1 runs while CurrentHealth divided by MaxHealth is at or above 0.8.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.8f)//phase1
        {
            // Idle for 0.8 s between rounds, looping so the pose holds through the wait.
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.8f);
            // One volley is five shots 0.4667 s apart, about 2.33 s in total.
            for (int i = 0; i < 5; i++)
            {
                AnimSpine.state.SetAnimation(0, "skill1", false);
                // Each shot starts at a random x within 0.5 either side of the boss, at the boss's
                // height and z 0.
                Vector3 Pos = new Vector3(UnityEngine.Random.Range(transform.position.x - 0.5f, transform.position.x + 0.5f),transform.position.y,0);
                Transform bullet = PoolManagerController.Bullet.Spawn(BulletManager.Instance.BlB2, Pos, Quaternion.identity).transform;
                SoundController.PlaySoundEffect(SoundController.Instance.BossShoot);
                // The bullet comes from a pool, so trails on its children can still hold points
                // from their last use. Clearing them stops a streak from being drawn from the old
                // spot to the new spawn point.
                foreach (Transform child in bullet)
                {
                    TrailRenderer LTR = child.GetComponent<TrailRenderer>();
                    if (LTR != null)
                        LTR.Clear();
                }
                // The gap between shots gives each non-looping skill1 play time to run before the
                // next one restarts it.
                yield return new WaitForSeconds(0.4667f);
            }
            // If the player is down, this stops the attack. It is called after each attack step so
            // the boss halts soon after a death instead of finishing the round.
            OnPlayerDie();
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.5f);
            // The count is raised only after a whole volley, so a volley cut short by the player
            // dying never counts.
            NumAttSkill1++;
          
            // Every third volley starts a slam: volleys 1 and 2 only raise the counter, and volley
            // 3 resets it to 0 and slams.
            if (NumAttSkill1 == 3)
            {
                // Pauses tweens targeting the boss transform so they don't compete with the rise
                // below.
                transform.DOPause();
                // Held at Attack until Skill2Complete or the shield step sets it back to None.
                BS = BossStates.Attack;
                NumAttSkill1 = 0;
                AnimSpine.state.SetAnimation(0, "skill2 Start", false);
                // Moves to the fixed world point (0, 2.85, 0) over 0.85 s, not to a point relative
                // to the boss. The fists are spawned only on arrival, so they start at that point.
                transform.DOMove(Vector3.up * 2.85f, 0.85f).OnComplete(() =>
                {
                    // FistL and FistR are assigned only inside this callback; every later use in
                    // the slam depends on it having run.
                    FistL = PoolManagerController.Bullet.Spawn(BulletManager.Instance.NamDamL, transform.position, Quaternion.identity).GetComponent<B2Skill2>();
                    FistR = PoolManagerController.Bullet.Spawn(BulletManager.Instance.NamDamR, transform.position, Quaternion.identity).GetComponent<B2Skill2>();
                    // The fists start at zero scale at the boss and grow while sliding out to PosL
                    // and PosR over 0.2 s. The right fist's final scale comes from Vector3Manager
                    // rather than Vector3.one.
                    FistL.transform.localScale = Vector3.zero;
                    FistR.transform.localScale = Vector3.zero;
                    FistL.transform.DOMove(PosL.position, 0.2f);
                    FistR.transform.DOMove(PosR.position, 0.2f);
                    FistL.transform.DOScale(Vector3.one, 0.2f);
                    FistR.transform.DOScale(Vector3Manager.Instance.SCALEFISTRIGHT, 0.2f);
                });
                // The 1.2 s covers the 0.85 s rise plus the 0.2 s spread (1.05 s), so the callback
                // has assigned both fists before the first punch.
                yield return new WaitForSeconds(1.2f);
               
                // The marker goes where the player stands now, with z 0. The punch aims at the
                // marker, so a player who moves during the 0.4 s wind-up can dodge.
                War = PoolManagerController.Others.Spawn(Warning, new Vector3(Player.transform.position.x, Player.transform.position.y),Quaternion.identity).gameObject;
                // Activated explicitly because a pooled marker may have been left inactive by an
                // earlier ScaleHand callback.
                War.gameObject.SetActive(true);

                // Throughout the sequence the R animation pairs with FistL and the L animation
                // with FistR.
                AnimSpine.state.SetAnimation(0, "skill2 R", false);
                yield return new WaitForSeconds(0.4f);
                // After the 0.4 s wind-up, the left fist strikes the marker's position.
                // HandLMovePosInit is passed along to send it back to PosL, ready for its next
                // punch.
                FistL.Attack(War.transform.position,0.5f,HandLMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);
               
                // Re-aims the same marker at the player's current spot for the next punch.
                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 L", false);
                yield return new WaitForSeconds(0.4f);
                // Alternates fists: L, R, L, R, then both together.
                FistR.Attack(War.transform.position, 0.5f, HandRMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 R", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(War.transform.position, 0.5f, HandLMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 L", false);
                yield return new WaitForSeconds(0.4f);
                FistR.Attack(War.transform.position, 0.5f, HandRMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                // Final double strike, with both fists aimed around one marker.
                AnimSpine.state.SetAnimation(0, "skill2 RL", false);
                yield return new WaitForSeconds(0.4f);
                // The fists land 0.8 either side of the marker: a marker at (1, -2) gives (0.2,
                // -2) and (1.8, -2). Passing null callbacks means neither fist is sent back to its
                // anchor by this strike.
                FistL.Attack(new Vector3(War.transform.position.x - 0.8f, War.transform.position.y),0.5f,null);
                FistR.Attack(new Vector3(War.transform.position.x + 0.8f, War.transform.position.y),0.5f,null);
                OnPlayerDie();
                // Waits 0.51 s, just over the 0.5 passed to Attack, before both fists are sent
                // back with the callbacks that end the slam.
                yield return new WaitForSeconds(0.51f);

                // Each fist returns to its anchor and then runs ScaleHandL or ScaleHandR, which
                // pulls it into the boss and sets CompleteAttack.
                HandLMovePosInit2();
                HandRMovePosInit2();
                OnPlayerDie();

                yield return new WaitForSeconds(0.21f);

                // Blocks until both ScaleHand callbacks have set CompleteAttack. On that frame
                // Skill2Complete also despawns the fists and resets BS.
                yield return new WaitUntil(() => Skill2Complete() == true);

                // The argument is this phase's lower bound, so the shield is cast only if health
                // has fallen to or below it by now. After a phase-1 slam, 0.75 casts it and 0.85
                // doesn't. The shield coroutine is started without being awaited, so the idle
                // below runs alongside it.
                StartCoroutine(CreateShield(0.8f));//shield phai co chat ra
              
                AnimSpine.state.SetAnimation(0, "idle", true);
                // This 1.5 s pause, plus the 0.5 s and 0.5 s delays inside CreateShield, means
                // skill3 plays during this idle.
                yield return new WaitForSeconds(1.5f);
            }
        }
        // Phase 2 covers 0.6 up to but not including 0.8, with the same volley and slam pattern as
        // phase 1.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.6f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.8f)//phase2
        {
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.8f);
            for (int i = 0; i < 5; i++)
            {
                AnimSpine.state.SetAnimation(0, "skill1", false);
                Vector3 Pos = new Vector3(UnityEngine.Random.Range(transform.position.x - 0.5f, transform.position.x + 0.5f), transform.position.y, 0);
                Transform bullet = PoolManagerController.Bullet.Spawn(BulletManager.Instance.BlB2, Pos, Quaternion.identity).transform;
                SoundController.PlaySoundEffect(SoundController.Instance.BossShoot);
                foreach (Transform child in bullet)
                {
                    TrailRenderer LTR = child.GetComponent<TrailRenderer>();
                    if (LTR != null)
                        LTR.Clear();
                }
                yield return new WaitForSeconds(0.4667f);
            }
            OnPlayerDie();
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.5f);
            NumAttSkill1++;

            // NumAttSkill1 carries over from phase 1, so this slam can come sooner than three
            // volleys into the phase.
            if (NumAttSkill1 == 3)
            {
                transform.DOPause();
                BS = BossStates.Attack;
                NumAttSkill1 = 0;
                AnimSpine.state.SetAnimation(0, "skill2 Start", false);
                transform.DOMove(Vector3.up * 2.85f, 0.85f).OnComplete(() =>
                {
                    FistL = PoolManagerController.Bullet.Spawn(BulletManager.Instance.NamDamL, transform.position, Quaternion.identity).GetComponent<B2Skill2>();
                    FistR = PoolManagerController.Bullet.Spawn(BulletManager.Instance.NamDamR, transform.position, Quaternion.identity).GetComponent<B2Skill2>();
                    FistL.transform.localScale = Vector3.zero;
                    FistR.transform.localScale = Vector3.zero;
                    FistL.transform.DOMove(PosL.position, 0.2f);
                    FistR.transform.DOMove(PosR.position, 0.2f);
                    FistL.transform.DOScale(Vector3.one, 0.2f);
                    FistR.transform.DOScale(Vector3Manager.Instance.SCALEFISTRIGHT, 0.2f);
                });
                yield return new WaitForSeconds(1.2f);

                War = PoolManagerController.Others.Spawn(Warning, new Vector3(Player.transform.position.x, Player.transform.position.y), Quaternion.identity).gameObject;
                War.gameObject.SetActive(true);

                AnimSpine.state.SetAnimation(0, "skill2 R", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(War.transform.position, 0.5f, HandLMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 L", false);
                yield return new WaitForSeconds(0.4f);
                FistR.Attack(War.transform.position, 0.5f, HandRMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 R", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(War.transform.position, 0.5f, HandLMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 L", false);
                yield return new WaitForSeconds(0.4f);
                FistR.Attack(War.transform.position, 0.5f, HandRMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 RL", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(new Vector3(War.transform.position.x - 0.8f, War.transform.position.y), 0.5f, null);
                FistR.Attack(new Vector3(War.transform.position.x + 0.8f, War.transform.position.y), 0.5f, null);
                OnPlayerDie();
                yield return new WaitForSeconds(0.51f);

                HandLMovePosInit2();
                HandRMovePosInit2();
                OnPlayerDie();

                yield return new WaitForSeconds(0.21f);

                yield return new WaitUntil(() => Skill2Complete() == true);

                // Shield only if health is now at or below 0.6.
                StartCoroutine(CreateShield(0.6f));//shield phai co chat ra

                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(1.5f);
            }
        }
        // Phase 3 covers 0.4 up to but not including 0.6, with the same volley and slam pattern.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.4f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.6f)//phase3
        {
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.8f);
            for (int i = 0; i < 5; i++)
            {
                AnimSpine.state.SetAnimation(0, "skill1", false);
                Vector3 Pos = new Vector3(UnityEngine.Random.Range(transform.position.x - 0.5f, transform.position.x + 0.5f), transform.position.y, 0);
                Transform bullet = PoolManagerController.Bullet.Spawn(BulletManager.Instance.BlB2, Pos, Quaternion.identity).transform;
                SoundController.PlaySoundEffect(SoundController.Instance.BossShoot);
                foreach (Transform child in bullet)
                {
                    TrailRenderer LTR = child.GetComponent<TrailRenderer>();
                    if (LTR != null)
                        LTR.Clear();
                }
                yield return new WaitForSeconds(0.4667f);
            }
            OnPlayerDie();
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.5f);
            NumAttSkill1++;

            if (NumAttSkill1 == 3)
            {
                transform.DOPause();
                BS = BossStates.Attack;
                NumAttSkill1 = 0;
                AnimSpine.state.SetAnimation(0, "skill2 Start", false);
                transform.DOMove(Vector3.up * 2.85f, 0.85f).OnComplete(() =>
                {
                    FistL = PoolManagerController.Bullet.Spawn(BulletManager.Instance.NamDamL, transform.position, Quaternion.identity).GetComponent<B2Skill2>();
                    FistR = PoolManagerController.Bullet.Spawn(BulletManager.Instance.NamDamR, transform.position, Quaternion.identity).GetComponent<B2Skill2>();
                    FistL.transform.localScale = Vector3.zero;
                    FistR.transform.localScale = Vector3.zero;
                    FistL.transform.DOMove(PosL.position, 0.2f);
                    FistR.transform.DOMove(PosR.position, 0.2f);
                    FistL.transform.DOScale(Vector3.one, 0.2f);
                    FistR.transform.DOScale(Vector3Manager.Instance.SCALEFISTRIGHT, 0.2f);
                });
                yield return new WaitForSeconds(1.2f);

                War = PoolManagerController.Others.Spawn(Warning, new Vector3(Player.transform.position.x, Player.transform.position.y), Quaternion.identity).gameObject;
                War.gameObject.SetActive(true);

                AnimSpine.state.SetAnimation(0, "skill2 R", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(War.transform.position, 0.5f, HandLMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 L", false);
                yield return new WaitForSeconds(0.4f);
                FistR.Attack(War.transform.position, 0.5f, HandRMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 R", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(War.transform.position, 0.5f, HandLMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 L", false);
                yield return new WaitForSeconds(0.4f);
                FistR.Attack(War.transform.position, 0.5f, HandRMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                AnimSpine.state.SetAnimation(0, "skill2 RL", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(new Vector3(War.transform.position.x - 0.8f, War.transform.position.y), 0.5f, null);
                FistR.Attack(new Vector3(War.transform.position.x + 0.8f, War.transform.position.y), 0.5f, null);
                OnPlayerDie();
                yield return new WaitForSeconds(0.51f);

                HandLMovePosInit2();
                HandRMovePosInit2();
                OnPlayerDie();

                yield return new WaitForSeconds(0.21f);

                yield return new WaitUntil(() => Skill2Complete() == true);

                // Shield only if health is now at or below 0.4.
                StartCoroutine(CreateShield(0.4f));//shield phai co chat ra

                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(1.5f);
            }
        }
        // Phase 4 covers 0.2 up to but not including 0.4, with the same volley and slam pattern.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.2f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.4f)//phase4
        {
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.8f);
            for (int i = 0; i < 5; i++)
            {
                AnimSpine.state.SetAnimation(0, "skill1", false);
                Vector3 Pos = new Vector3(UnityEngine.Random.Range(transform.position.x - 0.5f, transform.position.x + 0.5f), transform.position.y, 0);
                Transform bullet = PoolManagerController.Bullet.Spawn(BulletManager.Instance.BlB2, Pos, Quaternion.identity).transform;
                SoundController.PlaySoundEffect(SoundController.Instance.BossShoot);
                foreach (Transform child in bullet)
                {
                    TrailRenderer LTR = child.GetComponent<TrailRenderer>();
                    if (LTR != null)
                        LTR.Clear();
                }
                yield return new WaitForSeconds(0.4667f);
            }
            OnPlayerDie();
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.5f);
            NumAttSkill1++;

            if (NumAttSkill1 == 3)
            {
                transform.DOPause();
                BS = BossStates.Attack;
                NumAttSkill1 = 0;
                AnimSpine.state.SetAnimation(0, "skill2 Start", false);
                transform.DOMove(Vector3.up * 2.85f, 0.85f).OnComplete(() =>
                {
                    FistL = PoolManagerController.Bullet.Spawn(BulletManager.Instance.NamDamL, transform.position, Quaternion.identity).GetComponent<B2Skill2>();
                    FistR = PoolManagerController.Bullet.Spawn(BulletManager.Instance.NamDamR, transform.position, Quaternion.identity).GetComponent<B2Skill2>();
                    FistL.transform.localScale = Vector3.zero;
                    FistR.transform.localScale = Vector3.zero;
                    FistL.transform.DOMove(PosL.position, 0.2f);
                    FistR.transform.DOMove(PosR.position, 0.2f);
                    FistL.transform.DOScale(Vector3.one, 0.2f);
                    FistR.transform.DOScale(Vector3Manager.Instance.SCALEFISTRIGHT, 0.2f);
                });
                yield return new WaitForSeconds(1.2f);

                War = PoolManagerController.Others.Spawn(Warning, new Vector3(Player.transform.position.x, Player.transform.position.y), Quaternion.identity).gameObject;
                War.gameObject.SetActive(true);

                AnimSpine.state.SetAnimation(0, "skill2 R", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(War.transform.position, 0.5f, HandLMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 L", false);
                yield return new WaitForSeconds(0.4f);
                FistR.Attack(War.transform.position, 0.5f, HandRMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                AnimSpine.state.SetAnimation(0, "skill2 R", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(War.transform.position, 0.5f, HandLMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 L", false);
                yield return new WaitForSeconds(0.4f);
                FistR.Attack(War.transform.position, 0.5f, HandRMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                AnimSpine.state.SetAnimation(0, "skill2 RL", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(new Vector3(War.transform.position.x - 0.8f, War.transform.position.y), 0.5f, null);
                FistR.Attack(new Vector3(War.transform.position.x + 0.8f, War.transform.position.y), 0.5f, null);
                OnPlayerDie();
                yield return new WaitForSeconds(0.51f);

                HandLMovePosInit2();
                HandRMovePosInit2();
                OnPlayerDie();

                yield return new WaitForSeconds(0.21f);

                yield return new WaitUntil(() => Skill2Complete() == true);

                // Shield only if health is now at or below 0.2.
                StartCoroutine(CreateShield(0.2f));//shield phai co chat ra

                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(1.5f);
            }
        }
        // Phase 5 covers 0.001 up to but not including 0.2. A fraction below 0.001 fails this loop
        // as well, ending Attack.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.001f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.2f)//phase 5
        {
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.8f);
            for (int i = 0; i < 5; i++)
            {
                AnimSpine.state.SetAnimation(0, "skill1", false);
                Vector3 Pos = new Vector3(UnityEngine.Random.Range(transform.position.x - 0.5f, transform.position.x + 0.5f), transform.position.y, 0);
                Transform bullet = PoolManagerController.Bullet.Spawn(BulletManager.Instance.BlB2, Pos, Quaternion.identity).transform;
                SoundController.PlaySoundEffect(SoundController.Instance.BossShoot);
                foreach (Transform child in bullet)
                {
                    TrailRenderer LTR = child.GetComponent<TrailRenderer>();
                    if (LTR != null)
                        LTR.Clear();
                }
                yield return new WaitForSeconds(0.4667f);
            }
            OnPlayerDie();
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.5f);
            NumAttSkill1++;

            if (NumAttSkill1 == 3)
            {
                transform.DOPause();
                BS = BossStates.Attack;
                NumAttSkill1 = 0;
                AnimSpine.state.SetAnimation(0, "skill2 Start", false);
                transform.DOMove(Vector3.up * 2.85f, 0.85f).OnComplete(() =>
                {
                    FistL = PoolManagerController.Bullet.Spawn(BulletManager.Instance.NamDamL, transform.position, Quaternion.identity).GetComponent<B2Skill2>();
                    FistR = PoolManagerController.Bullet.Spawn(BulletManager.Instance.NamDamR, transform.position, Quaternion.identity).GetComponent<B2Skill2>();
                    FistL.transform.localScale = Vector3.zero;
                    FistR.transform.localScale = Vector3.zero;
                    FistL.transform.DOMove(PosL.position, 0.2f);
                    FistR.transform.DOMove(PosR.position, 0.2f);
                    FistL.transform.DOScale(Vector3.one, 0.2f);
                    FistR.transform.DOScale(Vector3Manager.Instance.SCALEFISTRIGHT, 0.2f);
                });
                yield return new WaitForSeconds(1.2f);

                War = PoolManagerController.Others.Spawn(Warning, new Vector3(Player.transform.position.x, Player.transform.position.y), Quaternion.identity).gameObject;
                War.gameObject.SetActive(true);

                AnimSpine.state.SetAnimation(0, "skill2 R", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(War.transform.position, 0.5f, HandLMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 L", false);
                yield return new WaitForSeconds(0.4f);
                FistR.Attack(War.transform.position, 0.5f, HandRMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                AnimSpine.state.SetAnimation(0, "skill2 R", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(War.transform.position, 0.5f, HandLMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                War.gameObject.SetActive(true);
                AnimSpine.state.SetAnimation(0, "skill2 L", false);
                yield return new WaitForSeconds(0.4f);
                FistR.Attack(War.transform.position, 0.5f, HandRMovePosInit);
                OnPlayerDie();
                yield return new WaitForSeconds(0.4f);

                War.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y);
                AnimSpine.state.SetAnimation(0, "skill2 RL", false);
                yield return new WaitForSeconds(0.4f);
                FistL.Attack(new Vector3(War.transform.position.x - 0.8f, War.transform.position.y), 0.5f, null);
                FistR.Attack(new Vector3(War.transform.position.x + 0.8f, War.transform.position.y), 0.5f, null);
                OnPlayerDie();
                yield return new WaitForSeconds(0.51f);

                HandLMovePosInit2();
                HandRMovePosInit2();
                OnPlayerDie();

                yield return new WaitForSeconds(0.21f);

                yield return new WaitUntil(() => Skill2Complete() == true);

                // The 0.1 threshold is above this phase's 0.001 floor, so the shield is cast only
                // once health is at a tenth or less.
                StartCoroutine(CreateShield(0.1f));//shield phai co chat ra

                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(1.5f);
            }
        }
    }
    /// <summary>
    /// Return path after a single left punch: moves the fist back to PosL in 0.2 s with no further
    /// callback, so it stays out for the next punch.
    /// </summary>
    private void HandLMovePosInit()
    {
        FistL.MovePosSpwan(PosL.position, 0.2f, null);
    }
    /// <summary>
    /// Same as HandLMovePosInit for the right fist and PosR.
    /// </summary>
    private void HandRMovePosInit()
    {
        FistR.MovePosSpwan(PosR.position, 0.2f, null);
    }
    /// <summary>
    /// End-of-slam return for the left fist. Once back at PosL, ScaleHandL pulls it into the boss.
    /// </summary>
    private void HandLMovePosInit2()
    {
        FistL.MovePosSpwan(PosL.position, 0.2f, ScaleHandL);
    }
    /// <summary>
    /// End-of-slam return for the right fist, finishing in ScaleHandR.
    /// </summary>
    private void HandRMovePosInit2()
    {
        FistR.MovePosSpwan(PosR.position, 0.2f, ScaleHandR);
    }
    /// <summary>
    /// Shrinks the right fist to zero while drawing it into the boss over 0.2 s. On arrival it sets
    /// CompleteAttack for Skill2Complete and hides the marker if still shown. Both ScaleHand
    /// methods do this, so whichever finishes first hides the marker and the check skips the other.
    /// </summary>
    private void ScaleHandR()
    {
        FistR.transform.DOScale(Vector3.zero, 0.2f);
        FistR.transform.DOMove(transform.position,0.2f).OnComplete(() =>
        {
            FistR.CompleteAttack = true;
            if (War.activeInHierarchy)
                War.SetActive(false);
        }) ;
    }
    /// <summary>
    /// Left-fist twin of ScaleHandR. Skill2Complete needs this flag and ScaleHandR's flag to both
    /// be true.
    /// </summary>
    private void ScaleHandL()
    {
        FistL.transform.DOScale(Vector3.zero, 0.2f);
        FistL.transform.DOMove(transform.position, 0.2f).OnComplete(() =>
        {
            FistL.CompleteAttack = true;
            if (War.activeInHierarchy)
                War.SetActive(false);
        });
      
    }
    /// <summary>
    /// Shield step for a phase, doing nothing while health is above _health. Otherwise it holds BS
    /// at Attack, waits 0.5 s, plays skill3, and after another 0.5 s starts the overload that
    /// spawns the shield. Calls with a float pick this overload; passing the ShieldMask field picks
    /// the other.
    /// </summary>
    IEnumerator CreateShield(float _health)
    {
        if (HealthBoss.CurrentHealth / HealthBoss.MaxHealth <= _health)
        {
            BS = BossStates.Attack;
            yield return new WaitForSeconds(0.5f);
            AnimSpine.state.SetAnimation(0, "skill3", false);
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(CreateShield(ShieldMask));
        }     
    }
    /// <summary>
    /// Sets the Default material on both sprites of the given ShieldMaskBoss, green on Sprite and
    /// the ColorManager colour on SpriteCol, then spawns it from the Others pool. BS returns to
    /// None 1 s after the spawn.
    /// </summary>
    IEnumerator CreateShield(ShieldMaskBoss _shield)
    {
        _shield.Sprite.material = Default;
        _shield.Sprite.color = Color.green;

        _shield.SpriteCol.color = ColorManager.Instance.ColorShieldColB2;
        _shield.SpriteCol.material = Default;
        
        // This local shadows the ShieldMask field, so from here on the name means the spawned
        // instance. It is placed 0.8 above the boss and parented to it so it follows the boss.
        Transform ShieldMask = PoolManagerController.Others.Spawn(_shield.gameObject, new Vector3(transform.position.x, transform.position.y + 0.8f), Quaternion.identity);
        ShieldMask.transform.SetParent(transform);

        yield return new WaitForSeconds(1f);
        BS = BossStates.None;

        // The shield lasts 5 s after BS is cleared, 6 s in all from spawning.
        yield return new WaitForSeconds(5f);
        // The shield may already have been removed elsewhere, so it is despawned only if still
        // active.
        if(ShieldMask.gameObject.activeInHierarchy)
            PoolManagerController.Others.Despawn(ShieldMask);
    }
    /// <summary>
    /// After the player revives, BS is reset to None in case a slam or shield step left it at
    /// Attack.
    /// </summary>
    public override void OnPlayerRevive()
    {
        base.OnPlayerRevive();
        BS = BossStates.None;
    }
    /// <summary>
    /// Clears fists and marker, then returns the boss to the Enemy pool if it is still active.
    /// </summary>
    public override void OnGameOver()
    {
        DespawnObj();
        if (gameObject.activeInHierarchy)
            PoolManagerController.Enemy.Despawn(transform);
    }
    /// <summary>
    /// On death: clears fists and marker, plays the death effect at the boss, reports level
    /// completion if the player is alive, then returns the boss to the Enemy pool.
    /// </summary>
    public override void OnDead()
    {
        base.OnDead();     
        DespawnObj();      
        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Boss_Die, transform.position, Quaternion.identity);    
        // A disabled healthPlayer is what PlayerDie treats as the player being down, so no
        // completion event is posted in that case.
        if (PlayerScript.healthPlayer.enabled == true)
        {
            this.PostEvent(EventID.OnLevelComplete);
        }

        if (War != null && War.activeInHierarchy)
            War.SetActive(false);
        
        if (gameObject.activeInHierarchy)
            PoolManagerController.Enemy.Despawn(transform);
    }
    /// <summary>
    /// Returns any active fist to the Bullet pool and hides the marker. The null checks cover a
    /// boss that never reached a slam.
    /// </summary>
    void DespawnObj()
    {
        if (FistL != null && FistL.gameObject.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(FistL.transform);
        }
        if (FistR != null && FistR.gameObject.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(FistR.transform);
        }
        if (War != null && War.activeInHierarchy)
            War.gameObject.SetActive(false);
    }
    #region IDamageable

    /// <summary>
    /// Only an active GameObject can start a coroutine, hence the check.
    /// </summary>
    public override void OnPlayerDie()
    {
        if (gameObject.activeInHierarchy)
            StartCoroutine(PlayerDie());
    }
    /// <summary>
    /// Acts only when healthPlayer is disabled. It switches to the looping skill2 Loop animation,
    /// pulls any fists into the boss while shrinking them, hides the marker and stops CRTAtt. This
    /// all runs inside StartCoroutine before the first yield, so CRTAtt is stopped before control
    /// returns to the caller in Attack.
    /// </summary>
    IEnumerator PlayerDie()
    {
        if (PlayerScript.healthPlayer.enabled == false)
        {
            AnimSpine.state.SetAnimation(0, "skill2 Loop", true);
            // Before the first slam both fists are null, so the tweens are skipped.
            if (FistL != null && FistR != null)
            {
                FistL.transform.DOMove(transform.position, 0.2f);
                FistR.transform.DOMove(transform.position, 0.2f);
                FistL.transform.DOScale(Vector3.zero, 0.2f);
                FistR.transform.DOScale(Vector3.zero, 0.2f);
            }
               
            if (War != null && War.activeInHierarchy)
                War.gameObject.SetActive(false);
            StopCoroutine(CRTAtt);
        }
        yield return new WaitForEndOfFrame();
    }
    #endregion IDamageable
    /// <summary>
    /// Predicate polled once per frame by WaitUntil. Its side effects run on the first frame both
    /// fists report CompleteAttack: BS goes back to None and any active fist returns to the Bullet
    /// pool. Later false calls change nothing.
    /// </summary>
    bool Skill2Complete()
    {
        if (FistL.CompleteAttack && FistR.CompleteAttack)
        {
            BS = BossStates.None;
            if (FistL.gameObject.activeInHierarchy)
            {
                PoolManagerController.Bullet.Despawn(FistL.transform);
            }
            if (FistR.gameObject.activeInHierarchy)
            {
                PoolManagerController.Bullet.Despawn(FistR.transform);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// When disabled, resets to idle and clears leftover warnings. Each WarningB2 found is returned
    /// to the Others pool by despawning its parent transform rather than its own.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        AnimSpine.state.SetAnimation(0, "idle", true);
        // The null and length checks cover a scene with no WarningB2 objects, so the loop never
        // runs on a null result.
        WarningB2[] _WarningB2 = FindObjectsOfType(typeof(WarningB2)) as WarningB2[];
        if (_WarningB2 != null && _WarningB2.Length > 0)
        {
            foreach (var item in _WarningB2)
            {
                if(item.gameObject.activeInHierarchy)
                    PoolManagerController.Others.Despawn(item.transform.parent);
            }
        }
    }
}
