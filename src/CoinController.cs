/*
 * Pooled coin that, each time it is enabled, gets a random push, fades to a second color after 1.5
 * s and returns itself to the pool after 2.6 s. UI and restart events despawn it early. Every
 * despawn path checks IsSpawned first, so a coin already back in the pool is not despawned again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CoinController : MonoBehaviour {

    private Rigidbody2D rigidBody;
    private Vector2 Force;
    public SpriteRenderer _Sprite;
    private System.Action<object> onUIHandler;
    private System.Action<object> onRestartHandler;

    /// <summary>
    /// Runs before OnEnable, so the body is cached before the first push.
    /// </summary>
    public virtual void Awake () {
		rigidBody = GetComponent<Rigidbody2D> ();
	}

    private void Start()
    {
        // The handlers are kept in fields so that OnDestroy can remove these same delegate
        // instances.
        onUIHandler = (param) => OnUI((int)param);
        onRestartHandler = (param) => OnRestart();
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, onUIHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onRestartHandler);
    }
    void OnRestart()
    {
        if (PoolManagerController.Item.IsSpawned(transform))
            PoolManagerController.Item.Despawn(transform);
    }
    void OnUI(int index)
    {
        // Stops the color fade before the coin goes back to the pool.
        transform.DOKill();
        if (PoolManagerController.Item.IsSpawned(transform))
            PoolManagerController.Item.Despawn(transform);
    }
    public virtual void OnEnable()
    {
        _Sprite.color = ColorManager.Instance.ColorDefault;
        // Each axis is drawn from -200 to 200. For example, (150, -80) pushes the coin right and
        // down.
        Force.x = Random.Range(-200f, 200f);
        Force.y = Random.Range(-200f, 200f);
        rigidBody.AddForce(Force);
        // The fade starts at 1.5 s and lasts 0.5 s, so it ends at 2.0 s, before the despawn at 2.6
        // s.
        StartCoroutine(ChangeColor(1.5f));
        StartCoroutine(DestroyCoin(2.6f));
    }
    IEnumerator ChangeColor(float second)
	{
		yield return new WaitForSeconds(second);
		_Sprite.DOColor(ColorManager.Instance.ColorDefault2,0.5f);
	} 
	IEnumerator DestroyCoin(float second)
	{
		yield return new WaitForSeconds(second);
		RemoveAffterSomeSecond();
	}
	public void RemoveAffterSomeSecond()
	{
        if (PoolManagerController.Item.IsSpawned(transform))
            PoolManagerController.Item.Despawn(transform);
	}
	public virtual void OnDisable()
	{
        transform.DOKill();
        CancelInvoke ();
	}
    private void OnDestroy()
    {
        // The handlers stay null if Start never ran.
        if (onUIHandler != null)
            EventDispatcher.Instance.RemoveListener(EventID.OnUI, onUIHandler);
        if (onRestartHandler != null)
            EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onRestartHandler);
    }
}
