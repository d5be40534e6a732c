// Stand-in for Unity's Rigidbody, Collider, SphereCollider, BoxCollider, Collision and Camera.
// No physics engine: the frame step only moves non-kinematic bodies by their velocities and turns
// them by their angular velocities; the host delivers contacts with SendMessage.
using System.Linq;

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

    // A perspective camera looking along +z from its position (no rotation).
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        // The first active camera (the stand-in has no tags).
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();

        // position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * Screen.width / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (2 * position.x / Screen.width - 1) * halfWidth,
                eye.y + (2 * position.y / Screen.height - 1) * halfHeight, eye.z + position.z);
        }
    }
}
