/*
 * A pooled hammer that circles the boss found in Start while its orbit radius grows, and that
 * turns each frame to face the direction it moved. The boss sets DoneMove to stop the orbit, then
 * tweens the hammer away and calls Despawn.
 */
using DG.Tweening;
using UnityEngine;

public class B3Skill2 : MonoBehaviour
{
    Boss BossScript;
    [SerializeField]
    float RotateSpeed;

    [SerializeField]
    float Radius;
    [SerializeField]
    float angle;
    float step;
    float angleRotate;
    Vector3 OldPos;
    Vector3 VtAngle;
    Vector2 VtCircle;

    public bool DoneMove;
    /// <summary>
    /// Resets the orbit every time the pool reuses the hammer: radius and lerp step start at zero,
    /// and the angle starts at 50 radians.
    /// </summary>
    private void OnEnable()
    {
        OldPos = transform.position;
        angleRotate = -190;
        DoneMove = false;
        angle = 50;
        Radius = 0;
        step = 0;
    }
    void Start ()
    {
        BossScript = FindObjectOfType<Boss>();
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, (param) =>
        {
            OnRestart();
        });
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, (param) =>
        {
            OnRestart();
        });
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, (param) =>
        {
            OnUI((int)param);
        });
    }
    void OnUI(int index)
    {
        OnRestart();
    }
    void OnRestart()
    {
        transform.DOKill();
        PoolManagerController.Bullet.Despawn(transform);
    }
    void Update()
    {
        // The radius grows 0.5 per second and is capped at 3.1; after 2s, for example, it is 1.0.
        Radius += Time.deltaTime / 2;
        Radius = Mathf.Clamp(Radius, 0 , 3.1f);
        MoveCircle();
        angleRotate = AngleInDeg(OldPos, transform.position);
        VtAngle.z = angleRotate;
        transform.eulerAngles = VtAngle;
        OldPos = transform.position;
    }
    void MoveCircle()
    {
        if (!DoneMove)
        {
            angle += Time.deltaTime * RotateSpeed;    
            step += Time.deltaTime;
            VtCircle.x = Mathf.Sin(angle);
            VtCircle.y = Mathf.Cos(angle);
            // step becomes the lerp factor; once it reaches 1 after one second, the hammer sits
            // exactly on the circle. An angle of 0 places it directly above the boss.
            transform.position = Vector3.Lerp(transform.position,(Vector2)BossScript.transform.position + VtCircle * Radius, step);
        }
    }
    public void Despawn()
    {
        transform.DOKill();
        PoolManagerController.Bullet.Despawn(transform);
    }
    float AngleInDeg(Vector3 vec1, Vector3 vec2)
    {
        // Subtracting 90 lets the sprite's up axis point along the motion: moving right gives 0 -
        // 90 = -90, and moving up gives 90 - 90 = 0.
        return Mathf.Atan2(vec2.y - vec1.y, vec2.x - vec1.x) * 180 / Mathf.PI - 90;
    }
}
