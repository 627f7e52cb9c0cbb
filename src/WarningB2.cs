/*
 * Blinking warning sprite that fades between full and half colour every 0.15 s. If IsDespawn2 is
 * set, it returns its parent to the Others pool after TimeDespawn seconds, and DesapwnObj does the
 * same when IsDespawn is set.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WarningB2 : MonoBehaviour
{
    private SpriteRenderer Sprite;
    private Color colorLineInit, colorLineNew;
    public bool IsDespawn, IsDespawn2;
    [SerializeField] private float TimeDespawn;
    private void Awake()
    {
        Sprite = GetComponent<SpriteRenderer>();
        colorLineInit = new Color(1, 1, 1, 1);
        // Dividing the colour halves every channel, alpha included, giving (0.5, 0.5, 0.5, 0.5).
        colorLineNew = colorLineInit / 2;
    }
    private void OnEnable()
    {
        StartCoroutine(Despawn2(TimeDespawn));
        LoopColor();
    }
    private void OnBossDie(int param)
    {
        DesapwnObj();
    }
    private void DesapwnObj()
    {
        if (IsDespawn)
        {
            if (gameObject.activeInHierarchy)
            {
                // The parent, not this object, is the instance returned to the pool.
                PoolManagerController.Others.Despawn(transform.parent);
            }
        }
    }
    IEnumerator Despawn2(float second)
    {
        yield return new WaitForSeconds(second);
        if(IsDespawn2)
        {
            if (gameObject.activeInHierarchy)
            {
                PoolManagerController.Others.Despawn(transform.parent);
            }
        }
    }
    private void LoopColor()
    {
        Sprite.color = colorLineInit;
        // The loop runs until the DOKill calls in OnDisable.
        Sprite.DOColor(colorLineNew, 0.15f).SetLoops(-1, LoopType.Yoyo);
    }
    private void OnDisable()
    {
        Sprite.DOKill();
        transform.DOKill();
    }
}
