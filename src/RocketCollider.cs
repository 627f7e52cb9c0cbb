/*
 * Implements IHealth with empty damage and trigger handlers, and kills any DOTween tweens on its
 * transform when disabled.
 */
using UnityEngine;

public class RocketCollider : MonoBehaviour, IHealth
{
	public RocketCollider ()
	{
	}

	public void TakeDamage (int damage)
	{	
	}


	void OnTriggerEnter2D (Collider2D coll)
	{
	}

	void OnDisable ()
	{		
		DG.Tweening.ShortcutExtensions.DOKill (transform);
	}
}
