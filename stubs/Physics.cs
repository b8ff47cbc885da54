// Stand-in for the game engine (not the engine itself): 2D bodies and colliders, with no solver and
// no gravity. The host reports which objects begin or stop touching.
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
        public void AddTorque(float torque) => angularVelocity += torque * 0.02f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();

        internal bool Holds(Vector2 point)
        {
            var scale = transform.lossyScale;
            var centre = transform.position;
            return System.Math.Abs(point.x - centre.x) <= System.Math.Abs(size.x * scale.x) / 2
                && System.Math.Abs(point.y - centre.y) <= System.Math.Abs(size.y * scale.y) / 2;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>Only a zero direction is met: the first enabled collider on a layer in the mask that holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => new RaycastHit2D
        {
            collider = Object.FindObjectsOfType<Collider2D>()
                .FirstOrDefault(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Holds(origin))
        };

        /// <summary>
        /// Host API: a and b begin (or stop) touching. Both get OnTriggerEnter2D/Exit2D when either
        /// collider is a trigger, else OnCollisionEnter2D/Exit2D. False when either has no enabled collider.
        /// </summary>
        public static bool Contact(GameObject a, GameObject b, bool begin)
        {
            var ca = a.GetComponent<Collider2D>();
            var cb = b.GetComponent<Collider2D>();
            if (ca == null || cb == null || !ca.enabled || !cb.enabled) return false;
            var trigger = ca.isTrigger || cb.isTrigger;
            var message = (trigger ? "OnTrigger" : "OnCollision") + (begin ? "Enter2D" : "Exit2D");
            a.SendMessage(message, trigger ? cb : (object)new Collision2D { gameObject = b });
            b.SendMessage(message, trigger ? ca : (object)new Collision2D { gameObject = a });
            return true;
        }
    }
}
