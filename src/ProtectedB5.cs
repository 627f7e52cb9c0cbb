/*
 * Pooled guard that rises to y = 5 while protected, then sweeps side to side. On OnStateDead it
 * swaps its sprite, slides to x = ±2.5 and increments NumProtectDie on the B5 instance found in
 * Start. On the second death it clears that instance's HealthBoss protection. Revival resets its
 * own health and that count, and restores the protection.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ProtectedB5 : MonoBehaviour, IHealth
{
    private HealthController Health;
    private SpriteRenderer Sprite;
    public bool isRight;
    public Sprite[] Sprites;
    private B5 BossScript;
   
    void Awake()
    {
        Health = GetComponent<HealthController>();
        Sprite = GetComponent<SpriteRenderer>();
    }
    private void OnEnable()
    {
        // Protection holds for the three-second rise and is cleared only in the tween's
        // completion.
        Health.isProtected = true;
        Sprite.sprite = Sprites[1];
        transform.DOMoveY(5, 3).OnComplete(() =>
        {
            Health.isProtected = false;
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(LoopMove());
            }
        });
    }
    void Start()
    {
        BossScript = GameObject.FindObjectOfType<B5>();
        Health.OnStateDead += OnDead;
        
    }
    public void TakeDamage(int damage)
    {
        Health.CurrentHealth -= damage;
    }
    private void OnGameOver()
    {
        if(PoolManagerController.Enemy.IsSpawned(transform))
        {
            PoolManagerController.Enemy.Despawn(transform);
        }
    }
    private void OnDead()
    {
        BossScript.NumProtectDie++;
        // The count must equal exactly 2, so a third death changes nothing until Revival sets the
        // count back to 0.
        if(BossScript.NumProtectDie ==2)
        {
            BossScript.HealthBoss.isProtected = false;
        }
        Sprite.sprite = Sprites[0];
        if (isRight)
        {
            // Pausing stops the yoyo sweep before the new slide tween starts.
            transform.DOPause();
            transform.DOMoveX(2.5f,2).SetEase(Ease.Linear);
        }
        else
        {
            transform.DOPause();
            transform.DOMoveX(-2.5f,2).SetEase(Ease.Linear);
        }
    }
    public void Revival()
    {
        if(gameObject.activeInHierarchy)
        {
            Health.ResetHealth();
            Sprite.sprite = Sprites[1];
            BossScript.NumProtectDie = 0;
            BossScript.HealthBoss.isProtected = true;
            StartCoroutine(LoopMove());
        }
    }
    IEnumerator LoopMove()
    {
        yield return new WaitForSeconds(0.7f);
        if (isRight)
        {
            // Yoyos forever between the current x and -3 (right guard) or 3 (left guard), 3.5 s
            // each way, until DOKill on disable.
            transform.DOMoveX(-3, 3.5f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
        }
        else
        {
            transform.DOMoveX(3, 3.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        }
    }
    private void OnDisable()
    {
        transform.DOKill();
    }
    private void OnDestroy()
    {
        Health.OnStateDead -= OnDead;
      
    }
}
