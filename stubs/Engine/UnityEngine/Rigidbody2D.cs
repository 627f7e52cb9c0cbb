// Stand-in for UnityEngine.Rigidbody2D: marks a body for trigger messages; forces build a velocity (mass 1, no gravity or drag).
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        Vector2 velocity, force;

        static Rigidbody2D()
        {
            Physics2D.Hook();
        }

        public void AddForce(Vector2 f)
        {
            force.x += f.x;
            force.y += f.y;
        }

        // One fixed step: the forces since the last step change the velocity, which moves the object.
        internal void Step(float dt)
        {
            velocity.x += force.x * dt;
            velocity.y += force.y * dt;
            force = Vector2.zero;
            if (velocity.x != 0f || velocity.y != 0f)
            {
                transform.position += new Vector3(velocity.x * dt, velocity.y * dt, 0f);
            }
        }
    }
}
