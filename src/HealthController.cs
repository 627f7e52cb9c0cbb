using UnityEngine;

public class HealthController : MonoBehaviour
{
    /// <summary>
    /// The maximum state of health.
    /// </summary>
    public float MaxHealth;

    /// <summary>
    /// Would the state is immortal?
    /// </summary>
    public bool isProtected = false;

    /// <summary>
    /// When the current health state become zero, the death event will be invoked.
    /// </summary>
    public event System.Action OnStateDead;
    public event System.Action<float> OnHealthChange;

    /// <summary>
    /// The current health state.
    /// </summary>
    protected float currentHealth = 0f;
    public float CurrentHealth
    {
        get { return currentHealth; }
        set
        {
            if (currentHealth == 0)
                return;
            if (!isProtected && value != currentHealth)
            {
                currentHealth = Mathf.Clamp (value, 0, MaxHealth);
                if (OnHealthChange != null)
                    OnHealthChange.Invoke (currentHealth);
            }
            if (currentHealth == 0f)
            {
                if (OnStateDead != null)
                {
                    OnStateDead.Invoke ();
                }
            }
        }
    }


    public void ResetHealth()
    {
        currentHealth = MaxHealth;
    }
    void OnEnable()
    {
        ResetHealth ();
    }
    void Start()
    {
        ResetHealth ();
    }
}
