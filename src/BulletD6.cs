/*
 * Bullet that flies diagonally upward and bounces off the left and right edges of the main
 * camera's view. It damages the enemies it passes through and returns to the bullet pool when it
 * leaves the camera region or touches a ProtectedBoss-tagged or ShieldBoss-named collider.
 */
using DG.Tweening;
using UnityEngine;

public class BulletD6 : MonoBehaviour
{
    public float SpeedMove;
    public int Damage;
    int NumCollider;
    public LayerMask LayerMask;
    public Vector3 MoveDirection;
    float SizeBox;
    float CameraWidth;
     private void Awake()
    {
        // Half the visible width of the orthographic camera, and the edge tests treat the view as
        // centred on x = 0. For size 5 and aspect 0.5625 this is about 2.81.
        CameraWidth = UnityEngine.Camera.main.orthographicSize * UnityEngine.Camera.main.aspect;
        // Half the sprite width moves the bounce point inward so the sprite does not cross the
        // edge.
        SizeBox = GetComponent<SpriteRenderer>().bounds.size.x / 2;
    }
    void OnEnable()
    {
        // Integer Random.Range(0, 2) returns 0 or 1, so each side is chosen half the time.
        if (Random.Range(0, 2) == 1)
        {
            MoveDirection.x = Random.Range(0.5f, 0.7f);
            MoveDirection.y = Random.Range(0.4f, 0.6f);
        }
        else
        {
            // The float Random.Range call gives x between -0.7 and -0.5. After Normalize, a pick
            // of (0.6, 0.5) becomes about (0.77, 0.64).
            MoveDirection.x = Random.Range(-0.5f, -0.7f);
            MoveDirection.y = Random.Range(0.4f, 0.6f);
        }
        MoveDirection.Normalize();

    }
    // Start is called before the first frame update
    void Start()
    {

    }
    private void OnUI(int index)
    {
        PoolManagerController.Bullet.Despawn(transform);
    }

    // Update is called once per frame
    void Update()
    {
        DestroyBullet();
        BulletMove();

    }
    void BulletMove()
    {
        transform.position += MoveDirection * Time.deltaTime * SpeedMove;
        // The sign test on x stops a bullet that is still past the edge after a reflection from
        // being flipped back again on the next frame.
        if (transform.position.x > CameraWidth - SizeBox && MoveDirection.x > 0)
        {
            // Reflecting off the normal Vector2.right negates only x, so (0.77, 0.64) becomes
            // (-0.77, 0.64).
            MoveDirection = Vector2.Reflect(MoveDirection, Vector2.right);
            MoveDirection.Normalize();
            transform.eulerAngles = new Vector3(0, 0, GameHelper.GetAngle(transform.position, MoveDirection));
        }
        else if (transform.position.x < -CameraWidth + SizeBox && MoveDirection.x < 0)
        {
            MoveDirection = Vector2.Reflect(MoveDirection, Vector2.right);
            MoveDirection.Normalize();
            transform.eulerAngles = new Vector3(0, 0, GameHelper.GetAngle(transform.position, MoveDirection));
        }

    }
    void DestroyBullet()
    {
        if (!GameHelper.RegionCamera(gameObject.transform))
        {
            // The IsSpawned check keeps a bullet that a hit has already despawned from being
            // returned a second time.
            if (PoolManagerController.Bullet.IsSpawned(transform))
            {
                PoolManagerController.Bullet.Despawn(transform);

            }
        }
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "ProtectedBoss")
        {
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet_Boss, transform.position, Quaternion.identity);
            PoolManagerController.Bullet.Despawn(transform);
        }
        // Enemy hits leave the bullet alive, so it can damage several enemies on its path.
        if (coll.tag == "Enemy")
        {
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet_Explosive, transform.position, Quaternion.identity);
            IHealth health = coll.GetComponent<IHealth>();
            if (health != null)
            {
                health.TakeDamage(Damage);
            }
        }
        if (coll.name == "ShieldBoss")
        {
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Bullet_Explosive, transform.position, Quaternion.identity);
            PoolManagerController.Bullet.Despawn(transform);
        }
    }
    private void OnDisable()
    {
        transform.DOKill();
    }
    private void OnDestroy()
    {

    }
}
