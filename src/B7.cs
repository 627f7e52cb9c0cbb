/*
 * Drives a two-form boss fight as one repeating attack cycle built on the Boss base class. Attack
 * runs skills 1 to 5 in order. Skills 1 and 2 run only while the second skeleton AnimSpine2 is
 * hidden. Skill 3 reveals it once the health ratio drops below 0.4, and skills 4 and 5 run only
 * after that. BS and the AutoMove invoke decide whether the base class may wander the boss. The
 * IsComplete flags gate the end of each skill, and two pooled prefab lists are refilled and
 * shuffled before each barrage.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class B7 : Boss
{
    #region Variable
    public GameObject BulletS2_1;
    public GameObject BulletS2_2;
    public GameObject BulletS2_3;
    public GameObject E12;
    public GameObject E13;
    public GameObject E14;

    public GameObject Fx_Dola1;
    public GameObject Fx_Dola2;
    public GameObject Fx_Skill2;
    public GameObject Fx_Skill3;

    public SkeletonAnimation AnimSpine2;

    public GameObject Darts;

    public Transform PosFire;

    public Transform PosLeft;
    public Transform PosRight;

    /// <summary>
    /// Completion flags awaited by WaitUntil at the end of each skill; ResetSkill clears only the
    /// first two.
    /// </summary>
    bool IsCompleteSkill1;
    bool IsCompleteSkill2;
    bool IsCompleteSkill4;
    bool IsCompleteSkill5;

    /// <summary>
    /// Meteor prefabs for SpawnMeteoriCenter: 21 references, seven of each BulletS2 prefab, rebuilt
    /// and shuffled on every call.
    /// </summary>
    public List<GameObject> ListBulletDolar;
    /// <summary>
    /// Enemy prefabs for skill 5, refilled with ten references (3 E12, 3 E13, 4 E14) and emptied
    /// again by CompleteSkill5.
    /// </summary>
    public List<GameObject> ListEnemy;


    /// <summary>
    /// Hit area of the first form; skill 3 swaps it for the polygon collider of the second form.
    /// </summary>
    public BoxCollider2D BoxCol;
    public PolygonCollider2D PolyCol;
    #endregion

    public GameObject Rocket;

    public override void Awake()
    {
        base.Awake();
        // Replaces any list serialized on the component, so the meteor pool starts empty.
        ListBulletDolar = new List<GameObject>();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Each spawn from the pool starts in the first form: box collider on, second skeleton
        // hidden.
        ActiveBox(true, false);
        AnimSpine2.gameObject.SetActive(false);
        AnimSpine.gameObject.SetActive(true);
    }

    void ActiveBox(bool isBox, bool isPoly)
    {
        BoxCol.enabled = isBox;
        PolyCol.enabled = isPoly;
    }

    void ReserverListDolar()
    {
        AddListDolar();
        RandomList(ListBulletDolar);
    }

    void ResertListEnemy()
    {
        AddListEnemy();
        RandomList(ListEnemy);
    }

    /// <summary>
    /// Walks the list once, swapping each slot with a randomly drawn slot and drawing a new target
    /// after every swap; on an empty list the loop body never runs.
    /// </summary>
    void RandomList(List<GameObject> list)
    {
        int x = Random.Range(0, list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            GameObject temp = list[i];
            list[i] = list[x];
            list[x] = temp;
            x = Random.Range(0, list.Count);
        }
    }

    void AddListDolar()
    {
        AddListDolar(BulletS2_1, 7, ListBulletDolar);
        AddListDolar(BulletS2_2, 7, ListBulletDolar);
        AddListDolar(BulletS2_3, 7, ListBulletDolar);
    }

    void AddListEnemy()
    {
        AddListDolar(E12, 3, ListEnemy);
        AddListDolar(E13, 3, ListEnemy);
        AddListDolar(E14, 4, ListEnemy);
    }

    /// <summary>
    /// Appends the same prefab reference num times, so a larger count raises that prefab's share of
    /// the shuffled list; serves both the meteor and the enemy list.
    /// </summary>
    void AddListDolar(GameObject obj, int num, List<GameObject> list)
    {
        for (int i = 0; i < num; i++)
        {
            list.Add(obj);
        }
    }

    #region Event Listener && EventAction
    public override void OnPlayerDie() { }

    public override void OnPlayerRevive() { }
    #endregion

    #region Behaviour
    public override IEnumerator Attack()
    {
        // Keeps cycling only while health divided by max health is above zero and at most one;
        // once it leaves that range the cycle stops after the current pass.
        while (HealthBoss.CurrentHealth / HealthBoss.MaxHealth > 0 && HealthBoss.CurrentHealth / HealthBoss.MaxHealth <= 1)
        {
            // Each skill is a nested coroutine, so the next one starts only after the previous one
            // has finished; the guard inside each skill skips it in the wrong form.
            yield return StartSkill1();

            yield return StartSkill2();

           yield return StartSkill3();

            yield return StartSkill4();

            yield return StartSkill5();
        }
    }

    IEnumerator StartSkill1()
    {
        // First form only: after a 2 s pause it fires three volleys, each a fan of five darts from
        // PosFire at -30, -15, 0, 15 and 30 degrees, 0.47 s after the attack animation starts.
        if (!AnimSpine2.gameObject.activeInHierarchy)
        {
            ResetSkill();
            yield return new WaitForSeconds(2);
            for (int i = 0; i < 3; i++)
            {
                AnimSpine.state.SetAnimation(0, "Attack_01", false);
                yield return new WaitForSeconds(0.47f);
                int angle = -30;
                for (int j = 0; j < 5; j++)
                {
                    PoolManagerController.Bullet.Spawn(Darts, PosFire.position, Quaternion.Euler(0, 0, angle));
                    angle += 15;
                }
                // After the third volley the idle loop resumes and the flag is set, so the
                // WaitUntil below returns at once.
                if (i == 2)
                {
                    yield return new WaitForSeconds(0.2f);
                    AnimSpine.state.SetAnimation(0, "animation", true);
                    IsCompleteSkill1 = true;
                }
            }
            yield return new WaitUntil(() => IsCompleteSkill1);
        }
    }
    void ResetSkill()
    {
        IsCompleteSkill1 = false;
        IsCompleteSkill2 = false;
    }
    IEnumerator StartSkill2()
    {
        if (!AnimSpine2.gameObject.activeInHierarchy)
        {
            ResetSkill();
            // Sets BS back to None and schedules AutoMove again, so the boss wanders during the 4
            // s wait.
            MoveCotinue();
            yield return new WaitForSeconds(4);
            // Killing the wander tween, setting BS to Attack and cancelling AutoMove keeps any
            // wander call from overriding the move to the attack position.
            transform.DOKill();
            BS = BossStates.Attack;
            CancelInvoke(MoveFunction);
            transform.DOMove(Vector3Manager.Instance.POSATTACKBOS, 1);
            AnimSpine.state.SetAnimation(0, "Attack_02", false);
            PoolManagerController.Effect.Spawn(Fx_Dola2, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.4f);
            // Spawned at a fixed world point 6.2 units up, not relative to the boss.
            PoolManagerController.Effect.Spawn(Fx_Dola1, Vector3.up * 6.2f, Quaternion.identity);

            yield return new WaitForSeconds(0.8f);
            AnimSpine.state.SetAnimation(0, "animation", true);
            MoveCotinue();
            yield return new WaitForSeconds(0.3f);
            // Blocks until every meteor has dropped; SpawnMeteoriCenter sets IsCompleteSkill2 as
            // its last step, so the WaitUntil after it passes immediately.
            yield return SpawnMeteoriCenter();
            yield return new WaitUntil(() => IsCompleteSkill2);
            MoveCotinue();
        }
    }

    IEnumerator StartSkill3()
    {
        // Runs while the first form is shown and the health ratio is below 0.4; afterwards
        // AnimSpine2 is active, so this guard and those of skills 1 and 2 fail on later passes.
        if (!AnimSpine2.gameObject.activeInHierarchy && HealthBoss.CurrentHealth / HealthBoss.MaxHealth < 0.4f)
        {
            transform.DOKill();
            BS = BossStates.Attack;
            CancelInvoke(MoveFunction);
            transform.DOMove(Vector3Manager.Instance.POSATTACKBOS, 1);
            AnimSpine.state.SetAnimation(0, "Setup", false);
            yield return new WaitForSeconds(1);
            AnimSpine.transform.DOScale(new Vector3(0.65f, 0.65f, 1), 0.4f);
            AnimSpine2.gameObject.SetActive(true);
            AnimSpine2.state.TimeScale = 0.75f;
            AnimSpine2.state.SetAnimation(0, "Setup", false);
            yield return new WaitForSeconds(1);
            // Tweens health linearly from its current value to 80 percent of max over 5 s (300 of
            // 1000 climbs to 800), and lifts protection only when the tween completes.
            DOTween.To(value => { HealthBoss.CurrentHealth = value; }, HealthBoss.CurrentHealth, HealthBoss.MaxHealth * 0.8f, 5).SetEase(Ease.Linear).OnComplete(() => { HealthBoss.isProtected = false; });
            yield return new WaitForSeconds(1);
            AnimSpine2.state.TimeScale = 1;
            AnimSpine2.state.SetAnimation(0, "animation", true);
            // From here hits land on the polygon collider; the first skeleton is hidden after its
            // 3 s setup sequence.
            ActiveBox(false, true);
            AnimSpine.gameObject.SetActive(false);
        }
    }

    IEnumerator StartSkill4()
    {
        // Second form only: two rounds, each spawning an effect 0.9 units above PosLeft and
        // PosRight and, 0.15 s later, a rocket from each, giving four rockets in about 3.4 s
        // including the first 1 s wait.
        if (AnimSpine2.gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(1);
            for (int i = 0; i < 2; i++)
            {
                AnimSpine2.state.SetAnimation(0, "Attack_01", false);
                yield return new WaitForSeconds(0.35f);
                PoolManagerController.Bullet.Spawn(Fx_Skill2, new Vector3(PosLeft.position.x, PosLeft.position.y + 0.9f, 0), Quaternion.identity);
                PoolManagerController.Bullet.Spawn(Fx_Skill2, new Vector3(PosRight.position.x, PosRight.position.y + 0.9f, 0), Quaternion.identity);

                yield return new WaitForSeconds(0.15f);

                PoolManagerController.Bullet.Spawn(Rocket, PosLeft.position, Quaternion.identity);
                PoolManagerController.Bullet.Spawn(Rocket, PosRight.position, Quaternion.identity);

                yield return new WaitForSeconds(0.7f);
            }
            AnimSpine2.state.SetAnimation(0, "animation", true);
            IsCompleteSkill4 = true;
            yield return new WaitUntil(() => IsCompleteSkill4);
        }
    }

    IEnumerator StartSkill5()
    {
        // Second form only: after 2 s it spawns the first ten ListEnemy entries at the boss
        // position, one every 0.6 s, then idles for 3 s.
        if (AnimSpine2.gameObject.activeInHierarchy)
        {
            AnimSpine2.state.SetAnimation(0, "animation", true);
            yield return new WaitForSeconds(2f);
            int count = 0;
            ResertListEnemy();
            while (count < 10)
            {
                AnimSpine2.state.SetAnimation(0, "Attack_02", true);
                yield return new WaitForSeconds(0.3f);
                PoolManagerController.Enemy.Spawn(ListEnemy[count], transform.position, Quaternion.identity);
                yield return new WaitForSeconds(0.3f);
                count++;
            }
            AnimSpine2.state.SetAnimation(0, "animation", true);
            yield return new WaitForSeconds(3);
            // CompleteSkill5 returns true on its first call, so this step only empties ListEnemy
            // and ends the skill.
            yield return new WaitUntil(() => CompleteSkill5());
        }
    }

    bool CompleteSkill5()
    {
        ListEnemy.Clear();
        IsCompleteSkill5 = true;
        return IsCompleteSkill5;
    }


    public IEnumerator SpawnMeteoriCenter()
    {
        // Clearing before the refill keeps the pool at exactly 21 shuffled entries for each
        // barrage.
        ListBulletDolar.Clear();
        ReserverListDolar();
        List<int> ListIndex = new List<int>();
        ListIndex.Clear();
        List<Vector3> ListPos = new List<Vector3>();
        ListPos.Clear();
        // ListPos[i] is the x of the previous meteor; seeding it with zero makes the first meteor
        // keep at least 1.5 units from the centre.
        ListPos.Add(Vector3.zero);
        // One meteor per iteration, 0.15 s apart, so the 21 drops take about 3.15 s.
        for (int i = 0; i < ListBulletDolar.Count; i++)
        {
            // Draws indices until it finds an unused one; the inner loop then redraws x between
            // -3.5 and 3.5 until it lies at least 1.5 from the previous meteor, spawns the meteor
            // at height 7 and leaves both loops.
            while (ListIndex.Count != ListBulletDolar.Count)
            {
                int index = Random.Range(0, ListBulletDolar.Count);
                if (ListIndex.Contains(index))
                {
                    index = Random.Range(0, ListBulletDolar.Count);
                }
                else
                {
                    ListIndex.Add(index);
                    while (true)
                    {
                        float xs = Random.Range(-3.5f, 3.5f);
                        if (Mathf.Abs(xs - ListPos[i].x) < 1.5f)
                        {
                            xs = Random.Range(-3.5f, 3.5f);
                        }
                        else
                        {
                            Vector3 posSkill2 = new Vector3(xs, 7f, 0);
                            ListPos.Add(posSkill2);
                            CreateMeteori(ListBulletDolar[index].gameObject, posSkill2);
                            break;
                        }
                    }
                    break;
                }
            }
            yield return new WaitForSeconds(0.15f);
        }
        IsCompleteSkill2 = true;
    }


    void CreateMeteori(GameObject _meteor, Vector3 _pos)
    {
        PoolManagerController.Bullet.Spawn(_meteor, _pos, Quaternion.identity);
    }
    #endregion

    public override void OnDisable()
    {
        base.OnDisable();
        // Puts the first skeleton back on its idle loop, so a reused boss does not resume a skill
        // animation.
        AnimSpine.state.SetAnimation(0, "animation", true);
    }

    public override void OnDead()
    {
        base.OnDead();
        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Boss_Die, transform.position, Quaternion.identity);
        // Level completion is posted only while the player's health component is enabled.
        if (PlayerScript.healthPlayer.enabled)
        {
            this.PostEvent(EventID.OnLevelComplete);
        }

        // Returns the boss to the enemy pool; the base OnDisable then parks it and stops its
        // movement.
        PoolManagerController.Enemy.Despawn(transform);

    }

    void Update()
    {
        // Debug builds only: each press of Space deals 300 damage.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Space))
        {
            TakeDamage(300);
        }
    }

}
