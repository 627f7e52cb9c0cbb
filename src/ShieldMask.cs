/*
 * Reveals a sprite mask by lowering its alpha cutoff from 1 toward 0 in steps of 0.035, then
 * waits, raises the static OnDespawn event and returns itself to the Others pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShieldMask : MonoBehaviour
{
    private SpriteMask SpMask;

    public static event System.Action OnDespawn;

    private void Awake()
    {
        SpMask = GetComponent<SpriteMask>();
    }
    private void OnEnable()
    {
        SpMask.alphaCutoff = 1;
        StartCoroutine(Create());
    }
    IEnumerator Create()
    {
        // Steps of 0.035 take 29 ticks to pass zero (0.02 after 28 ticks), with one shared wait
        // per tick.
        while (SpMask.alphaCutoff > 0f)
        {
            SpMask.alphaCutoff -= 0.035f;
            yield return WaiForSecondManager.Instance.WFSSHIELD1;
        }
        yield return WaiForSecondManager.Instance.WFSSHIELD2;
        OnDespawn?.Invoke();
        if (PoolManagerController.Others.IsSpawned(transform))
        {
            PoolManagerController.Others.Despawn(transform);
        }
    }

}
