/*
 * Drives an ice boss through five health bands, from 100–80% down to 0–20% of maximum. In each
 * band it loops a two-shot skill, where each bouncing shield shot must return before the next is
 * fired, and then checks a health threshold. At or under the threshold, two ice halves slide
 * together, encase the boss and heal it by 10% of maximum over 5 seconds. The field shieldShot holds the
 * current shot for the skill, its wait test and OnDead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class B1 : Boss
{
    
    public GameObject ShieldBoss;
    public Transform PosFire;
    public Transform PosShied;
    public GameObject Ice;
    public GameObject Ice1;
    public GameObject Ice2;

    private bool Hoi1, Hoi2, Hoi3, Hoi4;

    /// <summary>
    /// Shared by both ice tweens so that only the later arrival triggers the heal.
    /// </summary>
    private int numMove;

    B1_Skill1 shieldShot;

    public Material Default;

    public override void OnEnable()
    {
        base.OnEnable();
        Ice1.SetActive(false);
        Ice2.SetActive(false);
        Ice.SetActive(false);
    }
    public override void Start()
    {
        base.Start();
        Ice1.GetComponent<SpriteRenderer>().material = Default;
        Ice2.GetComponent<SpriteRenderer>().material = Default;
    }

    /// <summary>
    /// Loops while the health ratio stays within [minHp, maxHp]; the ratio is read only at the
    /// start of each pass, so a pass always runs both steps.
    /// </summary>
    IEnumerator Attack(float minHp, float maxHp, float checkHP)
    {
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth >= minHp && HealthBoss.CurrentHealth / HealthBoss.MaxHealth <= maxHp)
        {
            yield return StartSkill1();
            yield return CheckHp(checkHP);
        }
    }
    /// <summary>
    /// Stages run in order, and a stage whose band no longer holds ends at once: if health falls
    /// from 85% to 50% during the first stage, the second is skipped and the third takes over.
    /// </summary>
    public override IEnumerator Attack()
    {
        yield return Attack(0.8f, 1f, 0.8f);
        yield return Attack(0.6f, 0.8f, 0.6f);
        yield return Attack(0.4f, 0.6f, 0.4f);
        yield return Attack(0.2f, 0.4f, 0.2f);
        yield return Attack(0f, 0.2f, 0.1f);
    }

    IEnumerator StartSkill1()
    {
        // Re-arms the heal for this pass's CheckHp.
        Hoi1 = false;
        BS = BossStates.None;
        // The boss stays protected through the first second and through each shot's 0.432 s
        // wind-up.
        HealthBoss.isProtected = true;
        AnimSpine.state.SetAnimation(0, "Skill1", true);
        yield return new WaitForSeconds(1);
        for (int i = 0; i < 2; ++i)
        {
            BS = BossStates.Attack;
            transform.DOPause();
            AnimSpine.state.SetAnimation(0, "Skill2_Start", false);
            yield return new WaitForSeconds(0.432f);
            HealthBoss.isProtected = false;
            BS = BossStates.None;
            AnimSpine.state.SetAnimation(0, "Skill2_Loop", true);
            shieldShot = PoolManagerController.Bullet.Spawn(BulletManager.Instance.B1Skill1.gameObject, PosFire.position, Quaternion.identity).GetComponent<B1_Skill1>();
            // Aims at the player's position at spawn time; the Direction setter normalizes it.
            shieldShot.Direction = Player.transform.position - PosFire.position;
            shieldShot.NumCollider = 0;
            // Waits until the shot has hit the screen edges four times and finished its flight
            // back.
            yield return new WaitUntil(() => EventBullet(shieldShot));
            AnimSpine.state.SetAnimation(0, "Skill2_End", false);
            PoolManagerController.Bullet.Despawn(shieldShot.transform);
            yield return new WaitForSeconds(0.333f);
        }
    }
   

    public override void OnPlayerRevive()
    {
        
    }

    public override void OnPlayerDie()
    {
       
    }
    /// <summary>
    /// With the ratio at or under the threshold, for example 0.78 against 0.8, the boss is encased
    /// for 5 seconds; Hoi1 stops a second check in the same pass from starting another heal.
    /// </summary>
    IEnumerator CheckHp(float threshold)
    {
        if (HealthBoss.CurrentHealth / HealthBoss.MaxHealth <= threshold && !Hoi1)
        {
            Hoi1 = true;
            transform.DOPause();
            BS = BossStates.Attack;
            AnimSpine.state.SetAnimation(0, "Skill3", true);
            yield return new WaitForSeconds(0.4f);
            // The halves start at x = −4 and x = 4 and meet at the ice block in 0.2 s.
            Ice1.transform.position = new Vector3(-4, Ice.transform.position.y);
            Ice1.SetActive(true);
            Ice1.transform.DOMove(Ice.transform.position, 0.2f).OnComplete(() =>
            {
                numMove++;
                // Only the second tween to finish runs the impact, so the heal starts once.
                if (numMove == 2)
                {
                    CamShake.Shake();
                    PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Ice_Tu, Ice.transform.position, Quaternion.identity);
                    numMove = 0;
                    Ice.SetActive(true);
                    StartCoroutine(DeActiveIce(0.2f));
                    // The target is current health plus 10% of maximum, read when the halves meet:
                    // 600 of 1000 tweens linearly to 700 over 5 s, each step added to health so that
                    // damage taken meanwhile still counts, and completion clears isProtected.
                    float Hp = HealthBoss.CurrentHealth;
                    Hp += HealthBoss.MaxHealth * 0.1f;
                    float lastHp = HealthBoss.CurrentHealth;
                    DOTween.To(value => { HealthBoss.CurrentHealth += value - lastHp; lastHp = value; }, HealthBoss.CurrentHealth, Hp, 5f).SetEase(Ease.Linear).OnComplete(() =>

                    {
                        HealthBoss.isProtected = false;
                    });
                    // Shakes at 4.7 s, shortly before the block breaks at the end of the 5 s wait.
                    Invoke("CameraShake", 4.7f);
                }   
            });
             
            Ice2.transform.position = new Vector3(4, Ice.transform.position.y);
            Ice2.SetActive(true);
            Ice2.transform.DOMove(Ice.transform.position, 0.2f).OnComplete(() =>
            {
                numMove++;
                if (numMove == 2)
                {
                    CamShake.Shake();
                    PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Ice_Tu, Ice.transform.position, Quaternion.identity);
                    numMove = 0;
                    Ice.SetActive(true);
                    if (gameObject.activeInHierarchy)
                    {
                        StartCoroutine(DeActiveIce(0.2f));
                    }
                    float Hp = HealthBoss.CurrentHealth;
                    Hp += HealthBoss.MaxHealth * 0.1f;
                    float lastHp = HealthBoss.CurrentHealth;
                    DOTween.To(value => { HealthBoss.CurrentHealth += value - lastHp; lastHp = value; }, HealthBoss.CurrentHealth, Hp, 5f).SetEase(Ease.Linear).OnComplete(() =>

                    {
                        HealthBoss.isProtected = false;
                    });
                    Invoke("CameraShake", 4.7f);
                }
            });
            
            // Matches the 5 s heal tween, so the block shatters as the heal completes.
            yield return new WaitForSeconds(5f);
            BS = BossStates.None;
            Ice.SetActive(false);
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Ice_Explosive, Ice.transform.position, Quaternion.identity);
            SoundController.PlaySoundEffect(SoundController.Instance.IceBreak);
        }
    }

    void CameraShake()
    {
        CamShake.Shake();
    }
    public override void OnDead()
    {
        base.OnDead();
        GameData.DataAchievements.ArrayAchievements[2]++;
        if (shieldShot.gameObject.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(shieldShot.transform);
        }
        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Boss_Die, transform.position, Quaternion.identity);
        // Posts level complete only while the player's health component is enabled.
        if (PlayerScript.healthPlayer.enabled)
        {
            this.PostEvent(EventID.OnLevelComplete);
        }
        PoolManagerController.Enemy.Despawn(gameObject.transform);
        
    }

    /// <summary>
    /// Polled every frame by the WaitUntil in StartSkill1.
    /// </summary>
    bool EventBullet(B1_Skill1 shot)
    {
        if (shot.NumCollider >=4 && shot.isCom)
        {
            return true;
        }
        return false;
    }

    IEnumerator DeActiveIce(float second)
    {
        yield return new WaitForSeconds(second);
        DeactiveIce();
    }

    void DeactiveIce()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.IceBreak);
        Ice1.SetActive(false);
        Ice2.SetActive(false);
    }

    void ResetHealing()
    {
        Hoi1 = false;
        Hoi2 = false;
        Hoi3 = false;
        Hoi4 = false;
    }

    /// <summary>
    /// Resets the animation and the heal flags so a pooled boss starts clean when spawned again.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        AnimSpine.state.SetAnimation(0, "100%", true);
        ResetHealing();
    }
}
