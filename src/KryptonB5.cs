/*
 * Slides a pooled object to y = -5.5 over 1.2 s when enabled, and fades its shield sprite to a
 * given colour over 1 s on request. On disable it stops both tweens and parks the object at (0,
 * -7.3, 0).
 */
using DG.Tweening;
using UnityEngine;

public class KryptonB5 : MonoBehaviour {
    private SpriteRenderer SpriteShield;
    public GameObject Shield;

    private void Awake()
    {
        SpriteShield = Shield.GetComponent<SpriteRenderer>();
    }

    void OnEnable ()
    {
        transform.DOMoveY(-5.5f, 1.2f);
	}

	void Start () {
    }
    void OnUI(int param)
    {
        OnGameOver();
    }
    void OnGameOver()
    {
        if (PoolManagerController.Enemy.IsSpawned(transform))
        {
            PoolManagerController.Enemy.Despawn(transform);
        }
    }
	public void ChangeColorShield(Color _color)
    {
        SpriteShield.DOColor(_color, 1f);
    }

    private void OnDisable()
    {
        SpriteShield.DOKill();
        transform.DOKill();
        transform.position = new Vector3(0, -7.3f, 0);
    }

    private void OnDestroy()
    {
    }
}
