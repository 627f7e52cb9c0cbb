/*
 * Exposes a HealthController reference, set in the Inspector, on its own GameObject.
 */
using UnityEngine;

public class EnemyCollider : MonoBehaviour
{
    public HealthController HealthEnemy;
}
