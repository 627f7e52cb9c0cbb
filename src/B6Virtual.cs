/*
 * Moves a pooled skill 3 copy to a given world position over 1.3 s, then returns it to the enemy
 * pool.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class B6Virtual : MonoBehaviour
{
    public void AttackPlayer(Vector3 posTartget)
    {
        transform.DOMove(posTartget, 1.3f).OnComplete(() => { AttackComplete(); });
    }

    private void AttackComplete()
    {
        PoolManagerController.Enemy.Despawn(transform);
    }
}
