/*
 * Runs a three-attack boss fight as one long coroutine, split into health bands at 0.8, 0.6, 0.4
 * and 0.2 of maximum health. Each pass through a band does the same steps. First the boss throws
 * and recalls a volley of B3Skill1 projectiles. Then it centres, spawns a B3S2 object and
 * descends. Update watches that object and sets s2Complete when it has been slid away. If health
 * has dropped below the band's floor, the boss runs the four-mace Skill3 sequence, which sets
 * s3Complete when done. Player death, revival, defeat, game over and disable each tear down
 * whatever pooled objects and tweens the running step left behind.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class B3 : Boss
{
    /// <summary>
    /// Prefab spawned into the bullet pool at each second step of a band; the spawned instance is
    /// kept in BuaThor.
    /// </summary>
    public B3Skill2 B3S2;
    /// <summary>
    /// Set true at the end of each projectile volley and by DespawnObjSkill1. Nothing here sets it
    /// back to false, so after the first volley the WaitUntil on it passes at once.
    /// </summary>
    private bool s1Complete;
    /// <summary>
    /// Set only by Update's completion callback once BuaThor has been slid off and despawned.
    /// Attack resets it at the top of each band pass and then blocks on it.
    /// </summary>
    private bool s2Complete;
    /// <summary>
    /// Arms Update's polling of BuaThor. It is set when the boss finishes its downward move or when
    /// the player dies, and cleared by Update as soon as the slide-off starts, so that block fires
    /// once per arming.
    /// </summary>
    private bool s2Complete2;
    /// <summary>
    /// Set by the final tween of Skill3. Attack resets it each pass and waits on it only when the
    /// mace sequence was started.
    /// </summary>
    private bool s3Complete;
    /// <summary>
    /// Most recent B3S2 instance. It stays referenced after being despawned, so the null checks
    /// elsewhere do not show whether it is still live; the activeInHierarchy and IsSpawned checks
    /// cover that.
    /// </summary>
    private GameObject BuaThor;
    public GameObject Lighting;
    public GameObject Lighting2;
    /// <summary>
    /// Pooled warning line shown along each mace's aim before its lightning fires in Skill3.
    /// </summary>
    public GameObject LineWarning;
    [Space(10)]
    public Transform PosFireLU;
    public Transform PosFireLD;

    public Transform PosFireRU;
    public Transform PosFireRD;
    [Space(10)]
    public Transform PosFireBua;
    /// <summary>
    /// Indexed directly as 0 to 3 throughout, so at least four entries are required. The order must
    /// match the LU, LD, RU, RD positions the maces are sent to.
    /// </summary>
    [SerializeField] List<GameObject> Maces;
    [Space(10)]
    [SerializeField] Transform posLU;
    [SerializeField] Transform posRU;
    [SerializeField] Transform posLD;
    [SerializeField] Transform posRD;
    Vector3 PosMace1;
    Vector3 PosMace2;
    /// <summary>
    /// Handle to the running Skill3 so OnPlayerDie can stop it part way.
    /// </summary>
    Coroutine CRTSkill3;
    /// <summary>
    /// Projectiles from the current volley. Attack adds to it, and DespawnObjSkill1, DeActiveSkill1
    /// and OnDead empty it.
    /// </summary>
    private List<B3Skill1> ListObjSkill1 = new List<B3Skill1>();
    /// <summary>
    /// Entrance: plays two Lighting2 effects high above the arena with thunder, then clears any
    /// active LightingB3 objects. The maces are hidden after base setup so they only appear when a
    /// mace sequence activates them.
    /// </summary>
    public override void OnEnable()
    {
        PoolManagerController.Effect.Spawn(Lighting2, new Vector3(-3, 8), Quaternion.identity);
        PoolManagerController.Effect.Spawn(Lighting2, new Vector3(3, 8), Quaternion.identity);
        SoundController.PlaySoundEffect(SoundController.Instance.ThunderStom);

        // Only objects still active in the hierarchy are despawned, so ones already inactive are
        // not handed back to the pool a second time.
        LightingB3[] _listEff = FindObjectsOfType<LightingB3>();
        if (_listEff != null)
        {
            foreach (var item in _listEff)
            {
                if (item.gameObject.activeInHierarchy)
                {
                    PoolManagerController.Effect.Despawn(item.transform);
                }
            }
        }
        base.OnEnable();
        ActiveMace(false);
    }
    /// <summary>
    /// Each while loop is one health band, and the bands are visited only in falling order. If
    /// health drops past two floors in one pass, the loop for the skipped band fails its condition
    /// and is passed over. For example, with MaxHealth 1000 and CurrentHealth 850 the ratio is 0.85
    /// and the first loop runs. If health falls to 550 during that pass, the first loop exits, the
    /// second fails because 0.55 &lt; 0.6, and the third takes over. The coroutine ends if no
    /// remaining band's condition holds when it is reached.
    /// </summary>
    public override IEnumerator Attack()
    {
        // Ratio at or above 0.8. This is the only band that plays the SwordSpin, HamerSpin and
        // arrival thunder sounds. The later bands repeat the same steps without them.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.8f)
        {
            // s1Complete is not reset here. Only s2Complete and s3Complete gate later waits in
            // this pass.
            s2Complete = false;
            s3Complete = false;
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.4f);
            // The outer loop runs exactly once, with i equal to 0.
            for (int i = 0; i < 1; i++)
            {
                // Four throws, each taking 0.3 + 0.8 = 1.1 s, so a volley lasts about 4.4 s before
                // the recall.
                for (int j = 0; j < 4; j++)
                {
                    AnimSpine.state.SetAnimation(0, "skill1", false);
                    var _skill1 = PoolManagerController.Bullet.Spawn(BulletManager.Instance.B3S1.gameObject, this.transform.position, Quaternion.identity).GetComponent<B3Skill1>();
                    SoundController.PlaySoundEffect(SoundController.Instance.SwordSpin);
                    // The player's position is read after the 0.3 s pause, so each throw aims
                    // where the player is at that moment, not at spawn time.
                    yield return new WaitForSeconds(0.3f);
                    _skill1.MoveTarget(Player.transform.position, 1.5f);
                    ListObjSkill1.Add(_skill1);
                    yield return new WaitForSeconds(0.8f);
                }
                AnimSpine.state.SetAnimation(0, "idle", true);
                // Random pause of 1 to 1.5 s lets the thrown projectiles travel before they are
                // recalled.
                yield return new WaitForSeconds(Random.Range(1f, 1.5f));
                // Each recalled projectile gets DespawnObjSkill1 as its MoveTarget callback. Boss
                // tweens are paused first so the recall target, the boss position, is fixed while
                // they fly back.
                for (int j = 0; j < ListObjSkill1.Count; j++)
                {
                    transform.DOPause();
                    BS = BossStates.Attack;
                    ListObjSkill1[j].MoveTarget(this.transform.position, 0.5f, DespawnObjSkill1);
                }
                yield return new WaitForSeconds(0.5f);

                // With i fixed at 0 this test always passes, so s1Complete becomes true 0.5 s
                // after the recall whether or not DespawnObjSkill1 has run yet.
                if (i >= 0)
                {
                    s1Complete = true;
                }
            }

            yield return new WaitUntil(() => s1Complete);
            yield return new WaitForSeconds(0.8f);
            BS = BossStates.Attack;
            transform.DOPause();
            // The lightning and animation start only when the one-second slide to x = 0 completes.
            transform.DOMoveX(0, 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                SoundController.PlaySoundEffect(SoundController.Instance.ThunderStom);
                AnimSpine.state.SetAnimation(0, "skill3Start", false);
                PoolManagerController.Effect.Spawn(Lighting, new Vector3(-3, 8), Quaternion.identity);
                PoolManagerController.Effect.Spawn(Lighting, new Vector3(3, 8), Quaternion.identity);
            });
            // 1.2 s is longer than the 1 s slide, so the B3S2 object spawns after the boss has
            // reached the centre.
            yield return new WaitForSeconds(1.2f);
            // Spawned at the boss position; its movement is driven by B3S2 itself, not by this
            // coroutine.
            BuaThor = PoolManagerController.Bullet.Spawn(B3S2.gameObject, this.transform.position, Quaternion.identity).gameObject;
            SoundController.PlaySoundEffect(SoundController.Instance.HamerSpin);
            yield return new WaitForSeconds(1f);
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(1f);

            // Three-second linear descent of the boss to y = -2.8. Its completion arms Update's
            // check on BuaThor.
            transform.DOMoveY(-2.8f, 3).SetEase(Ease.Linear).OnComplete(() =>
            {
                s2Complete2 = true;
            });
            // Blocks until Update sees BuaThor at x >= 0 and y <= -5.7 and finishes sliding it
            // out. If it never reaches that spot, this pass stays here.
            yield return new WaitUntil(() => s2Complete);
            // The mace sequence runs only once health has fallen below this band's floor.
            // Otherwise the loop repeats after a one-second pause.
            if (HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.8f)
            {
                BS = BossStates.Attack;
                transform.DOPause();
                // The maces are switched on only when the boss has arrived at (0, 3, 0), so they
                // appear at its new position.
                transform.DOMove(Vector3.up * 3, 1f).OnComplete(() =>
                {
                    ActiveMace(true);
                });
                yield return new WaitForSeconds(1);
                AnimSpine.state.SetAnimation(0, "skill3Start", false);
                // The upper pair launches first. Each mace moves for 0.5 s and then straightens to
                // zero rotation over 0.2 s.
                Maces[0].transform.DOMove(posLU.position, 0.5f).OnComplete(() =>
                {
                    Maces[0].transform.DORotate(Vector3.zero, 0.2f);
                });
                Maces[2].transform.DOMove(posRU.position, 0.5f).OnComplete(() =>
                {
                    Maces[2].transform.DORotate(Vector3.zero, 0.2f);
                });

                // Staggers the lower pair 0.15 s behind the upper pair.
                yield return new WaitForSeconds(0.15f);

                Maces[1].transform.DOMove(posLD.position, 0.5f).OnComplete(() =>
                {
                    Maces[1].transform.DORotate(Vector3.zero, 0.2f);
                });
                Maces[3].transform.DOMove(posRD.position, 0.5f).OnComplete(() =>
                {
                    Maces[3].transform.DORotate(Vector3.zero, 0.2f);
                });

                // Lower pair finishes at 0.15 + 0.5 + 0.2 = 0.85 s after the upper launch, and
                // 0.15 + 0.7 = 0.85 s have passed here, so every mace is in place before idling.
                yield return new WaitForSeconds(0.7f);
                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(0.5f);

                // Started as a separate coroutine so OnPlayerDie can stop it through CRTSkill3
                // without stopping Attack.
                CRTSkill3 = StartCoroutine(Skill3());
                yield return new WaitUntil(() => s3Complete);
            }

            // The band condition is rechecked after this pause. If health crossed the floor, the
            // mace sequence just ran and the next band takes over.
            yield return new WaitForSeconds(1f);
        }

        // Ratio in [0.6, 0.8). Same steps as the first band, without the three extra sounds.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.6f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.8f)
        {
            s2Complete = false;
            s3Complete = false;
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 1; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    AnimSpine.state.SetAnimation(0, "skill1", false);
                    var _skill1 = PoolManagerController.Bullet.Spawn(BulletManager.Instance.B3S1.gameObject, this.transform.position, Quaternion.identity).GetComponent<B3Skill1>();
                    yield return new WaitForSeconds(0.3f);
                    _skill1.MoveTarget(Player.transform.position, 1.5f);
                    ListObjSkill1.Add(_skill1);
                    yield return new WaitForSeconds(0.8f);
                }
                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(Random.Range(1f, 1.5f));
                for (int j = 0; j < ListObjSkill1.Count; j++)
                {
                    transform.DOPause();
                    BS = BossStates.Attack;
                    ListObjSkill1[j].MoveTarget(this.transform.position, 0.5f, DespawnObjSkill1);
                }
                yield return new WaitForSeconds(0.5f);

                if (i >= 0)
                {
                    s1Complete = true;
                }
            }

            yield return new WaitUntil(() => s1Complete);
            yield return new WaitForSeconds(0.8f);
            BS = BossStates.Attack;
            transform.DOPause();
            transform.DOMoveX(0, 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                AnimSpine.state.SetAnimation(0, "skill3Start", false);
                PoolManagerController.Effect.Spawn(Lighting, new Vector3(-3, 8), Quaternion.identity);
                PoolManagerController.Effect.Spawn(Lighting, new Vector3(3, 8), Quaternion.identity);
            });
            yield return new WaitForSeconds(1.2f);
            BuaThor = PoolManagerController.Bullet.Spawn(B3S2.gameObject, this.transform.position, Quaternion.identity).gameObject;
            yield return new WaitForSeconds(1f);
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(1f);

            transform.DOMoveY(-2.8f, 3).SetEase(Ease.Linear).OnComplete(() =>
            {
                s2Complete2 = true;
            });
            yield return new WaitUntil(() => s2Complete);
            // Mace sequence runs here once the ratio drops below 0.6.
            if (HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.6f)
            {
                BS = BossStates.Attack;
                transform.DOPause();
                transform.DOMove(Vector3.up * 3, 1f).OnComplete(() =>
                {
                    ActiveMace(true);
                });
                yield return new WaitForSeconds(1);
                AnimSpine.state.SetAnimation(0, "skill3Start", false);
                Maces[0].transform.DOMove(posLU.position, 0.5f).OnComplete(() =>
                {
                    Maces[0].transform.DORotate(Vector3.zero, 0.2f);
                });
                Maces[2].transform.DOMove(posRU.position, 0.5f).OnComplete(() =>
                {
                    Maces[2].transform.DORotate(Vector3.zero, 0.2f);
                });

                yield return new WaitForSeconds(0.15f);

                Maces[1].transform.DOMove(posLD.position, 0.5f).OnComplete(() =>
                {
                    Maces[1].transform.DORotate(Vector3.zero, 0.2f);
                });
                Maces[3].transform.DOMove(posRD.position, 0.5f).OnComplete(() =>
                {
                    Maces[3].transform.DORotate(Vector3.zero, 0.2f);
                });

                yield return new WaitForSeconds(0.7f);
                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(0.5f);

                CRTSkill3 = StartCoroutine(Skill3());
                yield return new WaitUntil(() => s3Complete);
            }
            yield return new WaitForSeconds(1f);
        }

        // Ratio in [0.4, 0.6). Same steps, with the mace sequence gated at 0.4.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.4f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.6f)
        {
            s2Complete = false;
            s3Complete = false;
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 1; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    AnimSpine.state.SetAnimation(0, "skill1", false);
                    var _skill1 = PoolManagerController.Bullet.Spawn(BulletManager.Instance.B3S1.gameObject, this.transform.position, Quaternion.identity).GetComponent<B3Skill1>();
                    yield return new WaitForSeconds(0.3f);
                    _skill1.MoveTarget(Player.transform.position, 1.5f);
                    ListObjSkill1.Add(_skill1);
                    yield return new WaitForSeconds(0.8f);
                }
                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(Random.Range(1f, 1.5f));
                for (int j = 0; j < ListObjSkill1.Count; j++)
                {
                    transform.DOPause();
                    BS = BossStates.Attack;
                    ListObjSkill1[j].MoveTarget(this.transform.position, 0.5f, DespawnObjSkill1);
                }
                yield return new WaitForSeconds(0.5f);

                if (i >= 0)
                {
                    s1Complete = true;
                }
            }

            yield return new WaitUntil(() => s1Complete);
            yield return new WaitForSeconds(0.8f);
            BS = BossStates.Attack;
            transform.DOPause();
            transform.DOMoveX(0, 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                AnimSpine.state.SetAnimation(0, "skill3Start", false);
                PoolManagerController.Effect.Spawn(Lighting, new Vector3(-3, 8), Quaternion.identity);
                PoolManagerController.Effect.Spawn(Lighting, new Vector3(3, 8), Quaternion.identity);
            });
            yield return new WaitForSeconds(1.2f);
            BuaThor = PoolManagerController.Bullet.Spawn(B3S2.gameObject, this.transform.position, Quaternion.identity).gameObject;
            yield return new WaitForSeconds(1f);
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(1f);

            transform.DOMoveY(-2.8f, 3).SetEase(Ease.Linear).OnComplete(() =>
            {
                s2Complete2 = true;
            });
            yield return new WaitUntil(() => s2Complete);
            if (HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.4f)
            {
                BS = BossStates.Attack;
                transform.DOPause();
                transform.DOMove(Vector3.up * 3, 1f).OnComplete(() =>
                {
                    ActiveMace(true);
                });
                yield return new WaitForSeconds(1f);
                AnimSpine.state.SetAnimation(0, "skill3Start", false);
                Maces[0].transform.DOMove(posLU.position, 0.5f).OnComplete(() =>
                {
                    Maces[0].transform.DORotate(Vector3.zero, 0.2f);
                });
                Maces[2].transform.DOMove(posRU.position, 0.5f).OnComplete(() =>
                {
                    Maces[2].transform.DORotate(Vector3.zero, 0.2f);
                });

                yield return new WaitForSeconds(0.15f);

                Maces[1].transform.DOMove(posLD.position, 0.5f).OnComplete(() =>
                {
                    Maces[1].transform.DORotate(Vector3.zero, 0.2f);
                });
                Maces[3].transform.DOMove(posRD.position, 0.5f).OnComplete(() =>
                {
                    Maces[3].transform.DORotate(Vector3.zero, 0.2f);
                });

                yield return new WaitForSeconds(0.7f);
                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(0.5f);

                CRTSkill3 = StartCoroutine(Skill3());
                yield return new WaitUntil(() => s3Complete);
            }
            yield return new WaitForSeconds(1f);
        }

        // Ratio in [0.2, 0.4). Same steps, with the mace sequence gated at 0.2.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.2f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.4f)
        {
            s2Complete = false;
            s3Complete = false;
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 1; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    AnimSpine.state.SetAnimation(0, "skill1", false);
                    var _skill1 = PoolManagerController.Bullet.Spawn(BulletManager.Instance.B3S1.gameObject, this.transform.position, Quaternion.identity).GetComponent<B3Skill1>();
                    yield return new WaitForSeconds(0.3f);
                    _skill1.MoveTarget(Player.transform.position, 1.5f);
                    ListObjSkill1.Add(_skill1);
                    yield return new WaitForSeconds(0.8f);
                }
                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(Random.Range(1f, 1.5f));
                for (int j = 0; j < ListObjSkill1.Count; j++)
                {
                    transform.DOPause();
                    BS = BossStates.Attack;
                    ListObjSkill1[j].MoveTarget(this.transform.position, 0.5f, DespawnObjSkill1);
                }
                yield return new WaitForSeconds(0.5f);

                if (i >= 0)
                {
                    s1Complete = true;
                }
            }

            yield return new WaitUntil(() => s1Complete);
            yield return new WaitForSeconds(0.8f);
            BS = BossStates.Attack;
            transform.DOPause();

            transform.DOMoveX(0, 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                AnimSpine.state.SetAnimation(0, "skill3Start", false);
                PoolManagerController.Effect.Spawn(Lighting, new Vector3(-3, 8), Quaternion.identity);
                PoolManagerController.Effect.Spawn(Lighting, new Vector3(3, 8), Quaternion.identity);
            });
            yield return new WaitForSeconds(1.2f);
            BuaThor = PoolManagerController.Bullet.Spawn(B3S2.gameObject, this.transform.position, Quaternion.identity).gameObject;
            yield return new WaitForSeconds(1f);
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(1f);

            transform.DOMoveY(-2.8f, 3).SetEase(Ease.Linear).OnComplete(() =>
            {
                s2Complete2 = true;
            });
            yield return new WaitUntil(() => s2Complete);
            if (HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.2f)
            {
                BS = BossStates.Attack;
                transform.DOPause();
                transform.DOMove(Vector3.up * 3, 1f).OnComplete(() =>
                {
                    ActiveMace(true);
                });
                yield return new WaitForSeconds(1f);
                AnimSpine.state.SetAnimation(0, "skill3Start", false);
                Maces[0].transform.DOMove(posLU.position, 0.5f).OnComplete(() =>
                {
                    Maces[0].transform.DORotate(Vector3.zero, 0.2f);
                });
                Maces[2].transform.DOMove(posRU.position, 0.5f).OnComplete(() =>
                {
                    Maces[2].transform.DORotate(Vector3.zero, 0.2f);
                });

                yield return new WaitForSeconds(0.15f);

                Maces[1].transform.DOMove(posLD.position, 0.5f).OnComplete(() =>
                {
                    Maces[1].transform.DORotate(Vector3.zero, 0.2f);
                });
                Maces[3].transform.DOMove(posRD.position, 0.5f).OnComplete(() =>
                {
                    Maces[3].transform.DORotate(Vector3.zero, 0.2f);
                });

                yield return new WaitForSeconds(0.7f);
                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(0.5f);

                CRTSkill3 = StartCoroutine(Skill3());
                yield return new WaitUntil(() => s3Complete);
            }
            yield return new WaitForSeconds(1f);
        }

        // Ratio below 0.2. This loop repeats while that holds, so it is the last band the fight
        // cycles in.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.2f)
        {
            s2Complete = false;
            s3Complete = false;
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 1; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    AnimSpine.state.SetAnimation(0, "skill1", false);
                    var _skill1 = PoolManagerController.Bullet.Spawn(BulletManager.Instance.B3S1.gameObject, this.transform.position, Quaternion.identity).GetComponent<B3Skill1>();
                    yield return new WaitForSeconds(0.3f);
                    _skill1.MoveTarget(Player.transform.position, 1.5f);
                    ListObjSkill1.Add(_skill1);
                    yield return new WaitForSeconds(0.8f);
                }
                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(Random.Range(1f, 1.5f));
                for (int j = 0; j < ListObjSkill1.Count; j++)
                {
                    transform.DOPause();
                    BS = BossStates.Attack;
                    ListObjSkill1[j].MoveTarget(this.transform.position, 0.5f, DespawnObjSkill1);
                }
                yield return new WaitForSeconds(0.5f);
                if (i >= 0)
                {
                    s1Complete = true;
                }
            }

            yield return new WaitUntil(() => s1Complete);
            yield return new WaitForSeconds(0.8f);
            BS = BossStates.Attack;
            transform.DOPause();
            transform.DOMoveX(0, 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                AnimSpine.state.SetAnimation(0, "skill3Start", false);
                PoolManagerController.Effect.Spawn(Lighting, new Vector3(-3, 8), Quaternion.identity);
                PoolManagerController.Effect.Spawn(Lighting, new Vector3(3, 8), Quaternion.identity);
            });
            yield return new WaitForSeconds(1.2f);
            BuaThor = PoolManagerController.Bullet.Spawn(B3S2.gameObject, this.transform.position, Quaternion.identity).gameObject;
            yield return new WaitForSeconds(1f);
            AnimSpine.state.SetAnimation(0, "idle", true);
            yield return new WaitForSeconds(1f);

            transform.DOMoveY(-2.8f, 3).SetEase(Ease.Linear).OnComplete(() =>
            {
                s2Complete2 = true;
            });
            yield return new WaitUntil(() => s2Complete);
            // In this last band the gate is 0.1, not the band's own floor of 0.2. The mace
            // sequence only runs once the ratio is under 0.1, for example 90 out of 1000.
            if (HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.1f)
            {
                BS = BossStates.Attack;
                transform.DOPause();
                transform.DOMove(Vector3.up * 3, 1f).OnComplete(() =>
                {
                    ActiveMace(true);
                });
                yield return new WaitForSeconds(1f);
                AnimSpine.state.SetAnimation(0, "skill3Start", false);
                Maces[0].transform.DOMove(posLU.position, 0.5f).OnComplete(() =>
                {
                    Maces[0].transform.DORotate(Vector3.zero, 0.2f);
                });
                Maces[2].transform.DOMove(posRU.position, 0.5f).OnComplete(() =>
                {
                    Maces[2].transform.DORotate(Vector3.zero, 0.2f);
                });

                yield return new WaitForSeconds(0.15f);

                Maces[1].transform.DOMove(posLD.position, 0.5f).OnComplete(() =>
                {
                    Maces[1].transform.DORotate(Vector3.zero, 0.2f);
                });
                Maces[3].transform.DOMove(posRD.position, 0.5f).OnComplete(() =>
                {
                    Maces[3].transform.DORotate(Vector3.zero, 0.2f);
                });

                yield return new WaitForSeconds(0.7f);
                AnimSpine.state.SetAnimation(0, "idle", true);
                yield return new WaitForSeconds(0.5f);

                CRTSkill3 = StartCoroutine(Skill3());
                yield return new WaitUntil(() => s3Complete);
            }
            yield return new WaitForSeconds(1f);
        }
    }



    /// <summary>
    /// Four aiming rounds, each 2.1 s apart. In each round every mace turns toward an angle taken
    /// from the player's current position, shows a blinking warning line from its fire point, then
    /// fires a lightning effect along it. After the last round the maces fold back to the boss, and
    /// the final tween sets s3Complete, which releases Attack's wait.
    /// </summary>
    IEnumerator Skill3()
    {
        for (int j = 0; j < 4; j++)
        {
            // Both left maces share one angle, computed from Maces[0]'s position and offset by
            // -174. It is read once per round and captured by the callbacks below, so later player
            // movement does not re-aim them.
            float _angle = GameHelper.GetAngle(Maces[0].transform.position, Player.transform.position) - 174f;
            Maces[0].transform.DORotate(new Vector3(0, 0, _angle), 0.5f).OnComplete(() =>
            {
                // The warning is parented to the boss so it follows boss movement and is a direct
                // child when OnDead kills child tweens.
                var _lw = PoolManagerController.Others.Spawn(LineWarning, PosFireLU.position, Quaternion.Euler(0, 0, _angle));
                _lw.transform.SetParent(transform);
                SpriteRenderer _sr = _lw.GetComponentInChildren<SpriteRenderer>();
                _sr.color = ColorManager.Instance.ColorDefault;
                // Fades between the two colours with three yoyo loops of 0.15 s, about 0.45 s in
                // all. Only after that does the warning go back to the pool and the lightning
                // spawn.
                _sr.DOColor(ColorManager.Instance.ColorDefaultOpacity, 0.15f).SetLoops(3, LoopType.Yoyo)
                    .OnComplete(() =>
                    {
                        PoolManagerController.Others.Despawn(_lw);
                        // Lightning uses the same captured angle as its warning line, so it fires
                        // exactly where the warning showed.
                        PoolManagerController.Effect.Spawn(Lighting, PosFireLU.position, Quaternion.Euler(0, 0, _angle)).transform.SetParent(transform);
                        SoundController.PlaySoundEffect(SoundController.Instance.LightingShoot);
                    });
            });


            Maces[1].transform.DORotate(new Vector3(0, 0, _angle), 0.5f).OnComplete(() =>
            {
                var _lw = PoolManagerController.Others.Spawn(LineWarning, PosFireLD.position, Quaternion.Euler(0, 0, _angle));
                _lw.transform.SetParent(transform);
                SpriteRenderer _sr = _lw.GetComponentInChildren<SpriteRenderer>();
                _sr.color = ColorManager.Instance.ColorDefault;
                _sr.DOColor(ColorManager.Instance.ColorDefaultOpacity, 0.15f).SetLoops(3, LoopType.Yoyo)
                  .OnComplete(() =>
                  {
                      PoolManagerController.Others.Despawn(_lw);
                      PoolManagerController.Effect.Spawn(Lighting, PosFireLD.position, Quaternion.Euler(0, 0, _angle)).transform.SetParent(transform);
                      SoundController.PlaySoundEffect(SoundController.Instance.LightingShoot);
                  });
            });

            // The right maces share an angle computed from Maces[3]'s position with a +180 offset,
            // in contrast to the left pair's -174.
            float _angle2 = GameHelper.GetAngle(Maces[3].transform.position, Player.transform.position) + 180f;
            // The right pair turns in 0.4 s rather than 0.5 s, so it finishes aiming and fires
            // slightly before the left pair.
            Maces[2].transform.DORotate(new Vector3(0, 0, _angle2), 0.4f).OnComplete(() =>
            {
                var _lw = PoolManagerController.Others.Spawn(LineWarning, PosFireRU.position, Quaternion.Euler(0, 0, _angle2));
                _lw.transform.SetParent(transform);
                SpriteRenderer _sr = _lw.GetComponentInChildren<SpriteRenderer>();
                _sr.color = ColorManager.Instance.ColorDefault;
                _sr.DOColor(ColorManager.Instance.ColorDefaultOpacity, 0.15f).SetLoops(3, LoopType.Yoyo)
                     .OnComplete(() =>
                     {
                         PoolManagerController.Others.Despawn(_lw);
                         PoolManagerController.Effect.Spawn(Lighting, PosFireRU.position, Quaternion.Euler(0, 0, _angle2)).transform.SetParent(transform);
                         SoundController.PlaySoundEffect(SoundController.Instance.LightingShoot);
                     });
            });

            Maces[3].transform.DORotate(new Vector3(0, 0, _angle2), 0.4f).OnComplete(() =>
            {
                var _lw = PoolManagerController.Others.Spawn(LineWarning, PosFireRD.position, Quaternion.Euler(0, 0, _angle2));
                _lw.transform.SetParent(transform);
                SpriteRenderer _sr = _lw.GetComponentInChildren<SpriteRenderer>();
                _sr.color = ColorManager.Instance.ColorDefault;
                _sr.DOColor(ColorManager.Instance.ColorDefaultOpacity, 0.15f).SetLoops(3, LoopType.Yoyo)
                    .OnComplete(() =>
                    {
                        PoolManagerController.Others.Despawn(_lw);
                        PoolManagerController.Effect.Spawn(Lighting, PosFireRD.position, Quaternion.Euler(0, 0, _angle2)).transform.SetParent(transform);
                        SoundController.PlaySoundEffect(SoundController.Instance.LightingShoot);
                    });
            });

            // 2.1 s covers the longest chain in a round, 0.5 s turn plus about 0.45 s of blinking,
            // before the next round re-aims.
            yield return new WaitForSeconds(2.1f);

            // Only after the fourth round (j = 3) are the maces folded to ±133 degrees and moved
            // to 0.67 above the boss.
            if (j >= 3)
            {
                Maces[0].transform.DORotate(new Vector3(0, 0, -133), 0.2f).OnComplete(() =>
                {
                    Maces[0].transform.DOMove(new Vector3(transform.position.x, transform.position.y + 0.67f), 0.2f);
                });
                Maces[2].transform.DORotate(new Vector3(0, 0, 133), 0.2f).OnComplete(() =>
                {
                    Maces[2].transform.DOMove(new Vector3(transform.position.x, transform.position.y + 0.67f), 0.2f);
                });
                yield return new WaitForSeconds(0.05f);

                Maces[1].transform.DORotate(new Vector3(0, 0, 133), 0.2f).OnComplete(() =>
                {
                    Maces[1].transform.DOMove(new Vector3(transform.position.x, transform.position.y + 0.67f), 0.2f);
                });
                Maces[3].transform.DORotate(new Vector3(0, 0, -133), 0.2f).OnComplete(() =>
                {
                    // Only Maces[3]'s move signals completion. The other three folds start 0.05 s
                    // earlier or at the same moment with equal durations, so they should be
                    // finished too.
                    Maces[3].transform.DOMove(new Vector3(transform.position.x, transform.position.y + 0.67f), 0.2f).OnComplete(() =>
                    {
                        s3Complete = true;
                        BS = BossStates.None;
                        ActiveMace(false);
                    });
                });
            }

        }
    }
    /// <summary>
    /// After the base revive handling BS goes back to None.
    /// </summary>
    public override void OnPlayerRevive()
    {
        base.OnPlayerRevive();
        BS = BossStates.None;
    }

    /// <summary>
    /// Stops the current attack where it is. Boss tweens are paused, Skill3 is cut off, the maces
    /// are folded away after 1 s, the projectiles are recalled and then despawned, and any BuaThor
    /// is slid to x = 5 and returned to the pool.
    /// </summary>
    public override void OnPlayerDie()
    {
        base.OnPlayerDie();
        transform.DOPause();
        BS = BossStates.Attack;
        AnimSpine.state.SetAnimation(0, "idle", true);
        // Stopping Skill3 leaves s3Complete false and any already-started mace tweens still
        // running.
        if (CRTSkill3 != null)
        {
            StopCoroutine(CRTSkill3);
        }
        // StartCoroutine needs an active object, so the delayed clean-ups are only scheduled when
        // the boss is active in the hierarchy.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(DeActiveMacePlayerDie(1f));
        }
        // Re-arms Update's polling as well. If BuaThor is at x >= 0 and y <= -5.7 it can also
        // start its own slide to x = 5.
        s2Complete2 = true;
        for (int i = 0; i < ListObjSkill1.Count; i++)
        {
            // Projectiles fly back to the boss over 0.75 s.
            ListObjSkill1[i].transform.DOMove(this.transform.position, 0.75f).SetEase(Ease.Linear);
        }
        if (gameObject.activeInHierarchy)
        {
            // 0.6 s is shorter than the 0.75 s recall, so projectiles are despawned before they
            // fully arrive.
            StartCoroutine(DeActiveSkill1(0.6f));
        }
        // DoneMove is set first, before this tween moves it horizontally. The pool check on
        // completion covers the object having already been despawned elsewhere.
        if (BuaThor != null)
        {
            BuaThor.GetComponent<B3Skill2>().DoneMove = true;
            BuaThor.transform.DOMoveX(5, 0.5f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                if (PoolManagerController.Bullet.IsSpawned(BuaThor.transform))
                {
                    PoolManagerController.Bullet.Despawn(BuaThor.transform);
                }
            });
        }
    }
    /// <summary>
    /// Wrappers that wait a number of seconds and then call the same-named method with no
    /// arguments.
    /// </summary>
    IEnumerator DeActiveMacePlayerDie(float second)
    {
        //Time wait
        yield return new WaitForSeconds(second);
        DeActiveMacePlayerDie();
    }
    IEnumerator DeActiveSkill1(float second)
    {
        //Time wait
        yield return new WaitForSeconds(second);
        DeActiveSkill1();
    }
    /// <summary>
    /// Searches the whole scene rather than ListObjSkill1, so projectiles already dropped from the
    /// list are also returned if the pool still counts them as spawned.
    /// </summary>
    void DeActiveSkill1()
    {
        B3Skill1[] _listeffAxe = FindObjectsOfType<B3Skill1>();
        foreach (var item in _listeffAxe)
        {
            if (PoolManagerController.Bullet.IsSpawned(item.transform))
            {
                PoolManagerController.Bullet.Despawn(item.transform);
            }
        }
        ListObjSkill1.Clear();
    }
    /// <summary>
    /// Same fold-back as the end of Skill3, but with 0.3 s turns and no s3Complete or BS change.
    /// The maces are hidden only when Maces[3]'s move completes.
    /// </summary>
    void DeActiveMacePlayerDie()
    {
        Maces[0].transform.DORotate(new Vector3(0, 0, -133), 0.3f).OnComplete(() =>
        {
            Maces[0].transform.DOMove(new Vector3(this.transform.position.x, this.transform.position.y + 0.67f), 0.2f);
        });
        Maces[2].transform.DORotate(new Vector3(0, 0, 133), 0.3f).OnComplete(() =>
        {
            Maces[2].transform.DOMove(new Vector3(this.transform.position.x, this.transform.position.y + 0.67f), 0.2f);
        });

        Maces[1].transform.DORotate(new Vector3(0, 0, 133), 0.3f).OnComplete(() =>
        {
            Maces[1].transform.DOMove(new Vector3(this.transform.position.x, this.transform.position.y + 0.67f), 0.2f);
        });
        Maces[3].transform.DORotate(new Vector3(0, 0, -133), 0.3f).OnComplete(() =>
        {
            Maces[3].transform.DOMove(new Vector3(this.transform.position.x, this.transform.position.y + 0.67f), 0.2f).OnComplete(() =>
            {
                ActiveMace(false);
            });
        });
    }

    /// <summary>
    /// Shows or hides every entry in Maces.
    /// </summary>
    void ActiveMace(bool isActive)
    {
        for (int i = 0; i < Maces.Count; i++)
        {
            Maces[i].SetActive(isActive);
        }
    }

    /// <summary>
    /// Polled every frame while s2Complete2 is set, to finish the second attack once BuaThor has
    /// passed the centre line and dropped to y = -5.7 or below.
    /// </summary>
    private void Update()
    {
        if (s2Complete2)
        {
            if (BuaThor != null)
            {
                // Both conditions must hold at once. For example, at x = 0.2 and y = -5.8 the
                // slide starts, while at x = -0.1 it keeps polling.
                if (BuaThor.transform.position.x >= 0)
                {

                    if (BuaThor.transform.position.y <= -5.7f)
                    {
                        BuaThor.GetComponent<B3Skill2>().DoneMove = true;
                        // Cleared before the slide starts so later frames do not start a second
                        // tween during the 0.5 s slide.
                        s2Complete2 = false;
                        BuaThor.transform.DOMoveX(5, 0.5f).SetEase(Ease.OutSine).OnComplete(() =>
                        {
                            if (PoolManagerController.Bullet.IsSpawned(BuaThor.transform))
                            {
                                PoolManagerController.Bullet.Despawn(BuaThor.transform);
                            }
                            // Set only after the despawn step, so Attack's WaitUntil on s2Complete
                            // releases once the object is gone.
                            s2Complete = true;
                            BS = BossStates.None;
                        });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Kills child tweens, counts the defeat in PlayerPrefs, posts level completion, and returns
    /// projectiles, BuaThor and the boss itself to their pools.
    /// </summary>
    public override void OnDead()
    {
        base.OnDead();
        // Iterates direct children only and kills tweens whose target is each child's Transform.
        foreach (Transform child in transform)
        {
            child.DOKill();
        }

        // Persistent counter under "Boss3Die", read with a default of 0 and incremented, so the
        // first defeat stores 1.
        int _numBossDie = PlayerPrefs.GetInt("Boss3Die", 0);
        _numBossDie++;
        PlayerPrefs.SetInt("Boss3Die", _numBossDie);
        // Only the first recorded defeat saves drone state, drops the boss icon and posts
        // OnBossDie with 3. Later defeats skip those and do the same clean-up.
        if (_numBossDie == 1)
        {
            GameData.Instance.SaveDroneState((int)TypeState.BuyCoin, 8, 7);
            Instantiate(DataManager.Instance.IconBoss, transform.position, Quaternion.identity);
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Boss_Die, transform.position, Quaternion.identity);
            EventDispatcherExtension.PostEvent(this, EventID.OnBossDie, 3);
            EventDispatcherExtension.PostEvent(this, EventID.OnLevelComplete);
            // Here the check is activeInHierarchy rather than IsSpawned, unlike DeActiveSkill1.
            B3Skill1[] _listeffAxe = FindObjectsOfType<B3Skill1>();
            if (_listeffAxe != null)
            {
                foreach (var item in _listeffAxe)
                {
                    if (item.gameObject.activeInHierarchy)
                    {
                        PoolManagerController.Bullet.Despawn(item.transform);
                    }
                }
            }
            ListObjSkill1.Clear();
            if (BuaThor != null && BuaThor.activeInHierarchy)
            {
                PoolManagerController.Bullet.Despawn(BuaThor.transform);
            }
            if (gameObject.activeInHierarchy)
            {
                PoolManagerController.Enemy.Despawn(transform);
            }
        }
        else
        {
            // Same clean-up as the first-defeat branch, without the drone save, icon and OnBossDie
            // event.
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Boss_Die, transform.position, Quaternion.identity);
            EventDispatcherExtension.PostEvent(this, EventID.OnLevelComplete);
            B3Skill1[] _listeffAxe = FindObjectsOfType<B3Skill1>();
            if (_listeffAxe != null)
            {
                foreach (var item in _listeffAxe)
                {
                    if (item.gameObject.activeInHierarchy)
                    {
                        PoolManagerController.Bullet.Despawn(item.transform);
                    }
                }
            }
            ListObjSkill1.Clear();
            if (BuaThor != null && BuaThor.activeInHierarchy)
            {
                PoolManagerController.Bullet.Despawn(BuaThor.transform);
            }
            if (gameObject.activeInHierarchy)
            {
                PoolManagerController.Enemy.Despawn(transform);
            }
        }

    }

    /// <summary>
    /// BuaThor is returned before base handling runs. Thrown projectiles and maces are not touched
    /// here.
    /// </summary>
    public override void OnGameOver()
    {
        if (BuaThor != null && BuaThor.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(BuaThor.transform);
        }
        base.OnGameOver();
    }


    /// <summary>
    /// Despawns every still-active projectile in the list, then clears it and sets s1Complete.
    /// Because it empties the whole list, a second call finds it empty and only sets s1Complete
    /// again.
    /// </summary>
    private void DespawnObjSkill1()
    {
        for (int i = 0; i < ListObjSkill1.Count; i++)
        {
            // BS is assigned inside the loop, so with an empty list it keeps its previous value.
            BS = BossStates.None;
            if (ListObjSkill1[i].gameObject.activeInHierarchy)
            {
                PoolManagerController.Bullet.Despawn(ListObjSkill1[i].transform);
            }
        }
        // Cleared after the loop so indices stay valid while despawning.
        ListObjSkill1.Clear();
        s1Complete = true;
    }

    /// <summary>
    /// Resets the animation to idle and returns any active WarningB2 objects to the Others pool.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        AnimSpine.state.SetAnimation(0, "idle", true);
        // The parent transform is despawned, not the WarningB2 object itself.
        WarningB2[] _listeffWar = FindObjectsOfType<WarningB2>();
        if (_listeffWar != null && _listeffWar.Length > 0)
        {
            foreach (var item in _listeffWar)
            {
                if (item.gameObject.activeInHierarchy)
                {
                    PoolManagerController.Others.Despawn(item.transform.parent);
                }
            }
        }
    }
}
