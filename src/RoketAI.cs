/*
 * Steers toward the player with seek steering for TimeFollow seconds after each enable, then
 * coasts on its last velocity. Its z rotation is updated from GameHelper.GetAngle of the new and
 * old positions after each 0.1 units travelled.
 */
using DG.Tweening;
using UnityEngine;

public class RoketAI : MonoBehaviour
{

    public Transform Target;
    public float max_velocity = 1;
    public float mass = 1;
    public float max_speed = 1;
    public float max_force = 1;
    public Vector3 velocity;
    public Vector3 desired_velocity;
    public Vector3 steering;
    public float TimeFollow = 3;
    public float Speed = 1;
    private bool _isFollow;
    public Vector2 Direction;
    protected Vector3 _smallScale;
    [SerializeField] protected Vector3 _defaultScale;
    [ContextMenu("SetDefaultScale")]
    public void SetDefaultScale() { _defaultScale = this.transform.localScale; _smallScale = _defaultScale * 0.5f; }
    private void OnEnable()
    {
        _isFollow = true;
        Invoke(nameof(CancelFollow), TimeFollow);
    }
    private void OnDisable()
    {
        CancelInvoke(nameof(CancelFollow));
    }
    void CancelFollow()
    {
        _isFollow = false;
    }
    private Vector3 oldPos;
    public void Update()
    {
        if (_isFollow)
        {
            // The desired velocity points at the player at max_velocity. Steering is the gap from
            // the current velocity, capped by max_force and divided by mass, so a mass of 2 halves
            // each frame's correction. Velocity is then capped at max_speed.
            desired_velocity = (PlayerController.Instance.transform.position - this.transform.position).normalized * max_velocity;
            steering = desired_velocity - velocity;
            steering = GameHelper.Truncate(steering, max_force);
            steering = steering / mass;
            velocity = GameHelper.Truncate((velocity + steering), max_speed);
        }

        //translation
        this.transform.position += velocity * Time.deltaTime;
        // oldPos advances only after 0.1 units, so tiny per-frame steps do not produce jittery
        // angles.
        if (Vector2.Distance(this.transform.position, oldPos) > 0.1f)
        {
            this.transform.eulerAngles = new Vector3(0, 0, GameHelper.GetAngle(this.transform.position, oldPos));
            oldPos = this.transform.position;
        }
        // Within 0.8 units of the player, homing stops until the next enable, so the rocket
        // carries on past.
        if ((transform.position - PlayerController.Instance.transform.position).magnitude <= .8f)
        {
            _isFollow = false;
        }
        CheckRegion();
    }

    public bool CheckRegion()
    {
        return false;
    }
}
