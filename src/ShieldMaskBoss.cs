/*
 * Pooled shield that fades in its sprite mask over 0.3 s on enable and flashes a hit sprite for
 * 0.15 s whenever a Bullet-tagged collider enters. At 4.9 s it turns off its collider and fades
 * the mask out over 0.2 s. Game over, restart, UI and player-death events return it to the bullet
 * pool.
 */
using DG.Tweening;
using UnityEngine;

public class ShieldMaskBoss : MonoBehaviour
{
    [HideInInspector]
    public SpriteMask SpMask;
    public SpriteRenderer Sprite, SpriteCol;
    private CircleCollider2D CirBox;
    private void Awake()
    {
        SpMask = GetComponent<SpriteMask>();
        // Child order matters: child 0 is the main sprite and child 1 is the hit flash.
        Sprite = transform.GetChild(0).GetComponent<SpriteRenderer>();
        SpriteCol = transform.GetChild(1).GetComponent<SpriteRenderer>();
        CirBox = GetComponent<CircleCollider2D>();
    }
    private void Start()
    {
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, (param) => OnGameOver());
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, (param) => OnGameOver());
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, (param) => OnUI((int)param));
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerDie, (param) => OnPlayerDie());
    }
    private void OnPlayerDie()
    {
        OnGameOver();
    }
    private void OnUI(int param)
    {
        OnGameOver();
    }

    private void OnGameOver()
    {
        if(PoolManagerController.Bullet.IsSpawned(transform))
        {
            PoolManagerController.Bullet.Despawn(gameObject.transform);
        }
    }
    private void OnEnable()
    {
        CirBox.enabled = true;
        SpriteCol.gameObject.SetActive(false);
        SpMask.alphaCutoff = 1;
        // Tweens the cutoff from 1 to 0. A lower cutoff lets more of the masked sprites show.
        DOTween.To(value => SpMask.alphaCutoff = value, SpMask.alphaCutoff, 0, 0.3f);
        // This call only fades the shield out and does not despawn it, so the object stays spawned
        // until one of the events removes it.
        Invoke("DespawnObj",4.9f);
    }
    private void DespawnObj()
    {
        CirBox.enabled = false;
        DespawnSpCol();
        DOTween.To(value => SpMask.alphaCutoff = value, SpMask.alphaCutoff, 1, 0.2f);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Bullet")
        {
            SoundController.PlaySoundEffect(SoundController.Instance.ShieldHit2);
            SpriteCol.gameObject.SetActive(true);
            // Each hit schedules another hide. The activeInHierarchy check turns the extra calls
            // into no-ops.
            Invoke("DespawnSpCol",0.15f);
        }
    }
    private void DespawnSpCol()
    {
        if(SpriteCol.gameObject.activeInHierarchy)
        {
            SpriteCol.gameObject.SetActive(false);
        }
    }
    private void OnDisable()
    {
            SpMask.alphaCutoff = 1;
    }
}
