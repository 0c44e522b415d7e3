// Stand-in for Unity's Rigidbody, Rigidbody2D, Collider, Collider2D and Collision2D (engine not
// available here): physics is not simulated; contact messages reach scripts only through SendMessage.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider : Component { }

    public class Collider2D : Component { }

    // The contact a 2D collision message carries; made by whoever delivers the message.
    public class Collision2D
    {
        public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }
        public GameObject gameObject { get; }
    }
}
