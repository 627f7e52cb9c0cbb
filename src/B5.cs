/*
 * Runs a boss fight. The boss glides into position, spawns two protector objects and a shielded
 * core, then loops a laser routine until its health ratio runs out. OnEnable starts Attack once
 * the entry tween finishes. Attack steps through ten health bands, and each cycle fires three
 * differently angled volleys through FireLaser before handing over to Skill3; the two coroutines
 * sync through the isCompleteSkill1 and isCompleteSkill2 flags. Update watches NumProtectDie and,
 * when both protectors are down, recolours the core and schedules RevivalProtected, which restores
 * them after TimeRevialProtect seconds. OnPlayerDie stops every coroutine on this component and
 * resets state, and OnDisable deactivates each spawned object the class still holds a reference
 * to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using Spine.Unity;

public class B5 : Boss
{
    /// <summary>
    /// Prefabs for the left and right protectors. OnEnable spawns them through the enemy pool at x
    /// = -2.5 and x = 2.5, both at y = 8.
    /// </summary>
    public GameObject ProtectedL;
    public GameObject ProtectedR;
    /// <summary>
    /// Prefab for the core object, spawned at (0, -8, 0). Its KryptonB5 component is kept in
    /// KryptonScript so its shield colour can be switched.
    /// </summary>
    public GameObject Krypton;
    /// <summary>
    /// Laser is the beam for the three-volley routine and Laser2 the beam for the Skill3 sweep.
    /// Emetter is the effect spawned at each eye whenever either kind fires.
    /// </summary>
    public GameObject Laser;
    public GameObject Laser2;
    public GameObject Emetter;
    /// <summary>
    /// Live protector instances taken from the pool. RevivalProtect calls Revival on both, and
    /// OnDisable deactivates them.
    /// </summary>
    ProtectedB5 PL;
    ProtectedB5 PR;
    /// <summary>
    /// Spawn points for every beam and emitter. Beams start here and are then parented to the boss
    /// so they follow it.
    /// </summary>
    [SerializeField] Transform EyeL;
    [SerializeField] Transform EyeR;
    /// <summary>
    /// These hold only the most recent FireLaser spawns. Each volley overwrites them, so OnDisable
    /// reaches just the last pair of beams and emitters.
    /// </summary>
    Transform LaserL;
    Transform LaserR;
    Transform EmeterL;
    Transform EmeterR;

    /// <summary>
    /// Delay in seconds between both protectors going down and RevivalProtect bringing them back.
    /// </summary>
    [SerializeField] float TimeRevialProtect;
    /// <summary>
    /// Count of downed protectors. Nothing in this class increases it; Update reads it and resets
    /// it, and OnPlayerDie reads it.
    /// </summary>
    public int NumProtectDie;

    KryptonB5 KryptonScript;

    /// <summary>
    /// Laser patterns (1 to 3) already used in the current three-volley cycle. A pattern is added
    /// per volley and the list is cleared after the third, so a finished cycle has used each
    /// pattern once.
    /// </summary>
    List<int> ListRD = new List<int>();

    int NumSkill1;
    /// <summary>
    /// Handshake flags. Attack clears both at the start of a cycle and sets isCompleteSkill1 after
    /// the third volley. It then waits for Skill3 to set isCompleteSkill2 before checking health
    /// again.
    /// </summary>
    bool isCompleteSkill1;
    bool isCompleteSkill2;
    /// <summary>
    /// The four sweep beams from Skill3, two per eye and set 90 degrees apart. They are kept so
    /// OnDisable can deactivate them.
    /// </summary>
    Transform SweepLaserL0;
    Transform SweepLaserL90;
    Transform SweepLaserR0;
    Transform SweepLaserR90;


    /// <summary>
    /// isProtected is set before the entry move and again when the move ends, right before Attack
    /// starts. SetSpeedBased turns the 3 into a speed of 3 units per second rather than a duration,
    /// so the time taken to reach POSATTACKBOS depends on the distance. Attack only begins in
    /// OnComplete, after the OnLoadBoss event, and its handle is stored in CRTAtt.
    /// </summary>
    public override void OnEnable()
    {
        HealthBoss.isProtected = true;
        transform.DOMove(Vector3Manager.Instance.POSATTACKBOS, 3f).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(() =>
        {
            HealthBoss.isProtected = true;
            this.PostEvent(EventID.OnLoadBoss);
            CRTAtt = StartCoroutine(Attack());
        });
        // Invokes MoveFunction by name, first after 3 s and then every 2.5 s. This runs alongside
        // Attack, independent of it.
        InvokeRepeating(MoveFunction, 3f, 2.5f);
        PL = PoolManagerController.Enemy.Spawn(ProtectedL, new Vector3(-2.5f, 8, 0), Quaternion.identity).GetComponent<ProtectedB5>();
        PR = PoolManagerController.Enemy.Spawn(ProtectedR, new Vector3(2.5f, 8, 0), Quaternion.identity).GetComponent<ProtectedB5>();
        KryptonScript = PoolManagerController.Enemy.Spawn(Krypton, Vector3.down*8, Quaternion.identity).GetComponent<KryptonB5>();
    }

    /// <summary>
    /// Spawns one emitter and one Laser beam at each eye and parents all four to the boss so they
    /// travel with it. Each beam then turns linearly from its start angle to its end angle over 3
    /// s, in degrees about z. Attack waits 3.8 s after each call, so the turn ends before the next
    /// volley is spawned. For pattern 3, (-50, 50, -4, 4), the left beam turns 46 degrees one way
    /// and the right beam turns 46 degrees the other way, both ending 4 degrees off zero.
    /// </summary>
    void FireLaser(float startAngleL, float startAngleR, float endAngleL, float endAngleR)
    {
        SoundController.PlaySoundEffect(SoundController.Instance.LaserShoot);
        EmeterL = PoolManagerController.Effect.Spawn(Emetter, EyeL.position, Quaternion.identity);
        EmeterL.transform.SetParent(transform);
        EmeterR = PoolManagerController.Effect.Spawn(Emetter, EyeR.position, Quaternion.identity);
        EmeterR.transform.SetParent(transform);
        LaserL = PoolManagerController.Bullet.Spawn(Laser, EyeL.position, Quaternion.Euler(0, 0, startAngleL));
        LaserR = PoolManagerController.Bullet.Spawn(Laser, EyeR.position, Quaternion.Euler(0, 0, startAngleR));
        LaserL.transform.SetParent(transform);
        LaserR.transform.SetParent(transform);
        LaserL.transform.DORotate(new Vector3(0, 0, endAngleL), 3f).SetEase(Ease.Linear);
        LaserR.transform.DORotate(new Vector3(0, 0, endAngleR), 3f).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Ten while loops, one per 10% band of the CurrentHealth/MaxHealth ratio, run from 0.9 and
    /// above down to 0.001. Every band runs the same cycle; only the threshold passed to Skill3
    /// differs. A loop repeats while the ratio stays inside its band. When the ratio drops out,
    /// control falls through to the next loop, and a loop whose band has already been passed is
    /// skipped because its condition is false at once.
    /// </summary>
    public override IEnumerator Attack()
    {
        yield return new WaitForSeconds(2);
        // This first band has no upper bound, so any ratio of 0.9 or more, including above 1,
        // stays here.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.9f)
        {
            isCompleteSkill1 = false;
            isCompleteSkill2 = false;
            // The cycle waits 2 s and starts a 1 s move to y = 2.6. After 1 s, DOPause halts every
            // tween whose target is this transform, not just that move.
            yield return new WaitForSeconds(2f);
            transform.DOMoveY(2.6f, 1f);
            yield return new WaitForSeconds(1f);
            transform.DOPause();
            BS = BossStates.Attack;
            // Random.Range with int arguments excludes the upper bound, so rd is 1, 2 or 3.
            // Pattern 1 turns both beams from 40 to -20, pattern 2 from -40 to 20, and pattern 3
            // closes them from -50 and 50 toward -4 and 4.
            int rd = UnityEngine.Random.Range(1, 4);
            ListRD.Add(rd);
            // The laser animation loops through all three volleys and is replaced by idle after
            // the third.
            AnimSpine.state.SetAnimation(0, "skill laser", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 3; i++)
            {
                switch(rd)
                {
                    case 1:
                        FireLaser(40, 40,  - 20, -20);
                        break;
                    case 2:
                        FireLaser(-40, -40, 20, 20);
                        break;
                    case 3:
                        FireLaser(-50, 50, -4, 4);
                        break;
                    default:
                        break;
                }
                // Each wait is 3 s of rotation plus 0.8 s of slack. Three volleys take 11.4 s,
                // which with the 3.4 s lead-in makes each cycle about 14.8 s before Skill3.
                yield return new WaitForSeconds(3.8f);
                // After the third volley the cycle ends. The list is cleared for the next cycle,
                // and isCompleteSkill1 lets the wait below pass.
                if (i == 2)
                {
                    ListRD.Clear();
                    isCompleteSkill1 = true;
                    AnimSpine.state.SetAnimation(0, "idle", true);
                    BS = BossStates.None;
                }
                else
                {
                    // Rerolls until rd is a pattern not yet used this cycle. At this point the
                    // list holds at most two of the three values, so the loop ends. For example, a
                    // first pick of 2 gives {2}. A reroll of 2 repeats, a 3 is kept as {2,3}, and
                    // the next reroll accepts only 1.
                    while (true)
                    {
                        if (ListRD.Contains(rd))
                        {
                            rd = UnityEngine.Random.Range(1, 4);
                            continue;
                        }
                        else
                        {
                            ListRD.Add(rd);
                            break;
                        }       
                    }
                }
            }
            // Only the loop above sets isCompleteSkill1, so its condition already holds here.
            yield return new WaitUntil(() => isCompleteSkill1);
            // Skill3(0.9f) sweeps only if the ratio is already below 0.9, that is, if the boss has
            // dropped out of this band. Otherwise it just sets isCompleteSkill2 and this loop
            // checks the band again.
            StartCoroutine(Skill3(0.9f));
            // Blocks the next cycle until Skill3 has finished, whichever branch it took.
            yield return new WaitUntil(() => isCompleteSkill2);
        }
        // Second band, 0.8 up to 0.9. It runs the same cycle, and Skill3 sweeps once the ratio is
        // below 0.8.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.8f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.9f)
        {
            isCompleteSkill1 = false;
            isCompleteSkill2 = false;
            yield return new WaitForSeconds(2f);
            transform.DOMoveY(2.6f, 1f);
            yield return new WaitForSeconds(1f);
            transform.DOPause();
            BS = BossStates.Attack;
            int rd = UnityEngine.Random.Range(1, 4);
            ListRD.Add(rd);
            AnimSpine.state.SetAnimation(0, "skill laser", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 3; i++)
            {
                switch (rd)
                {
                    case 1:
                        FireLaser(40, 40, -20, -20);
                        break;
                    case 2:
                        FireLaser(-40, -40, 20, 20);
                        break;
                    case 3:
                        FireLaser(-50, 50, -4, 4);
                        break;
                    default:
                        break;
                }
                yield return new WaitForSeconds(3.8f);
                if (i == 2)
                {
                    ListRD.Clear();
                    isCompleteSkill1 = true;
                    AnimSpine.state.SetAnimation(0, "idle", true);
                    BS = BossStates.None;
                }
                else
                {
                    while (true)
                    {
                        if (ListRD.Contains(rd))
                        {
                            rd = UnityEngine.Random.Range(1, 4);
                            continue;
                        }
                        else
                        {
                            ListRD.Add(rd);
                            break;
                        }
                    }
                }
            }
            yield return new WaitUntil(() => isCompleteSkill1);
            StartCoroutine(Skill3(0.8f));
            yield return new WaitUntil(() => isCompleteSkill2);
        }
        // Band 0.7 up to 0.8, with the sweep once the ratio is under 0.7.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.7f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.8f)
        {
            isCompleteSkill1 = false;
            isCompleteSkill2 = false;
            yield return new WaitForSeconds(2f);
            transform.DOMoveY(2.6f, 1f);
            yield return new WaitForSeconds(1f);
            transform.DOPause();
            BS = BossStates.Attack;
            int rd = UnityEngine.Random.Range(1, 4);
            ListRD.Add(rd);
            AnimSpine.state.SetAnimation(0, "skill laser", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 3; i++)
            {
                switch (rd)
                {
                    case 1:
                        FireLaser(40, 40, -20, -20);
                        break;
                    case 2:
                        FireLaser(-40, -40, 20, 20);
                        break;
                    case 3:
                        FireLaser(-50, 50, -4, 4);
                        break;
                    default:
                        break;
                }
                yield return new WaitForSeconds(3.8f);
                if (i == 2)
                {
                    ListRD.Clear();
                    isCompleteSkill1 = true;
                    AnimSpine.state.SetAnimation(0, "idle", true);
                    BS = BossStates.None;
                }
                else
                {
                    while (true)
                    {
                        if (ListRD.Contains(rd))
                        {
                            rd = UnityEngine.Random.Range(1, 4);
                            continue;
                        }
                        else
                        {
                            ListRD.Add(rd);
                            break;
                        }
                    }
                }
            }
            yield return new WaitUntil(() => isCompleteSkill1);
            StartCoroutine(Skill3(0.7f));
            yield return new WaitUntil(() => isCompleteSkill2);
        }
        // Band 0.6 up to 0.7, with the sweep once the ratio is under 0.6.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.6f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.7f)
        {
            isCompleteSkill1 = false;
            isCompleteSkill2 = false;
            yield return new WaitForSeconds(2f);
            transform.DOMoveY(2.6f, 1f);
            yield return new WaitForSeconds(1f);
            transform.DOPause();
            BS = BossStates.Attack;
            int rd = UnityEngine.Random.Range(1, 4);
            ListRD.Add(rd);
            AnimSpine.state.SetAnimation(0, "skill laser", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 3; i++)
            {
                switch (rd)
                {
                    case 1:
                        FireLaser(40, 40, -20, -20);
                        break;
                    case 2:
                        FireLaser(-40, -40, 20, 20);
                        break;
                    case 3:
                        FireLaser(-50, 50, -4, 4);
                        break;
                    default:
                        break;
                }
                yield return new WaitForSeconds(3.8f);
                if (i == 2)
                {
                    ListRD.Clear();
                    isCompleteSkill1 = true;
                    AnimSpine.state.SetAnimation(0, "idle", true);
                    BS = BossStates.None;
                }
                else
                {
                    while (true)
                    {
                        if (ListRD.Contains(rd))
                        {
                            rd = UnityEngine.Random.Range(1, 4);
                            continue;
                        }
                        else
                        {
                            ListRD.Add(rd);
                            break;
                        }
                    }
                }
            }
            yield return new WaitUntil(() => isCompleteSkill1);
            StartCoroutine(Skill3(0.6f));
            yield return new WaitUntil(() => isCompleteSkill2);
        }
        // Band 0.5 up to 0.6, with the sweep once the ratio is under 0.5.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.5f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.6f)
        {
            isCompleteSkill1 = false;
            isCompleteSkill2 = false;
            yield return new WaitForSeconds(2f);
            transform.DOMoveY(2.6f, 1f);
            yield return new WaitForSeconds(1f);
            transform.DOPause();
            BS = BossStates.Attack;
            int rd = UnityEngine.Random.Range(1, 4);
            ListRD.Add(rd);
            AnimSpine.state.SetAnimation(0, "skill laser", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 3; i++)
            {
                switch (rd)
                {
                    case 1:
                        FireLaser(40, 40, -20, -20);
                        break;
                    case 2:
                        FireLaser(-40, -40, 20, 20);
                        break;
                    case 3:
                        FireLaser(-50, 50, -4, 4);
                        break;
                    default:
                        break;
                }
                yield return new WaitForSeconds(3.8f);
                if (i == 2)
                {
                    ListRD.Clear();
                    isCompleteSkill1 = true;
                    AnimSpine.state.SetAnimation(0, "idle", true);
                    BS = BossStates.None;
                }
                else
                {
                    while (true)
                    {
                        if (ListRD.Contains(rd))
                        {
                            rd = UnityEngine.Random.Range(1, 4);
                            continue;
                        }
                        else
                        {
                            ListRD.Add(rd);
                            break;
                        }
                    }
                }
            }
            yield return new WaitUntil(() => isCompleteSkill1);
            StartCoroutine(Skill3(0.5f));
            yield return new WaitUntil(() => isCompleteSkill2);
        }
        // Band 0.4 up to 0.5, with the sweep once the ratio is under 0.4.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.4f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.5f)
        {
            isCompleteSkill1 = false;
            isCompleteSkill2 = false;
            yield return new WaitForSeconds(2f);
            transform.DOMoveY(2.6f, 1f);
            yield return new WaitForSeconds(1f);
            transform.DOPause();
            BS = BossStates.Attack;
            int rd = UnityEngine.Random.Range(1, 4);
            ListRD.Add(rd);
            AnimSpine.state.SetAnimation(0, "skill laser", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 3; i++)
            {
                switch (rd)
                {
                    case 1:
                        FireLaser(40, 40, -20, -20);
                        break;
                    case 2:
                        FireLaser(-40, -40, 20, 20);
                        break;
                    case 3:
                        FireLaser(-50, 50, -4, 4);
                        break;
                    default:
                        break;
                }
                yield return new WaitForSeconds(3.8f);
                if (i == 2)
                {
                    ListRD.Clear();
                    isCompleteSkill1 = true;
                    AnimSpine.state.SetAnimation(0, "idle", true);
                    BS = BossStates.None;
                }
                else
                {
                    while (true)
                    {
                        if (ListRD.Contains(rd))
                        {
                            rd = UnityEngine.Random.Range(1, 4);
                            continue;
                        }
                        else
                        {
                            ListRD.Add(rd);
                            break;
                        }
                    }
                }
            }
            yield return new WaitUntil(() => isCompleteSkill1);
            StartCoroutine(Skill3(0.4f));
            yield return new WaitUntil(() => isCompleteSkill2);
        }
        // Band 0.3 up to 0.4, with the sweep once the ratio is under 0.3.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.3f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.4f)
        {
            isCompleteSkill1 = false;
            isCompleteSkill2 = false;
            yield return new WaitForSeconds(2f);
            transform.DOMoveY(2.6f, 1f);
            yield return new WaitForSeconds(1f);
            transform.DOPause();
            BS = BossStates.Attack;
            int rd = UnityEngine.Random.Range(1, 4);
            ListRD.Add(rd);
            AnimSpine.state.SetAnimation(0, "skill laser", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 3; i++)
            {
                switch (rd)
                {
                    case 1:
                        FireLaser(40, 40, -20, -20);
                        break;
                    case 2:
                        FireLaser(-40, -40, 20, 20);
                        break;
                    case 3:
                        FireLaser(-50, 50, -4, 4);
                        break;
                    default:
                        break;
                }
                yield return new WaitForSeconds(3.8f);
                if (i == 2)
                {
                    ListRD.Clear();
                    isCompleteSkill1 = true;
                    AnimSpine.state.SetAnimation(0, "idle", true);
                    BS = BossStates.None;
                }
                else
                {
                    while (true)
                    {
                        if (ListRD.Contains(rd))
                        {
                            rd = UnityEngine.Random.Range(1, 4);
                            continue;
                        }
                        else
                        {
                            ListRD.Add(rd);
                            break;
                        }
                    }
                }
            }
            yield return new WaitUntil(() => isCompleteSkill1);
            StartCoroutine(Skill3(0.3f));
            yield return new WaitUntil(() => isCompleteSkill2);
        }
        // Band 0.2 up to 0.3, with the sweep once the ratio is under 0.2.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.2f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.3f)
        {
            isCompleteSkill1 = false;
            isCompleteSkill2 = false;
            yield return new WaitForSeconds(2f);
            transform.DOMoveY(2.6f, 1f);
            yield return new WaitForSeconds(1f);
            transform.DOPause();
            BS = BossStates.Attack;
            int rd = UnityEngine.Random.Range(1, 4);
            ListRD.Add(rd);
            AnimSpine.state.SetAnimation(0, "skill laser", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 3; i++)
            {
                switch (rd)
                {
                    case 1:
                        FireLaser(40, 40, -20, -20);
                        break;
                    case 2:
                        FireLaser(-40, -40, 20, 20);
                        break;
                    case 3:
                        FireLaser(-50, 50, -4, 4);
                        break;
                    default:
                        break;
                }
                yield return new WaitForSeconds(3.8f);
                if (i == 2)
                {
                    ListRD.Clear();
                    isCompleteSkill1 = true;
                    AnimSpine.state.SetAnimation(0, "idle", true);
                    BS = BossStates.None;
                }
                else
                {
                    while (true)
                    {
                        if (ListRD.Contains(rd))
                        {
                            rd = UnityEngine.Random.Range(1, 4);
                            continue;
                        }
                        else
                        {
                            ListRD.Add(rd);
                            break;
                        }
                    }
                }
            }
            yield return new WaitUntil(() => isCompleteSkill1);
            StartCoroutine(Skill3(0.2f));
            yield return new WaitUntil(() => isCompleteSkill2);
        }
        // Band 0.1 up to 0.2, with the sweep once the ratio is under 0.1.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.1f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.2f)
        {
            isCompleteSkill1 = false;
            isCompleteSkill2 = false;
            yield return new WaitForSeconds(2f);
            transform.DOMoveY(2.6f, 1f);
            yield return new WaitForSeconds(1f);
            transform.DOPause();
            BS = BossStates.Attack;
            int rd = UnityEngine.Random.Range(1, 4);
            ListRD.Add(rd);
            AnimSpine.state.SetAnimation(0, "skill laser", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 3; i++)
            {
                switch (rd)
                {
                    case 1:
                        FireLaser(40, 40, -20, -20);
                        break;
                    case 2:
                        FireLaser(-40, -40, 20, 20);
                        break;
                    case 3:
                        FireLaser(-50, 50, -4, 4);
                        break;
                    default:
                        break;
                }
                yield return new WaitForSeconds(3.8f);
                if (i == 2)
                {
                    ListRD.Clear();
                    isCompleteSkill1 = true;
                    AnimSpine.state.SetAnimation(0, "idle", true);
                    BS = BossStates.None;
                }
                else
                {
                    while (true)
                    {
                        if (ListRD.Contains(rd))
                        {
                            rd = UnityEngine.Random.Range(1, 4);
                            continue;
                        }
                        else
                        {
                            ListRD.Add(rd);
                            break;
                        }
                    }
                }
            }
            yield return new WaitUntil(() => isCompleteSkill1);
            StartCoroutine(Skill3(0.1f));
            yield return new WaitUntil(() => isCompleteSkill2);
        }
        // Last band, 0.001 up to 0.1. Once the ratio is below 0.001 no loop matches, and the
        // coroutine goes to the final 4 s wait and ends.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= 0.001f && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.1f)
        {
            isCompleteSkill1 = false;
            isCompleteSkill2 = false;
            yield return new WaitForSeconds(2f);
            transform.DOMoveY(2.6f, 1f);
            yield return new WaitForSeconds(1f);
            transform.DOPause();
            BS = BossStates.Attack;
            int rd = UnityEngine.Random.Range(1, 4);
            ListRD.Add(rd);
            AnimSpine.state.SetAnimation(0, "skill laser", true);
            yield return new WaitForSeconds(0.4f);
            for (int i = 0; i < 3; i++)
            {
                switch (rd)
                {
                    case 1:
                        FireLaser(40, 40, -20, -20);
                        break;
                    case 2:
                        FireLaser(-40, -40, 20, 20);
                        break;
                    case 3:
                        FireLaser(-50, 50, -4, 4);
                        break;
                    default:
                        break;
                }
                yield return new WaitForSeconds(3.8f);
                if (i == 2)
                {
                    ListRD.Clear();
                    isCompleteSkill1 = true;
                    AnimSpine.state.SetAnimation(0, "idle", true);
                    BS = BossStates.None;
                }
                else
                {
                    while (true)
                    {
                        if (ListRD.Contains(rd))
                        {
                            rd = UnityEngine.Random.Range(1, 4);
                            continue;
                        }
                        else
                        {
                            ListRD.Add(rd);
                            break;
                        }
                    }
                }
            }
            yield return new WaitUntil(() => isCompleteSkill1);
            // Unlike the other bands, this threshold lies inside the band. Once the ratio is
            // between 0.001 and 0.05, the sweep runs on every cycle instead of only when the band
            // is left. At a ratio of 0.07 it is skipped; at 0.03 it runs.
            StartCoroutine(Skill3(0.05f));
            yield return new WaitUntil(() => isCompleteSkill2);
        }
        yield return new WaitForSeconds(4);
    }

    /// <summary>
    /// Performs the four-beam sweep when the health ratio is below _health, and otherwise finishes
    /// at once. Either way it ends by setting isCompleteSkill2 and BS to None, which releases the
    /// wait in Attack.
    /// </summary>
    IEnumerator Skill3(float _health)
    {
        if(HealthBoss.CurrentHealth / HealthBoss.MaxHealth < _health)
        {
            // Same opening as an Attack cycle: a 1 s move to y = 2.6 stopped by DOPause, then a 1
            // s pause and a 0.5 s wind-up with the laser animation.
            transform.DOMoveY(2.6f, 1f);
            yield return new WaitForSeconds(1f);
            transform.DOPause();
            BS = BossStates.Attack;
            yield return new WaitForSeconds(1f);
            AnimSpine.state.SetAnimation(0, "skill laser", true);
            yield return new WaitForSeconds(0.5f);
            // Pauses again any tween started on this transform during the last 1.5 s, so the boss
            // holds still while the beams appear.
            transform.DOPause();
            BS = BossStates.Attack;
            // These two emitters are parented but not stored, so OnDisable does not reach them.
            PoolManagerController.Effect.Spawn(Emetter, EyeL.position, Quaternion.identity).transform.SetParent(transform);
            PoolManagerController.Effect.Spawn(Emetter, EyeR.position, Quaternion.identity).transform.SetParent(transform);
            // Each eye gets one beam at 0 degrees and one at 90, forming a perpendicular pair. All
            // four are parented so they follow the boss.
            SweepLaserL0 = PoolManagerController.Bullet.Spawn(Laser2, EyeL.position, Quaternion.identity);
            SweepLaserL0.transform.SetParent(transform);
            SweepLaserL90 = PoolManagerController.Bullet.Spawn(Laser2, EyeL.position, Quaternion.Euler(0, 0, 90));
            SweepLaserL90.transform.SetParent(transform);
            SweepLaserR0 = PoolManagerController.Bullet.Spawn(Laser2, EyeR.position, Quaternion.identity);
            SweepLaserR0.transform.SetParent(transform);
            SweepLaserR90 = PoolManagerController.Bullet.Spawn(Laser2, EyeR.position, Quaternion.Euler(0, 0, 90));
            SweepLaserR90.transform.SetParent(transform);
            yield return new WaitForSeconds(0.7f);            
            // Range(1, 3) yields 1 or 2, which chooses between the two sets of targets below.
            int _direct = UnityEngine.Random.Range(1, 3);
            switch (_direct)
            {
                // Case 1 gives each beam a target 180 degrees above its start (0 to 180, 90 to
                // 270). Case 2 uses targets of -180 and -90, 180 degrees the other way in value.
                // Each turn lasts 2 * 3 = 6 s and loops 3 times, 18 s in all.
                case 1:
                    SweepLaserL0.transform.DORotate(new Vector3(0, 0, 180), 2 * 3f, RotateMode.Fast).SetLoops(3).SetEase(Ease.Linear);
                    SweepLaserL90.transform.DORotate(new Vector3(0, 0, 270), 2 * 3f, RotateMode.Fast).SetLoops(3).SetEase(Ease.Linear);
                    SweepLaserR0.transform.DORotate(new Vector3(0, 0, 180), 2 * 3f, RotateMode.Fast).SetLoops(3).SetEase(Ease.Linear);
                    SweepLaserR90.transform.DORotate(new Vector3(0, 0, 270), 2 * 3f, RotateMode.Fast).SetLoops(3).SetEase(Ease.Linear);
                    break;

                case 2:
                    SweepLaserL0.transform.DORotate(new Vector3(0, 0, -180), 2 * 3f, RotateMode.Fast).SetLoops(3).SetEase(Ease.Linear);
                    SweepLaserL90.transform.DORotate(new Vector3(0, 0, -90), 2 * 3f, RotateMode.Fast).SetLoops(3).SetEase(Ease.Linear);
                    SweepLaserR0.transform.DORotate(new Vector3(0, 0, -180), 2 * 3f, RotateMode.Fast).SetLoops(3).SetEase(Ease.Linear);
                    SweepLaserR90.transform.DORotate(new Vector3(0, 0, -90), 2 * 3f, RotateMode.Fast).SetLoops(3).SetEase(Ease.Linear);
                    break;
            }
            // Only 3 s pass before the skill is marked finished, so the beams are still turning
            // when Attack resumes its next cycle.
            yield return new WaitForSeconds(3);
            AnimSpine.state.SetAnimation(0, "idle", true);
            BS = BossStates.None;
            isCompleteSkill2 = true;
        }
        else
        {
            isCompleteSkill2 = true;
            BS = BossStates.None;
        }
    }
    /// <summary>
    /// Polls NumProtectDie every frame. At exactly 2 it switches the core's shield to
    /// ColorDefault0, resets the count so this branch runs once, and schedules the revival.
    /// </summary>
    void Update()
    {
        if (NumProtectDie == 2)
        {
            KryptonScript.ChangeColorShield(ColorManager.Instance.ColorDefault0);
            NumProtectDie = 0;
            StartCoroutine(RevivalProtected(TimeRevialProtect));
        }
    }
    /// <summary>
    /// Ends the boss's current activity when the player dies. StopAllCoroutines halts Attack, any
    /// Skill3 and any pending RevivalProtected on this component. The boss returns to idle and
    /// BossStates.None after 1 s.
    /// </summary>
    public override void OnPlayerDie()
    {
        base.OnPlayerDie();
        // Cleared because Attack can be stopped mid-cycle with all three patterns listed. A later
        // cycle would then add its first pick, find every reroll already present, and never leave
        // its reroll loop.
        ListRD.Clear();
        StopAllCoroutines();
        // Both protectors down and their revival under way: it starts again.
        if (NumProtectDie == 0 && !HealthBoss.isProtected)
        {
            StartCoroutine(RevivalProtected(TimeRevialProtect));
        }
        StartCoroutine(SetStateBoss(1f));

    }
    /// <summary>
    /// Waits `second` seconds, then calls the parameterless SetStateBoss.
    /// </summary>
    IEnumerator SetStateBoss(float second)
    {
        yield return new WaitForSeconds(second);
        SetStateBoss();

    }
    /// <summary>
    /// Resets to BossStates.None with the looping idle animation. It is used after a player death
    /// and on disable.
    /// </summary>
    private void SetStateBoss()
    {
        BS = BossStates.None;
        AnimSpine.state.SetAnimation(0, "idle", true);
    }
    /// <summary>
    /// Spawns the death effect, increments achievement counter 5 in GameData and posts
    /// OnLevelComplete. It then returns the boss to the enemy pool, but only while the object is
    /// still active in the hierarchy.
    /// </summary>
    public override void OnDead()
    {
        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Boss_Die, transform.position, Quaternion.identity);
        GameData.DataAchievements.ArrayAchievements[5]++;
        this.PostEvent(EventID.OnLevelComplete);
        if (gameObject.activeInHierarchy)
        {
            PoolManagerController.Enemy.Despawn(transform);
        }
    }
    /// <summary>
    /// Waits `second` seconds before calling RevivalProtect. Update and OnPlayerDie both pass
    /// TimeRevialProtect.
    /// </summary>
    IEnumerator RevivalProtected(float second)
    {
        yield return new WaitForSeconds(second);
        RevivalProtect();
    }
    /// <summary>
    /// Brings both protectors back and sets the core's shield from ColorDefault0 back to
    /// ColorDefault, undoing the change made in Update.
    /// </summary>
    void RevivalProtect()
    {
        PL.Revival();
        PR.Revival();  
        KryptonScript.ChangeColorShield(ColorManager.Instance.ColorDefault);
    }
    /// <summary>
    /// Null-checked deactivation for references that may not have been assigned yet, such as sweep
    /// beams before Skill3 has ever run.
    /// </summary>
    private void DeActiveObj(Transform obj)
    {
        if(obj != null)
        {
            obj.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Resets the boss to idle, then deactivates the protectors, the core if it is active, and
    /// every beam and emitter still referenced by a field.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        SetStateBoss();
        if (PL != null && PR != null)
        {
            PL.gameObject.SetActive(false);
            PR.gameObject.SetActive(false);
        }
        if (KryptonScript.gameObject.activeInHierarchy)
        {
            KryptonScript.gameObject.SetActive(false);
        }
        DeActiveObj(SweepLaserL0);
        DeActiveObj(SweepLaserL90);
        DeActiveObj(SweepLaserR0);
        DeActiveObj(SweepLaserR90);
        DeActiveObj(LaserL);
        DeActiveObj(LaserR);
        DeActiveObj(EmeterL);
        DeActiveObj(EmeterR);
        DeActiveObj(PL.transform);
        DeActiveObj(PR.transform);
    }
}
