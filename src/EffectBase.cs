/*
 * Parents the effect under the effect manager, schedules Remove LifeTime seconds after each
 * enable, and cancels it on disable.
 */
using UnityEngine;

public class EffectBase : MonoBehaviour
{
    public float LifeTime = 1f;

    private void Awake()
    {
        transform.SetParent(EffectManager.Instance.transform);
        if (name == "SmallIce")
        {

        }
    }

    private void OnEnable()
    {
        Invoke("Remove", LifeTime);
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    private void Remove()
    {
    }
}
