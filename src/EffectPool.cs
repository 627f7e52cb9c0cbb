/*
 * Returns a pooled effect to the effect pool once LiveTime seconds of scaled time have passed
 * since it was enabled. The destroyed flag, reset on each enable, keeps Despawn to one call per
 * activation.
 */
using UnityEngine;

public class EffectPool : MonoBehaviour
{
    [SerializeField] private float LiveTime;
    [SerializeField] private bool IsSetParent;
    private float startTime;
    private bool destroyed = false;
    void OnEnable()
    {
        startTime = Time.time;
        destroyed = false;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - startTime >= LiveTime)
        {
            DestroySelf();
        }
    }
    private void DestroySelf()
    {
        if (!destroyed)
        {
            PoolManagerController.Effect.Despawn(this.transform);
            destroyed = true;
        }
    }
}
