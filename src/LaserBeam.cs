/*
 * Draws a vertical laser with a LineRenderer from the object's position up to y 6.4. Every frame
 * it also damages any IHealth collider that a box cast along the beam hits. Start runs ScaleLase,
 * which widens the line to LaserWidth, holds it for TimeLife, narrows it to zero and then destroys
 * the object. A melt emitter is parented to the beam on enable. A hit emitter follows the
 * raycast's hit point and is destroyed when nothing is hit or the beam is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserBeam : MonoBehaviour
{
    [Tooltip("Laser instantiate position")]
    public Transform rayBeginPos;
    [Tooltip("Laser Hit Layer")]
    public LayerMask playerHitLayer;
    [Tooltip("Allocate the The Laser Size"), Range(5f, 50f)]
    public float maxLaserSize;
    [Tooltip("Emitter when laser collider with Enemy/EnemyHitLayer")]
    public GameObject laserHitEmitter;
    [Tooltip("Emitter when laser start firingr")]
    public GameObject laserMeltEmitter;
    [Tooltip("Laser Damage amount for enemy")]
    public int laserDamage;
    [Tooltip("Laser Firing Duration")]
    public float rayDuration;
    public int DamageBonus;
    public BulletConfig BulletConfig;
    [HideInInspector]
    public int LevelPlayer;
    [SerializeField] float TimeLife, LaserWidth, TimeScale;
    LineRenderer lineRenderer;
    /// <summary>
    /// _lerpLaser advances currentLerpTime toward this value to reveal the beam over time.
    /// </summary>
    float lerpTime = 1;
    float currentLerpTime;
    GameObject hitParticle;
    GameObject meltParticle;
    Vector3 EndPos;
    WaitForSeconds wfsScale, wfsLife;
    void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();
        wfsScale = new WaitForSeconds(TimeScale);
        wfsLife = new WaitForSeconds(TimeLife);
    }
    private void OnEnable()
    {
        // Replaces any inspector value, so the beam always starts at its own transform.
        rayBeginPos = transform;
        meltParticle = Instantiate(laserMeltEmitter, rayBeginPos.position, Quaternion.identity);
        meltParticle.transform.parent = transform;
        
    }
    void Start()
    {
        StartCoroutine(ScaleLase());
    }
    IEnumerator ScaleLase()
    {
        lineRenderer.widthMultiplier = 0;
        // The line grows by 0.02 per step: with LaserWidth 0.3 the widening takes about 15 steps.
        // Shrinking uses 0.025 per step.
        while(lineRenderer.widthMultiplier < LaserWidth)
        {
            lineRenderer.widthMultiplier += 0.02f;
            yield return WaiForSecondManager.Instance.LASERBEAN;
        }
        yield return wfsLife;
        while(lineRenderer.widthMultiplier > 0)
        {
            lineRenderer.widthMultiplier -= 0.025f;
            yield return wfsScale;
        }
        // The beam is destroyed rather than despawned because these beams are instantiated, not
        // pooled.
        Destroy(gameObject);
    }
    public void InitBullet(int lvGameCurr, int lvBullet, PlayerInfo pi)
    {
        LevelPlayer = pi.Level;
    }
    void Update()
    {

        EndPos.x = transform.position.x;
        EndPos.y = 6.4f;
        // EndPos shares the beam's x, so while the start is below 6.4 this comes to 90 - 90 = 0
        // degrees.
        float angleLaser = Mathf.Atan2(EndPos.y - rayBeginPos.position.y, EndPos.x - rayBeginPos.position.x) * Mathf.Rad2Deg - 90f;


        // Damage is applied on every frame the cast hits, not once per beam. DamageBonus is added
        // to the per-level value.
        RaycastHit2D hit = Physics2D.BoxCast(rayBeginPos.position, Vector3Manager.Instance.BOXSIZES4, angleLaser, (EndPos - rayBeginPos.position), EndPos.y - rayBeginPos.position.y, playerHitLayer);
        if (hit.collider != null)
        {
            var enemy = hit.collider.GetComponent<IHealth>();
            if (enemy != null)
            {
                enemy.TakeDamage(BulletConfig.Damage[LevelPlayer - 1] + DamageBonus);
            }
        }


        // The lerp factor is _lerpLaser() * 30, so the line reaches full length once
        // currentLerpTime passes 1/30 s; Vector2.Lerp clamps factors above 1.
        Vector2 lerpSize = Vector2.Lerp(rayBeginPos.position, EndPos, _lerpLaser() * 30f);

        lineRenderer.SetPosition(0, rayBeginPos.position);
        lineRenderer.SetPosition(1, lerpSize);

        // A separate raycast, distinct from the damage box cast, decides where the line ends and
        // where the hit emitter sits.
        RaycastHit2D initialRay = Physics2D.Raycast(rayBeginPos.position, (EndPos - rayBeginPos.position), (EndPos.y - rayBeginPos.position.y), playerHitLayer);

        if (meltParticle == null)
        {
            meltParticle = Instantiate(laserMeltEmitter, rayBeginPos.position, Quaternion.identity);
            meltParticle.transform.parent = transform;
        }

        if (initialRay.collider != null)
        {
            lineRenderer.SetPosition(0, rayBeginPos.position);
            // Replaces the lerped end point, so the line stops at the first collider hit.
            lineRenderer.SetPosition(1, initialRay.point);


            if (hitParticle == null)
            {
                hitParticle = Instantiate(laserHitEmitter, initialRay.point, Quaternion.identity);
            }

            if (hitParticle != null)
            {
                hitParticle.transform.position = initialRay.point;
            }

        }
        else
        {
            if (hitParticle != null)
            {
                // A destroyed object compares equal to null in Unity, so the next hit creates a
                // new emitter.
                Destroy(hitParticle);
            }

        }
    }

    private float _lerpLaser()
    {
        currentLerpTime += Time.deltaTime;
        if (currentLerpTime > lerpTime)
        {
            currentLerpTime = lerpTime;
        }

        // Returns a ratio from 0 to 1 that reaches 1 after lerpTime seconds.
        return currentLerpTime / lerpTime;
    }
    private void OnDisable()
    {
        Destroy(hitParticle);
    }
}
