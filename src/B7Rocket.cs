/*
 * Steers a pooled rocket toward the player each frame and turns it to face the player. Once it is
 * within 1.3 units it flies straight on its last course, and it returns to the bullet pool when
 * RegionCamera reports false.
 */
using UnityEngine;
using ELRIMEX.Extension;

public class B7Rocket : MonoBehaviour
{
    public float Speed;

    public bool IsFollow;

    public Vector3 Velocity;

    float AngleRotate;

    Quaternion q;

    public Vector3 desired_velocity;

    public Vector3 steering;

    public float mass = 1.0f;

    public float max_speed = 1.0f;

    public float max_force = 1.0f;

    public float max_velocity = 1.0f;
    
    private void OnEnable()
    {
        // Re-arms homing each time the rocket is reused from the pool.
        IsFollow = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsFollow)
        {
            // Desired velocity is the unit direction times max_velocity; the correction passes
            // through Truncate with max_force and is divided by mass, and the sum passes through
            // Truncate with max_speed.
            Velocity = (PlayerController.Instance.transform.position - transform.position);  
            desired_velocity = (PlayerController.Instance.transform.position - transform.position).normalized * max_velocity;
            steering = (desired_velocity - Velocity);
            steering = steering.Truncate(max_force);
            steering = steering / mass;
            Velocity = (Velocity + steering).Truncate(max_speed);
            var dir = PlayerController.Instance.transform.position - transform.position;
            // Adds a quarter turn to the heading: a target straight to the right gives 0 + 90 = 90
            // degrees.
            AngleRotate = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90;
            q = Quaternion.AngleAxis(AngleRotate, Vector3.forward);
        }
        transform.position += Velocity * Time.deltaTime * Speed;
        transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * Speed * 7);

        float distance = (transform.position - PlayerController.Instance.transform.position).magnitude;

        // From here Velocity and q stay frozen, so the rocket keeps its last course.
        if (distance <= 1.3f)
        {
            IsFollow = false;
        }

        Despawn();
    }

    void Despawn()
    {
        if(!transform.RegionCamera())
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }
}
