/*
 * Grows a pooled laser's width in steps, holds it for TimeLife, shrinks it away and returns it to
 * the bullet pool. Each frame it extends the line toward (0, 10) and raycasts in that direction on
 * playerHitLayer. On a hit the line ends at the hit point, where a single hit effect follows it.
 * That effect is destroyed when the ray misses or the laser is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserBeamB4 : MonoBehaviour
{

    [Tooltip("Laser instantiate position")]
    public Transform rayBeginPos;

    [Tooltip("Laser Hit Layer")]
    public LayerMask playerHitLayer;

    [Tooltip("Allocate the The Laser Size")]
    [Range(5f, 50f)]
    public float maxLaserSize;

    [Tooltip("Emitter when laser collider with Enemy/EnemyHitLayer")]
    public GameObject laserHitEmitter;

    [Tooltip("Emitter when laser start firingr")]
    public GameObject laserMeltEmitter;

    [Tooltip("Laser Damage amount for enemy")]
    public int laserDamage;

    [Tooltip("Laser Firing Duration")]
    public float rayDuration;

    private LineRenderer lineRenderer;
    private float currentLerpTime;
    private GameObject hitParticle;

    Vector3 EndPos;
    [SerializeField]
    float TimeLife;
    [SerializeField]
    float LaserWidth;
    [SerializeField]
    float TimeScale;

    WaitForSeconds wfsScale;
    WaitForSeconds wfsLife;

    private float lerpTime = 1;

    private void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();
        wfsScale = new WaitForSeconds(TimeScale);
        wfsLife = new WaitForSeconds(TimeLife);
        EndPos.y = 10;
    }

    private void OnEnable()
    {
        // The ray always starts from this laser's own transform, whatever was assigned in the
        // Inspector.
        rayBeginPos = transform;
        StartCoroutine(ScaleLase());
    }

    IEnumerator ScaleLase()
    {
        lineRenderer.widthMultiplier = 0;
        // Grows by 0.02 per step until the width reaches LaserWidth, so it may pass it by up to
        // one step before the hold.
        while (lineRenderer.widthMultiplier < LaserWidth)
        {
            lineRenderer.widthMultiplier += 0.02f;
            yield return WaiForSecondManager.Instance.LASERBEAN;
        }
        yield return wfsLife;
        while (lineRenderer.widthMultiplier > 0)
        {
            lineRenderer.widthMultiplier -= 0.025f;
            lineRenderer.widthMultiplier = Mathf.Clamp(lineRenderer.widthMultiplier, 0, LaserWidth);
            yield return wfsScale;
        }
        PoolManagerController.Bullet.Despawn(gameObject.transform);
    }

    void Update()
    {
        // With lerpTime 1 and a factor of 30, the line reaches EndPos after about 0.033 s; Lerp
        // clamps larger values.
        Vector2 linePosition = Vector2.Lerp(rayBeginPos.position, EndPos, _lerpLaser() * 30f);
        lineRenderer.SetPosition(0, Vector3.zero);
        lineRenderer.SetPosition(1, linePosition);

        RaycastHit2D hit;

        // The direction is taken from the current start position to the fixed point EndPos, and
        // the ray is limited to maxLaserSize.
        hit = Physics2D.Raycast(rayBeginPos.position, EndPos - rayBeginPos.position, maxLaserSize, playerHitLayer);

        if (hit.collider != null)
        {
            lineRenderer.SetPosition(0, Vector3.zero);
            lineRenderer.SetPosition(1, hit.point);
            // Created once and then only moved, so a single effect follows the hit point instead
            // of one per frame.
            if (hitParticle == null)
            {
                hitParticle = Instantiate(laserHitEmitter, hit.point, Quaternion.identity);
            }
            if (hitParticle != null)
            {
                hitParticle.transform.position = hit.point;
            }
        }
        else
        {
            if (hitParticle != null)
                Destroy(hitParticle);
        }
    }

    float _lerpLaser()
    {
        currentLerpTime += Time.deltaTime;
        if (currentLerpTime > lerpTime)
        {
            currentLerpTime = lerpTime;
        }
        return currentLerpTime / lerpTime;
    }

    private void OnDisable()
    {
        Destroy(hitParticle);
    }
}
