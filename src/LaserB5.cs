/*
 * Draws a pooled laser from the local origin toward (0, LenghtLaser) and arms its box collider
 * 0.15 s after enable. After TimeDespawn it narrows the line to zero width and returns the laser
 * to the bullet pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserB5 : MonoBehaviour
{
    LineRenderer lineRenderer;
    WaitForSeconds wfsScale;
    [SerializeField]
    float TimeScaleLaser;
    [SerializeField]
    float LaserWidth;
    [SerializeField]
    float TimeDespawn;
    [SerializeField]
    float LenghtLaser;

    Vector3 EndPos;
    private float currentLerpTime;
    private float lerpTime = 2;

    private BoxCollider2D BoxLaser;

    private void Awake()
    {
        lineRenderer = GetComponentInChildren<LineRenderer>();
        BoxLaser = GetComponent<BoxCollider2D>();
        wfsScale = new WaitForSeconds(TimeScaleLaser);
        EndPos.x = 0;
        EndPos.y = LenghtLaser;
    }

    private void OnEnable()
    {
        // The collider starts off so the beam cannot hit anything before the delay.
        BoxLaser.enabled = false;
        StartCoroutine(ActiveBoxLaser(0.15f));
        lineRenderer.widthMultiplier = LaserWidth;
        StartCoroutine(ScaleLase());
    }

    void Update()
    {
        // _lerpLaser reaches 1 after 2 s, but because it is multiplied by 15 and Lerp clamps, the
        // beam reaches full length after about 0.13 s.
        Vector2 linePosition = Vector2.Lerp(Vector3.zero, EndPos, _lerpLaser() * 15f);
        lineRenderer.SetPosition(0, Vector3.zero);
        lineRenderer.SetPosition(1, linePosition);
    }

    IEnumerator ActiveBoxLaser(float second)
    {
        yield return new WaitForSeconds(second);
        ActiveBoxLaser();
    }

    void ActiveBoxLaser()
    {
        BoxLaser.enabled = true;
    }

    IEnumerator ScaleLase()
    {
        yield return new WaitForSeconds(TimeDespawn);
        while (lineRenderer.widthMultiplier > 0)
        {
            // Each step removes 0.025 and waits TimeScaleLaser; a LaserWidth of 0.3 takes about 12
            // steps.
            lineRenderer.widthMultiplier -= 0.025f;
            lineRenderer.widthMultiplier = Mathf.Clamp(lineRenderer.widthMultiplier, 0, LaserWidth);
            yield return wfsScale;
        }
        PoolManagerController.Bullet.Despawn(transform);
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
}
