// Stand-in for the Unity engine's physics, so the game's scripts build and run here. It is not the
// engine: no gravity and no collision detection; forces change the velocity (mass 1) and the
// velocity moves the body each step. Touches come from the host.
namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;
        public RigidbodyConstraints constraints;
        Vector3 change;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            change += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;

        internal void Step()
        {
            if (constraints == RigidbodyConstraints.FreezeAll) change = linearVelocity = Vector3.zero;
            linearVelocity += change;
            change = Vector3.zero;
            transform.position += linearVelocity * Time.fixedDeltaTime;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; }
        public int contactCount => contacts.Length;

        public Collision(GameObject other, Vector3 normal)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { normal = normal } };
        }
    }
}
