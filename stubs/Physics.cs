// Stand-in for Unity's Rigidbody, Collider, SphereCollider, BoxCollider, Collision and Camera.
// No physics engine: the frame step only moves non-kinematic bodies by their velocities; the host
// delivers contacts with SendMessage.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }

        // Adds the force straight to the velocity.
        public void AddForce(Vector3 force)
        {
            velocity += force;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class SphereCollider : Collider
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
    }
}
