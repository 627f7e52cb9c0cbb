/*
 * Implements IHealth with a TakeDamage that leaves all state unchanged.
 */
using UnityEngine;

public class BossController : MonoBehaviour,IHealth {

	public void TakeDamage(int damage)
    {
    }
}
