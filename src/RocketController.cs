/*
 * Runs one pooled missile attack. After a delay, a warning icon and a blinking line show where it
 * will strike; then the rocket sprite drops from y 8 to −8, posts OnEnemyDie and returns itself to
 * the enemy pool. OnEnable resets the visuals and subscribes to game over, which stops all tweens
 * and coroutines; OnDisable unsubscribes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RocketController : MonoBehaviour
{
	public GameObject RocketSprite;
	public GameObject Warning;
	public GameObject LineWaring;
	SpriteRenderer spriteLine;
	[HideInInspector]
	public float PosX;
	[HideInInspector]
	public float Speed;
	[HideInInspector]
	public float TimeWait;
	Vector3 PositionRocket;
	System.Action<object> onGameOverListener;

	void Awake ()
	{
		spriteLine = LineWaring.GetComponentInChildren<SpriteRenderer> ();
		// Caching the lambda keeps one delegate instance, so OnDisable can remove the same
		// listener it registered.
		onGameOverListener = (param) => OnGameOver ();
	}
	void OnEnable ()
	{	
		EventDispatcher.Instance.RegisterListener (EventID.OnGameOver, onGameOverListener);

		// The shared Vector3Manager vector is overwritten and then copied at once; the warning
		// sits 1 unit left of the rocket at y 6.
		Vector3Manager.Instance.POSWARNINGROCKET.x = transform.position.x - 1;
		Vector3Manager.Instance.POSWARNINGROCKET.y = 6f;
		Warning.transform.position = Vector3Manager.Instance.POSWARNINGROCKET;
		Warning.SetActive (false);
		LineWaring.SetActive (false);
		RocketSprite.SetActive (false);
	}

	void OnGameOver ()
	{		
		spriteLine.DOKill ();
		transform.DOKill ();
		RocketSprite.transform.DOKill ();
		StopAllCoroutines ();
	}

	public void StartAttack (float timeWait, float speed)
	{		
		StartCoroutine (CoroutineAttack (timeWait, speed));
	}

	IEnumerator CoroutineAttack (float timeWait, float _speed)
	{		

		yield return new WaitForSeconds (timeWait);
		Warning.SetActive (true);
		LineWaring.SetActive (true);
		spriteLine.color = ColorManager.Instance.ColorDefault;
		// Ten yoyo loops of 0.15 s blink the line for 1.5 s and end on ColorDefault, because an
		// even loop count returns to the start colour.
		spriteLine.DOColor (ColorManager.Instance.ColorDefaultOpacity, 0.15f).SetLoops (10, LoopType.Yoyo).OnComplete (delegate() {
			SoundController.PlaySoundEffect (SoundController.Instance.Missiles);
			LineWaring.SetActive (false);
			Warning.SetActive (false);
			RocketSprite.SetActive (true);
			PositionRocket.x = transform.position.x;
			PositionRocket.y = 8f;
			RocketSprite.transform.position = PositionRocket;
			// SetSpeedBased makes _speed units per second, so the 16-unit drop takes 16/_speed
			// seconds, e.g. 2 s at speed 8.
			RocketSprite.transform.DOMoveY (-8f, _speed).SetSpeedBased (true).SetEase (Ease.Linear).OnComplete (delegate() {
				this.PostEvent (EventID.OnEnemyDie);
				PoolManagerController.Enemy.Despawn (this.gameObject.transform);
				});

		});
	}




	void OnDisable ()
	{		
		EventDispatcher.Instance.RemoveListener (EventID.OnGameOver, onGameOverListener);

		spriteLine.DOKill ();
		RocketSprite.transform.DOKill ();
		StopAllCoroutines ();
	}
}
