/*
 * Drives the fourth boss fight as one long coroutine. Attack walks through ten health bands in
 * order, from 90% of MaxHealth down to 1%. In each band it loops the same cycle: two fan volleys,
 * a move to the top of the screen, two minions summoned, and then CreateShield. CreateShield only
 * runs the shield-and-radial-burst phase once health has dropped to that band's threshold. The
 * flags CompleteS1 and CompleteS3 are shared between Attack and the CreateShield coroutine it
 * starts, so Attack waits on them before going on. OnEnable clears leftover shields and warnings
 * from pooled objects, and OnDead reports the level as complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Movement, HealthBoss, AnimSpine and the BS state field come from Boss. This class only sequences
/// animations, pooled spawns and timings on top of them.
/// </summary>
public class B4 : Boss
{
    /// <summary>
    /// Prefab fired five times per volley by CreateBullet, fanned from -20 to +20 degrees.
    /// </summary>
    public B4Skill1 B4S1;
    /// <summary>
    /// Minion prefab spawned at (2, 0, 0) in each attack cycle. BatMan is spawned at the mirrored
    /// point (-2, 0, 0).
    /// </summary>
    public MiniBoss SuperMan;
    public MiniBoss BatMan;
    /// <summary>
    /// Set once the second skill 1 volley of a cycle has been fired. Attack waits on it and then
    /// clears it.
    /// </summary>
    bool CompleteS1;
    bool CompleteS2;
    /// <summary>
    /// Set by CreateShield(float) when its phase is over, or at once when health is still above the
    /// threshold. Attack clears it at the start of each cycle and blocks on it at the end.
    /// </summary>
    bool CompleteS3;
    /// <summary>
    /// Shield object handed to CreateShield(ShieldMaskBoss), which recolours it and spawns a copy
    /// from the Bullet pool above the boss.
    /// </summary>
    public ShieldMaskBoss ShieldMask;
    /// <summary>
    /// BS1 to BS6 are radial burst prefabs for the shield phase. One is picked by
    /// PlayerScript.typePlayer, S1 mapping to BS1 and so on up to S6.
    /// </summary>
    [SerializeField] GameObject BS1;
    [SerializeField] GameObject BS2;
    [SerializeField] GameObject BS3;
    [SerializeField] GameObject BS4;
    [SerializeField] GameObject BS5;
    [SerializeField] GameObject BS6;
    /// <summary>
    /// Effect spawned six times per burst round, at 0 to 300 degrees in 60 degree steps, and
    /// parented to the boss so it follows the boss.
    /// </summary>
    [SerializeField] GameObject LineWarning;
    [SerializeField]GameObject FxSpawnMiniBoss;
    /// <summary>
    /// Each time the boss is enabled, despawns any active shield or warning objects still in the
    /// pools, so a reused boss does not start with them.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        // FindObjectsOfType returns an empty array when nothing matches, so the loop then simply
        // does nothing.
        ShieldMaskBoss[] shieldMaskBosses = FindObjectsOfType<ShieldMaskBoss>();
        if (shieldMaskBosses != null)
        {
            foreach (ShieldMaskBoss shield in shieldMaskBosses)
            {
                // Only active shields that the Bullet pool reports as spawned are returned, so
                // despawning never hits a scene object the pool does not own.
                if (shield.gameObject.activeInHierarchy && PoolManagerController.Bullet.IsSpawned(shield.transform))
                {
                    PoolManagerController.Bullet.Despawn(shield.transform);
                }
            }
        }

        // WarningB2 sits on a child object. Its parent is what the Effect pool spawned, so the
        // parent transform is the one checked and despawned.
        WarningB2[] warningB2s = FindObjectsOfType<WarningB2>();
        if (warningB2s != null)
        {
            foreach (WarningB2 warning in warningB2s)
            {
                if (warning.gameObject.activeInHierarchy && PoolManagerController.Effect.IsSpawned(warning.transform.parent))
                {
                    PoolManagerController.Effect.Despawn(warning.transform.parent);
                }
            }
        }
    }
    /// <summary>
    /// Runs the bands one after another. Each while loop repeats its cycle for as long as the
    /// health ratio stays in its range, then falls through to the next band. A band whose range the
    /// ratio has already passed fails at once. A band is never entered again. Once the ratio is
    /// below 0.01, no loop matches and the coroutine returns.
    /// </summary>
    public override IEnumerator Attack()
    {
        #region HP = 100
        // Band for ratios of 0.9 and above. One cycle without a shield phase takes about 9.8 s:
        // 4.2 s for the two volleys, 1 s pause, 1 s move, 0.5 + 0.6 + 0.5 s of summon, 1 s, and a
        // final 1 s.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.9f)
        {
            // Reset before the cycle so that the WaitUntil on CompleteS3 below waits for this
            // cycle's CreateShield, not a finished earlier one.
            CompleteS2 = false;
            CompleteS3 = false;
            int NumS1 = 0;
            // Two skill 1 volleys, each 0.6 s into the animation, followed by 0.5 s and then 1 s
            // of idle, so 2.1 s per volley.
            while (NumS1 < 2)
            {
                AnimSpine.state.SetAnimation(0, "skill 1", false);
                yield return new WaitForSeconds(0.6f);
                CreateBullet();
                yield return new WaitForSeconds(0.5f);
                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(1f);
                NumS1++;
                // The flag becomes true on the second pass, so the WaitUntil right after the loop
                // is already satisfied and returns on the next frame.
                if (NumS1 >= 2)
                {
                    CompleteS1 = true;
                }
            }

            yield return new WaitUntil(() => CompleteS1);
            CompleteS1 = false;
            yield return new WaitForSeconds(1f);

            // DOTween's DOPause stops any running tweens on this transform before the new DOMove,
            // so movement from Boss does not fight the move to the top.
            transform.DOPause();

            BS = BossStates.Attack;

            // Tweens the boss over 1 s to the world point (0, 3, 0). The 1 s wait after it lets
            // the move finish before the skill 2 animation starts.
            transform.DOMove(Vector3.up * 3f, 1);

            yield return new WaitForSeconds(1f);

            AnimSpine.state.SetAnimation(0, "skill 2 Start", false);

            yield return new WaitForSeconds(0.5f);

            AnimSpine.state.SetAnimation(0, "skill 2 Loop", true);

            yield return new WaitForSeconds(0.6f);
            // Summon effects appear at the two points where the minions will be spawned 0.5 s
            // later.
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(-2f, -0f), Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.Sumon);
            yield return new WaitForSeconds(0.5f);

            // Each cycle adds one SuperMan and one BatMan from the Enemy pool. Nothing here waits
            // for earlier minions to be removed, so long bands can stack several pairs.
            PoolManagerController.Enemy.Spawn(SuperMan.gameObject, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Enemy.Spawn(BatMan.gameObject, new Vector3(-2f, -0f), Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.Sumon);

            AnimSpine.state.SetAnimation(0, "idle", true);

            // BS is Attack from the pause until the minions are out, and then goes back to None.
            BS = BossStates.None;

            yield return new WaitForSeconds(1f);

            // CreateShield runs as its own coroutine. Attack only resumes when it sets CompleteS3.
            // Example: if the ratio is 0.95 when this line is reached, 0.95 > 0.9 sets the flag at
            // once and the cycle repeats. If damage during the cycle brought it to 0.88, the 8.1 s
            // shield phase runs first.
            StartCoroutine(CreateShield(0.9f));
            // Blocks until CreateShield(float) reports done. Started with a threshold below the
            // current ratio, it returns in the same frame.
            yield return new WaitUntil(() => CompleteS3);
            yield return new WaitForSeconds(1f);
        }
        #endregion

        #region HP = 90
        // Band for ratios in [0.8, 0.9). The cycle is the same as the first band, and the shield
        // threshold passed below is 0.8.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.8f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.9f)
        {
            CompleteS2 = false;
            CompleteS3 = false;
            int NumS1 = 0;
            while (NumS1 < 2)
            {
                AnimSpine.state.SetAnimation(0, "skill 1", false);

                yield return new WaitForSeconds(0.6f);

                CreateBullet();

                yield return new WaitForSeconds(0.5f);

                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(1f);
                NumS1++;
                if (NumS1 >= 2)
                {
                    CompleteS1 = true;
                }
            }

            yield return new WaitUntil(() => CompleteS1);
            CompleteS1 = false;
            yield return new WaitForSeconds(1f);

            transform.DOPause();

            BS = BossStates.Attack;

            // The same 1 s move to (0, 3, 0). Each cycle retargets the same point, so a boss
            // already there stays put.
            transform.DOMove(Vector3.up * 3f, 1f);

            yield return new WaitForSeconds(1f);

            AnimSpine.state.SetAnimation(0, "skill 2 Start", false);

            yield return new WaitForSeconds(0.5f);

            AnimSpine.state.SetAnimation(0, "skill 2 Loop", true);

            yield return new WaitForSeconds(0.6f);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(-2f, -0f), Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.Sumon);
            yield return new WaitForSeconds(0.5f);

            PoolManagerController.Enemy.Spawn(SuperMan.gameObject, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Enemy.Spawn(BatMan.gameObject, new Vector3(-2f, -0f), Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.Sumon);

            AnimSpine.state.SetAnimation(0, "idle", true);

            BS = BossStates.None;

            yield return new WaitForSeconds(1f);

            // The shield phase in this band needs the ratio at or below 0.8, the band's lower
            // edge.
            StartCoroutine(CreateShield(0.8f));
            yield return new WaitUntil(() => CompleteS3);
            yield return new WaitForSeconds(1f);
        }
        #endregion

        #region HP = 80
        // Band for ratios in [0.7, 0.8). Same cycle, and the shield threshold is 0.7.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.7f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.8f)
        {
            CompleteS2 = false;
            CompleteS3 = false;
            int NumS1 = 0;
            while (NumS1 < 2)
            {
                AnimSpine.state.SetAnimation(0, "skill 1", false);

                yield return new WaitForSeconds(0.6f);

                CreateBullet();

                yield return new WaitForSeconds(0.5f);

                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(1f);
                NumS1++;
                if (NumS1 >= 2)
                {
                    CompleteS1 = true;
                }
            }

            yield return new WaitUntil(() => CompleteS1);
            CompleteS1 = false;
            yield return new WaitForSeconds(1f);

            transform.DOPause();

            BS = BossStates.Attack;

            transform.DOMove(Vector3.up * 3f, 1);

            yield return new WaitForSeconds(1f);

            AnimSpine.state.SetAnimation(0, "skill 2 Start", false);

            yield return new WaitForSeconds(0.5f);

            AnimSpine.state.SetAnimation(0, "skill 2 Loop", true);

            yield return new WaitForSeconds(0.6f);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(-2f, -0f), Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.Sumon);
            yield return new WaitForSeconds(0.5f);

            PoolManagerController.Enemy.Spawn(SuperMan.gameObject, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Enemy.Spawn(BatMan.gameObject, new Vector3(-2f, -0f), Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.Sumon);

            AnimSpine.state.SetAnimation(0, "idle", true);

            BS = BossStates.None;

            yield return new WaitForSeconds(1f);

            StartCoroutine(CreateShield(0.7f));
            yield return new WaitUntil(() => CompleteS3);
            yield return new WaitForSeconds(1f);
        }
        #endregion

        #region HP = 70
        // Band for ratios in [0.6, 0.7). Same cycle, and the shield threshold is 0.6.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.6f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.7f)
        {
            CompleteS2 = false;
            CompleteS3 = false;

            int NumS1 = 0;
            while (NumS1 < 2)
            {
                AnimSpine.state.SetAnimation(0, "skill 1", false);

                yield return new WaitForSeconds(0.6f);

                CreateBullet();

                yield return new WaitForSeconds(0.5f);

                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(1f);
                NumS1++;
                if (NumS1 >= 2)
                {
                    CompleteS1 = true;
                }
            }

            yield return new WaitUntil(() => CompleteS1);
            CompleteS1 = false;
            yield return new WaitForSeconds(1f);

            transform.DOPause();

            BS = BossStates.Attack;

            transform.DOMove(Vector3.up * 3f, 1f);

            yield return new WaitForSeconds(1f);

            AnimSpine.state.SetAnimation(0, "skill 2 Start", false);

            yield return new WaitForSeconds(0.5f);

            AnimSpine.state.SetAnimation(0, "skill 2 Loop", true);

            yield return new WaitForSeconds(0.6f);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(-2f, -0f), Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.Sumon);
            yield return new WaitForSeconds(0.5f);

            PoolManagerController.Enemy.Spawn(SuperMan.gameObject, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Enemy.Spawn(BatMan.gameObject, new Vector3(-2f, -0f), Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.Sumon);

            AnimSpine.state.SetAnimation(0, "idle", true);

            BS = BossStates.None;

            yield return new WaitForSeconds(1f);

            StartCoroutine(CreateShield(0.6f));
            yield return new WaitUntil(() => CompleteS3);
            yield return new WaitForSeconds(1f);
        }
        #endregion

        #region HP = 60
        // Band for ratios in [0.5, 0.6). Same cycle, and the shield threshold is 0.5.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.5f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.6f)
        {
            CompleteS2 = false;
            CompleteS3 = false;
            int NumS1 = 0;
            while (NumS1 < 2)
            {
                AnimSpine.state.SetAnimation(0, "skill 1", false);

                yield return new WaitForSeconds(0.6f);

                CreateBullet();

                yield return new WaitForSeconds(0.5f);

                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(1f);
                NumS1++;
                if (NumS1 >= 2)
                {
                    CompleteS1 = true;
                }
            }

            yield return new WaitUntil(() => CompleteS1);
            CompleteS1 = false;
            yield return new WaitForSeconds(1f);

            transform.DOPause();

            BS = BossStates.Attack;

            transform.DOMove(Vector3.up * 3f, 1);

            yield return new WaitForSeconds(1f);

            AnimSpine.state.SetAnimation(0, "skill 2 Start", false);

            yield return new WaitForSeconds(0.5f);

            AnimSpine.state.SetAnimation(0, "skill 2 Loop", true);

            yield return new WaitForSeconds(0.6f);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(-2f, -0f), Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.Sumon);
            yield return new WaitForSeconds(0.5f);

            PoolManagerController.Enemy.Spawn(SuperMan.gameObject, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Enemy.Spawn(BatMan.gameObject, new Vector3(-2f, -0f), Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.Sumon);

            AnimSpine.state.SetAnimation(0, "idle", true);

            BS = BossStates.None

            ;
            yield return new WaitForSeconds(1f);

            StartCoroutine(CreateShield(0.5f));
            yield return new WaitUntil(() => CompleteS3);

            yield return new WaitForSeconds(1f);
        }
        #endregion

        #region HP = 50
        // Band for ratios in [0.4, 0.5). Same cycle, and the shield threshold is 0.4.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.4f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.5f)
        {
            CompleteS2 = false;
            CompleteS3 = false;
            int NumS1 = 0;
            while (NumS1 < 2)
            {
                AnimSpine.state.SetAnimation(0, "skill 1", false);

                yield return new WaitForSeconds(0.6f);

                CreateBullet();

                yield return new WaitForSeconds(0.5f);

                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(1f);
                NumS1++;
                if (NumS1 >= 2)
                {
                    CompleteS1 = true;
                }
            }

            yield return new WaitUntil(() => CompleteS1);
            CompleteS1 = false;
            yield return new WaitForSeconds(1f);

            transform.DOPause();

            BS = BossStates.Attack;

            transform.DOMove(Vector3.up * 3f, 1f);

            yield return new WaitForSeconds(1f);

            AnimSpine.state.SetAnimation(0, "skill 2 Start", false);

            yield return new WaitForSeconds(0.5f);

            AnimSpine.state.SetAnimation(0, "skill 2 Loop", true);

            yield return new WaitForSeconds(0.6f);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(-2f, -0f), Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.Sumon);
            yield return new WaitForSeconds(0.5f);

            PoolManagerController.Enemy.Spawn(SuperMan.gameObject, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Enemy.Spawn(BatMan.gameObject, new Vector3(-2f, -0f), Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.Sumon);

            AnimSpine.state.SetAnimation(0, "idle", true);

            BS = BossStates.None;

            yield return new WaitForSeconds(1f);

            StartCoroutine(CreateShield(0.4f));
            yield return new WaitUntil(() => CompleteS3);
            yield return new WaitForSeconds(1f);
        }
        #endregion

        #region HP = 40
        // Band for ratios in [0.3, 0.4). From here down the summon steps play no Sumon sound. The
        // shield threshold is 0.3.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.3f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.4f)
        {
            CompleteS2 = false;
            CompleteS3 = false;
            int NumS1 = 0;
            while (NumS1 < 2)
            {
                AnimSpine.state.SetAnimation(0, "skill 1", false);

                yield return new WaitForSeconds(0.6f);

                CreateBullet();

                yield return new WaitForSeconds(0.5f);

                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(1f);
                NumS1++;
                if (NumS1 >= 2)
                {
                    CompleteS1 = true;
                }
            }

            yield return new WaitUntil(() => CompleteS1);
            CompleteS1 = false;
            yield return new WaitForSeconds(1f);

            transform.DOPause();

            BS = BossStates.Attack;

            transform.DOMove(Vector3.up * 3f, 1);

            yield return new WaitForSeconds(1f);

            AnimSpine.state.SetAnimation(0, "skill 2 Start", false);

            yield return new WaitForSeconds(0.5f);

            AnimSpine.state.SetAnimation(0, "skill 2 Loop", true);

            yield return new WaitForSeconds(0.6f);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(-2f, -0f), Quaternion.identity);
            // No sound call before the minions in this band, unlike the bands above.
            yield return new WaitForSeconds(0.5f);

            PoolManagerController.Enemy.Spawn(SuperMan.gameObject, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Enemy.Spawn(BatMan.gameObject, new Vector3(-2f, -0f), Quaternion.identity);

            AnimSpine.state.SetAnimation(0, "idle", true);

            BS = BossStates.None;

            yield return new WaitForSeconds(1f);
            StartCoroutine(CreateShield(0.3f));
            yield return new WaitUntil(() => CompleteS3);
            yield return new WaitForSeconds(1f);
        }
        #endregion

        #region HP = 30
        // Band for ratios in [0.2, 0.3). Same silent summon, and the shield threshold is 0.2.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.2f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.3f)
        {
            CompleteS2 = false;
            CompleteS3 = false;
            int NumS1 = 0;
            while (NumS1 < 2)
            {
                AnimSpine.state.SetAnimation(0, "skill 1", false);

                yield return new WaitForSeconds(0.6f);

                CreateBullet();

                yield return new WaitForSeconds(0.5f);

                AnimSpine.state.SetAnimation(0, "idle", true);

                yield return new WaitForSeconds(1f);
                NumS1++;
                if (NumS1 >= 2)
                {
                    CompleteS1 = true;
                }
            }

            yield return new WaitUntil(() => CompleteS1);
            CompleteS1 = false;
            yield return new WaitForSeconds(1f);

            transform.DOPause();

            BS = BossStates.Attack;

            transform.DOMove(Vector3.up * 3f, 1f);

            yield return new WaitForSeconds(1f);

            AnimSpine.state.SetAnimation(0, "skill 2 Start", false);

            yield return new WaitForSeconds(0.5f);

            AnimSpine.state.SetAnimation(0, "skill 2 Loop", true);

            yield return new WaitForSeconds(0.6f);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(-2f, -0f), Quaternion.identity);
            yield return new WaitForSeconds(0.5f);

            PoolManagerController.Enemy.Spawn(SuperMan.gameObject, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Enemy.Spawn(BatMan.gameObject, new Vector3(-2f, -0f), Quaternion.identity);

            AnimSpine.state.SetAnimation(0, "idle", true);

            BS = BossStates.None

            ;
            yield return new WaitForSeconds(1f);

            StartCoroutine(CreateShield(0.2f));
            yield return new WaitUntil(() => CompleteS3);

            yield return new WaitForSeconds(1f);
        }
        #endregion

        #region HP = 20
        // Band for ratios in [0.1, 0.2). Same silent summon, and the shield threshold is 0.1.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.1f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.2f)
        {
            CompleteS2 = false;
            CompleteS3 = false;
            int NumS1 = 0;
            while (NumS1 < 2)
            {
                AnimSpine.state.SetAnimation(0, "skill 1", false);

                yield return new WaitForSeconds(0.6f);

                CreateBullet();

                yield return new WaitForSeconds(0.5f);

                AnimSpine.state.SetAnimation(0, "idle", true);

                yield return new WaitForSeconds(1f);
                NumS1++;
                if (NumS1 >= 2)
                {
                    CompleteS1 = true;
                }
            }

            yield return new WaitUntil(() => CompleteS1);
            CompleteS1 = false;
            yield return new WaitForSeconds(1f);

            transform.DOPause();

            BS = BossStates.Attack;

            transform.DOMove(Vector3.up * 3f, 1f);

            yield return new WaitForSeconds(1f);

            AnimSpine.state.SetAnimation(0, "skill 2 Start", false);

            yield return new WaitForSeconds(0.5f);

            AnimSpine.state.SetAnimation(0, "skill 2 Loop", true);

            yield return new WaitForSeconds(0.6f);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(-2f, -0f), Quaternion.identity);
            yield return new WaitForSeconds(0.5f);

            PoolManagerController.Enemy.Spawn(SuperMan.gameObject, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Enemy.Spawn(BatMan.gameObject, new Vector3(-2f, -0f), Quaternion.identity);

            AnimSpine.state.SetAnimation(0, "idle", true);

            BS = BossStates.None

            ;
            yield return new WaitForSeconds(1f);

            StartCoroutine(CreateShield(0.1f));
            yield return new WaitUntil(() => CompleteS3);

            yield return new WaitForSeconds(1f);
        }
        #endregion

        #region HP = 10
        // Last band, for ratios in [0.01, 0.1). When the ratio falls below 0.01 this loop exits,
        // and with it the whole Attack coroutine.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.01f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.1f)
        {
            CompleteS2 = false;
            CompleteS3 = false;
            int NumS1 = 0;
            while (NumS1 < 2)
            {
                AnimSpine.state.SetAnimation(0, "skill 1", false);

                yield return new WaitForSeconds(0.6f);

                CreateBullet();

                yield return new WaitForSeconds(0.5f);

                AnimSpine.state.SetAnimation(0, "idle", true);

                yield return new WaitForSeconds(1f);
                NumS1++;
                if (NumS1 >= 2)
                {
                    CompleteS1 = true;
                }
            }

            yield return new WaitUntil(() => CompleteS1);
            CompleteS1 = false;
            yield return new WaitForSeconds(1f);

            transform.DOPause();

            BS = BossStates.Attack;

            transform.DOMove(Vector3.up * 3f, 1f);

            yield return new WaitForSeconds(1f);

            AnimSpine.state.SetAnimation(0, "skill 2 Start", false);

            yield return new WaitForSeconds(0.5f);

            AnimSpine.state.SetAnimation(0, "skill 2 Loop", true);

            yield return new WaitForSeconds(0.6f);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Effect.Spawn(FxSpawnMiniBoss, new Vector3(-2f, -0f), Quaternion.identity);
            yield return new WaitForSeconds(0.5f);

            PoolManagerController.Enemy.Spawn(SuperMan.gameObject, new Vector3(2f, -0f), Quaternion.identity);
            PoolManagerController.Enemy.Spawn(BatMan.gameObject, new Vector3(-2f, -0f), Quaternion.identity);

            AnimSpine.state.SetAnimation(0, "idle", true);

            BS = BossStates.None

            ;
            yield return new WaitForSeconds(1f);

            // The threshold here is 0.05 rather than the band's lower edge of 0.01. A ratio of
            // 0.08, for example, skips the shield phase, and 0.04 runs it.
            StartCoroutine(CreateShield(0.05f));
            yield return new WaitUntil(() => CompleteS3);

            yield return new WaitForSeconds(1f);
        }
        #endregion
    }
    /// <summary>
    /// Fires a full ring of six bullets from the boss position, at 0, 60, 120, 180, 240 and 300
    /// degrees. It plays the shoot sound once per bullet, so each ring plays six sounds.
    /// </summary>
    void CreateBulletSkill2(GameObject _bullet, bool isParent)
    {
        float angle = 0;
        for (int i = 0; i < 6; i++)
        {
            Transform bulletClone = PoolManagerController.Bullet.Spawn(_bullet, transform.position, Quaternion.Euler(0f, 0f, angle));
            SoundController.PlaySoundEffect(SoundController.Instance.BossShoot);
            if (isParent)
            {
                // When asked, the bullet becomes a child of the boss, so it moves with the boss
                // instead of staying in world space.
                bulletClone.transform.SetParent(transform);
            }
            angle += 60f;
        }
    }
    /// <summary>
    /// Fires one skill 1 volley of five B4S1 bullets at -20, -10, 0, 10 and 20 degrees around the z
    /// axis, from the boss position.
    /// </summary>
    void CreateBullet()
    {
        // Starting at -20 and adding 10 five times gives a fan centred on 0 degrees, meaning
        // straight along the prefab's own facing.
        float angle = -20f;
        for (int i = 0; i < 5; i++)
        {
            SoundController.PlaySoundEffect(SoundController.Instance.BossShoot);
            PoolManagerController.Bullet.Spawn(B4S1.gameObject, transform.position, Quaternion.Euler(0f, 0f, angle));
            angle += 10;
        }
    }
    /// <summary>
    /// Shield-and-burst phase for one cycle. Whichever path it takes, it sets CompleteS3, because
    /// Attack waits on that flag. The full path takes 0.5 + 2.2 + 3 × 1.8 = 8.1 s.
    /// </summary>
    IEnumerator CreateShield(float _health)
    {
        // The phase only runs once the ratio is at or below the given threshold. Above it, the
        // else branch just marks the cycle done.
        if (HealthBoss.CurrentHealth / HealthBoss.MaxHealth <= _health)
        {
            AnimSpine.state.SetAnimation(0, "skill 3 Start", false);
            // Pauses any tweens on the boss so it holds still while casting. BS stays Attack until
            // CreateShield(ShieldMaskBoss) resets it 1 s later.
            transform.DOPause();
            BS = BossStates.Attack;
            yield return new WaitForSeconds(0.5f);
            // The shield runs in a separate coroutine, in parallel with the bursts below. It is
            // despawned 6 s after this call, at 6.5 s into the phase, so before the third burst
            // round ends.
            StartCoroutine(CreateShield(ShieldMask));
            AnimSpine.state.SetAnimation(0, "skill 3 Loop", true);
            // Pause before the first burst round while the loop animation plays.
            yield return new WaitForSeconds(2.2f);
            int NumSkill3 = 0;
            // Three rounds of 1.8 s each: warning lines, 0.3 s later a ring of six bullets along
            // the same angles, then 1.5 s of recovery.
            while (NumSkill3 < 3)
            {
                int angleLine = 0;
                // Six warning effects at 0 to 300 degrees in 60 degree steps, matching the angles
                // CreateBulletSkill2 fires at. This shows the player where the burst will go.
                for (int i = 0; i < 6; i++)
                {
                    Transform lineClone = PoolManagerController.Effect.Spawn(LineWarning, transform.position, Quaternion.Euler(0f, 0f, angleLine));
                    lineClone.transform.SetParent(transform);
                    angleLine += 60;
                }
                yield return new WaitForSeconds(0.3f);
                // The bullet type follows the player's type. A typePlayer value outside S1 to S6
                // gives no bullets, but the round still plays out and counts.
                switch (PlayerScript.typePlayer)
                {
                    case TypePlayer.S1:
                        CreateBulletSkill2(BS1, false);
                        break;
                    case TypePlayer.S2:
                        CreateBulletSkill2(BS2, false);
                        break;
                    case TypePlayer.S3:
                        CreateBulletSkill2(BS3, false);
                        break;
                    case TypePlayer.S4:
                        // Only for S4 are the burst bullets parented to the boss.
                        CreateBulletSkill2(BS4, true);
                        break;
                    case TypePlayer.S5:
                        CreateBulletSkill2(BS5, false);
                        break;
                    case TypePlayer.S6:
                        CreateBulletSkill2(BS6, false);
                        break;
                }

                // NumSkill3 counts finished rounds. After the third, the animation goes back to
                // idle and leftover warnings are cleared before Attack is released.
                yield return new WaitForSeconds(1.5f);
                NumSkill3++;
                if (NumSkill3 >= 3)
                {
                    AnimSpine.state.SetAnimation(0, "idle", true);
                    // Clears all active warnings in the scene at once, by despawning their parent
                    // transforms from the Effect pool.
                    WarningB2[] warningB2s = FindObjectsOfType<WarningB2>();
                    if (warningB2s != null && warningB2s.Length > 0)
                    {
                        foreach (WarningB2 warning in warningB2s)
                        {
                            if (warning.gameObject.activeInHierarchy)
                            {
                                PoolManagerController.Effect.Despawn(warning.transform.parent);
                            }
                        }
                    }
                    // Releases the WaitUntil in Attack. This is set last, so the warnings are
                    // already gone when the next cycle begins.
                    CompleteS3 = true;
                }
            }
        }
        else
        {
            // Health is still above the threshold, so the cycle completes without a shield phase.
            CompleteS3 = true;
        }

    }
    /// <summary>
    /// Spawns a shield above the boss for 6 s. It also sets BS back to None after 1 s, which ends
    /// the Attack state set by CreateShield(float).
    /// </summary>
    IEnumerator CreateShield(ShieldMaskBoss _shield)
    {
        // The colours are written to the passed object before it is spawned from, not to the
        // spawned copy.
        _shield.Sprite.color = ColorManager.Instance.ColorShieldB4;
        _shield.SpriteCol.color = Color.yellow;
        // Placed 0.8 units above the boss and parented to it, so it stays over the boss while the
        // boss moves.
        Transform shieldClone = PoolManagerController.Bullet.Spawn(_shield.gameObject, new Vector3(transform.position.x, transform.position.y + 0.8f), Quaternion.identity);
        shieldClone.transform.SetParent(transform);
        yield return new WaitForSeconds(1f);
        BS = BossStates.None;
        // 1 s plus 5 s gives the shield a 6 s life from spawn.
        yield return new WaitForSeconds(5f);
        // The shield may already have been despawned in the meantime, for example by the cleanup
        // in OnEnable, so it is only despawned if the pool still has it.
        if (PoolManagerController.Bullet.IsSpawned(shieldClone.transform))
        {
            PoolManagerController.Bullet.Despawn(shieldClone.transform);
        }
    }

    /// <summary>
    /// On death, records the achievement, spawns the death effect at the boss, signals level
    /// completion and returns the boss to the Enemy pool.
    /// </summary>
    public override void OnDead()
    {
        base.OnDead();
        // Slot 4 of ArrayAchievements counts kills of this boss, one per OnDead call.
        GameData.DataAchievements.ArrayAchievements[4]++;

        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Boss_Die, transform.position, Quaternion.identity);
        // Posts OnLevelComplete before the boss is despawned, so listeners run while the boss is
        // still in the scene.
        this.PostEvent(EventID.OnLevelComplete);
        // Despawns only if the Enemy pool owns this transform, so a boss placed directly in the
        // scene stays where it is.
        if (PoolManagerController.Enemy.IsSpawned(transform))
        {
            PoolManagerController.Enemy.Despawn(transform);
        }
    }

    /// <summary>
    /// Resets the Spine track to the looping idle animation, so a pooled boss enabled again does
    /// not resume a skill animation.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        AnimSpine.state.SetAnimation(0, "idle", true);
    }
}
