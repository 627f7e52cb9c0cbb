/*
 * Runs a two-ended laser hazard. StartMove1 and StartMove2 each place one end at y = 7 and, after
 * its own delay, tween it down to y = -8; once both ends have landed, the hazard posts OnEnemyDie
 * and despawns itself. Meanwhile Update alternates between an on phase lasting limitOn seconds and
 * an off phase lasting limitOff seconds, swapping sprites. In the on phase it casts along the beam
 * every frame and deals 1000 damage to what it hits. The line renderer is stretched between the
 * two ends each frame and its width is faded in steps by coroutines.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserController : MonoBehaviour {
    private Vector3 PositionLaser1, PositionLaser2;
    public LineRenderer laserFX;
    public SpriteRenderer Laser1, Laser2;
    public Sprite[] LaserDecorate, SpriteLaser;
    [SerializeField]
    private GameObject TrangTri1, TrangTri2;
    private float timeOn;
    private bool isOn;
    private float limitOn, limitOff;
    /// <summary>
    /// Counts landed ends; both completion callbacks share it, and reaching 2 means the hazard is
    /// finished.
    /// </summary>
    private int numLaserDie = 0;
    public LayerMask layerMask;
    private float _radius = 0.1f;
    private System.Action<object> onGameOverListener;
    private void Awake() {
        laserFX.useWorldSpace = true;
        laserFX.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reset here because the object is pooled: without it a reused laser would start with a stale
    /// count and could despawn after only one end lands.
    /// </summary>
    private void OnEnable() {
        numLaserDie = 0;
        isOn = false;
        if (onGameOverListener == null)
            onGameOverListener = (param) => OnGameOver();
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, onGameOverListener);
    }

    private void OnGameOver() {
        if (gameObject.activeInHierarchy) {
            // Vector3.up * 7 is (0, 7, 0), so both ends jump back to the top at x = 0 before the
            // object is returned to the pool.
            Laser1.transform.position = Vector3.up * 7;
            Laser2.transform.position = Vector3.up * 7;
            StopAllCoroutines();
            if (PoolManagerController.Enemy.IsSpawned(transform))
                PoolManagerController.Enemy.Despawn(transform);
        }
    }

    /// <summary>
    /// Both limits must be set before the first Update, since the phase timer compares against them
    /// from the first frame.
    /// </summary>
    public void SetTimeLifeLaserOn(float _time) {
        limitOn = _time;
    }
    public void SetTimeLifeLaserOff(float _time) {
        limitOff = _time;
    }
    /// <summary>
    /// posX sets only the horizontal start; y is fixed at 7, so both ends fall the same 15 units to
    /// y = -8.
    /// </summary>
    public void StartMove1(float timeWait1, float posX, float speed) {
        PositionLaser1.x = posX;
        PositionLaser1.y = 7;
        Laser1.transform.position = PositionLaser1;
        StartCoroutine(CoroutineStartLaser1(timeWait1, speed));
    }

    public void StartMove2(float timeWait2, float posX, float speed) {
        PositionLaser2.x = posX;
        PositionLaser2.y = 7;
        Laser2.transform.position = PositionLaser2;
        StartCoroutine(CoroutineStartLaser2(timeWait2, speed));
    }

    IEnumerator CoroutineStartLaser1(float _timeWait, float _speed) {
        yield return new WaitForSeconds(_timeWait);
        Laser1.transform.DOMoveY(-8, _speed).SetSpeedBased(true).SetEase(Ease.InCubic).OnComplete(() => {
            numLaserDie++;
            // The clamp keeps the count at 2 if a callback fires again, so the despawn check still
            // matches exactly 2.
            numLaserDie = Mathf.Clamp(numLaserDie, 0, 2);
            if (numLaserDie == 2) {
                this.PostEvent(EventID.OnEnemyDie);
                if (gameObject.activeInHierarchy)
                    PoolManagerController.Enemy.Despawn(transform);
            }
        });
    }

    IEnumerator CoroutineStartLaser2(float _timeWait, float _speed) {
        yield return new WaitForSeconds(_timeWait);
        Laser2.transform.DOMoveY(-8, _speed).SetSpeedBased(true).SetEase(Ease.InCubic).OnComplete(() => {
            numLaserDie++;
            numLaserDie = Mathf.Clamp(numLaserDie, 0, 2);
            if (numLaserDie == 2) {
                this.PostEvent(EventID.OnEnemyDie);
                if (gameObject.activeInHierarchy)
                    PoolManagerController.Enemy.Despawn(transform);
            }
        });
    }

    /// <summary>
    /// The phase logic runs before the line endpoints are updated, so the beam drawn each frame
    /// follows where the tweens have moved the ends.
    /// </summary>
    void Update() {
        OnOffLaser();
        laserFX.SetPosition(0, Laser1.transform.position);
        laserFX.SetPosition(1, Laser2.transform.position);
    }

    /// <summary>
    /// timeOn is shared by both phases and reset at each switch. With limitOn 2 and limitOff 3, for
    /// example, the beam damages for 2 seconds, then is off for 3, and so on. Each phase reads
    /// child i of TrangTri2 for every child of TrangTri1, so both need at least as many children.
    /// </summary>
    private void OnOffLaser() {
        if (isOn) {
            Laser1.sprite = SpriteLaser[0];
            Laser2.sprite = SpriteLaser[0];
            BoxCastCollider2();
            for (int i = 0; i < TrangTri1.transform.childCount; i++) {
                TrangTri1.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = LaserDecorate[0];
                TrangTri2.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = LaserDecorate[0];
            }
            timeOn += Time.deltaTime;
            if (timeOn >= limitOn) {
                timeOn = 0;
                isOn = false;
                // The phase flag flips at once, but the visible width fades over several waits, so
                // damage stops before the beam finishes shrinking.
                StartCoroutine(CoroutineLaserOff());
            }
        } else {
            Laser1.sprite = SpriteLaser[1];
            Laser2.sprite = SpriteLaser[1];
            for (int i = 0; i < TrangTri1.transform.childCount; i++) {
                TrangTri1.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = LaserDecorate[1];
                TrangTri2.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = LaserDecorate[1];
            }
            timeOn += Time.deltaTime;
            if (timeOn >= limitOff) {
                timeOn = 0;
                isOn = true;
                StartCoroutine(CoroutineLaserOn());
            }
        }
    }

    /// <summary>
    /// Width drops by 0.1 per WFSLASERSCALE wait, so a full fade takes about ten waits; the clamp
    /// stops it from going below 0, which ends the loop.
    /// </summary>
    IEnumerator CoroutineLaserOff() {
        laserFX.widthMultiplier = 1;
        while (laserFX.widthMultiplier > 0) {
            laserFX.widthMultiplier -= 0.1f;
            laserFX.widthMultiplier = Mathf.Clamp(laserFX.widthMultiplier, 0, 1);
            yield return WaiForSecondManager.Instance.WFSLASERSCALE;
        }
        laserFX.gameObject.SetActive(false);
    }
    /// <summary>
    /// The line object is switched on only after the width reaches 1. Starting from the 0 set in
    /// OnDisable, this takes about ten steps of 0.1.
    /// </summary>
    IEnumerator CoroutineLaserOn() {
        while (laserFX.widthMultiplier < 1) {
            laserFX.widthMultiplier += 0.1f;
            laserFX.widthMultiplier = Mathf.Clamp(laserFX.widthMultiplier, 0, 1);
            yield return WaiForSecondManager.Instance.WFSLASERSCALE;
        }
        laserFX.gameObject.SetActive(true);
    }

    void BoxCastCollider2() {
        Vector3 direction = Laser2.transform.position - Laser1.transform.position;
        // The cast starts at Laser1 with radius 0.1 and travels the distance to Laser2, filtered
        // by layerMask. Physics2D.CircleCast returns only the first hit, so at most one collider
        // takes damage per frame.
        RaycastHit2D hit = Physics2D.CircleCast(Laser1.transform.position, _radius, direction, Mathf.Abs(Vector2.Distance(Laser1.transform.position, Laser2.transform.position)), layerMask);

        Debug.DrawRay(Laser1.transform.position, direction, Color.green);
        if (hit.collider != null) {
            var health = hit.collider.GetComponent<IHealth>();
            if (health != null) {
                health.TakeDamage(1000);
            }
        }
    }

    /// <summary>
    /// The width is zeroed so the next fade-in starts from nothing. Tweens on both ends and the
    /// root are killed so a pooled instance does not carry a fall into its next use.
    /// </summary>
    private void OnDisable() {
        laserFX.widthMultiplier = 0;
        Laser1.transform.DOKill();
        Laser2.transform.DOKill();
        transform.DOKill();
        EventDispatcher.Instance.RemoveListener(EventID.OnGameOver, onGameOverListener);

    }
}
