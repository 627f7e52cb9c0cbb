/*
 * Moves the boss's shield shot in a straight line and reflects it off the edges of an orthographic
 * camera view centred on the origin. The fourth edge hit stops the bouncing and sends the shot
 * back to the boss's shield point at 8 units per second. When it arrives, isCom turns true, and B1
 * polls that flag to end the shot.
 */
using UnityEngine;
using DG.Tweening;

public class B1_Skill1 : MonoBehaviour
{
    public float SpeedMove;
    public int Damage;
    public int NumCollider;
    public LayerMask LayerMask;
    public Vector3 MoveDirection;
    float SizeBox;
    float height;
    float CameraWidth;
    B1 Boss;
    public bool isHut, isCom;
    private System.Action<object> onRestartHandler;
    private System.Action<object> onUIHandler;

    /// <summary>
    /// Setting the direction normalizes it, so SpeedMove alone sets the pace.
    /// </summary>
    public Vector3 Direction
    {
        get
        {
            return MoveDirection;
        }
        set
        {
            MoveDirection = value;
            MoveDirection.Normalize();
        }
    }

    private void Awake()
    {
        // height is the full view height but CameraWidth is only half the view width: size 6.4 and
        // aspect 0.5625 give 12.8 and 3.6.
        height = Camera.main.orthographicSize * 2f;
        CameraWidth = Camera.main.orthographicSize * Camera.main.aspect;
        // Half the sprite width, used as the edge margin on both axes.
        SizeBox = GetComponent<SpriteRenderer>().bounds.size.x / 2;
        Boss = FindObjectOfType<B1>();
    }

    /// <summary>
    /// Clears the counters so a pooled shot starts its bounces afresh on each spawn.
    /// </summary>
    private void OnEnable()
    {
        NumCollider = 0;
        isCom = false;
        isHut = false;
    }
    // Use this for initialization
    void Start()
    {
        // Restart, game over and any UI event all despawn a shot that is in flight.
        onRestartHandler = (param) => OnRestart();
        onUIHandler = (param) => OnUI((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onRestartHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, onRestartHandler);
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, onUIHandler);
    }
    private void Update()
    {
        BulletMove();
    }

    void OnUI(int index)
    {
        OnRestart();
    }

    void OnRestart()
    {
        if (gameObject.activeInHierarchy)
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }

    void BulletMove()
    {
        if (NumCollider < 4)
        {
            transform.position += Direction * Time.deltaTime * SpeedMove;
            // A wall counts only while the shot moves toward it, so a shot still past the edge
            // after reflecting is not counted twice; with CameraWidth 3.6 and SizeBox 0.5 the
            // right wall is at x > 3.1.
            if (transform.position.x > CameraWidth - SizeBox && Direction.x > 0
            || transform.position.x < -(CameraWidth - SizeBox) && Direction.x < 0)
            {
                NumCollider++;
                SoundController.PlaySoundEffect(SoundController.Instance.ShieldBounce);
                if (NumCollider != 4)
                {
                    Direction = Vector2.Reflect(Direction, Vector2.right);
                    Direction.Normalize();
                }
                else
                {
                    isHut = true;
                }
            }
            if (transform.position.y > height / 2f - SizeBox && Direction.y > 0
            || transform.position.y < -(height / 2) + SizeBox && Direction.y < 0)
            {
                SoundController.PlaySoundEffect(SoundController.Instance.ShieldBounce);
                NumCollider++;
                if (NumCollider != 4)
                {
                    Direction = Vector2.Reflect(Direction, Vector2.down);
                    Direction.Normalize();
                }
                else
                {
                    isHut = true;
                }
            }
        }
        else
        {
            // isHut is cleared at once so the return tween starts a single time.
            if (isHut)
            {
                isHut = false;
                Boss.transform.DOPause();
                transform.DOMove(Boss.PosShied.position, 8f).SetSpeedBased(true).OnComplete(()=>
                {
                    isCom = true;
                });
            }
        }
    }
    private void OnDisable()
    {
        NumCollider = 0;
        transform.DOKill();
    }

    private void OnDestroy()
    {
        if (onRestartHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onRestartHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnGameOver, onRestartHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, onUIHandler);
    }
}
