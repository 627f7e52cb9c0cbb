/*
 * Returns itself to the Others pool 0.5 seconds after each enable. Disabling the object first
 * stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WarningB6 : MonoBehaviour
{
    private void OnEnable()
    {
            StartCoroutine(DespawnTrans());
    }
    IEnumerator DespawnTrans()
    {
        yield return new WaitForSeconds(0.5f);
        PoolManagerController.Others.Despawn(transform);
    }
}
