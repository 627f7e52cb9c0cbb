/*
 * Plays the particle system each time the object is enabled, and after timeAlive seconds returns
 * it to the effect pool if the pool still lists it as spawned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FX_AutoDeactive : MonoBehaviour {

	ParticleSystem fx;
	public float timeAlive = 0.2f;
	
	void Awake () {
		fx = GetComponent<ParticleSystem>();
	}

	void OnEnable () {
		fx.Play();
		StartCoroutine(DeactiveByTime(timeAlive));
	}
	
	IEnumerator DeactiveByTime(float time){
		yield return new WaitForSeconds(timeAlive);
		if(PoolManagerController.Effect.IsSpawned(transform))
        {
            PoolManagerController.Effect.Despawn(transform);
        }
	}
}
