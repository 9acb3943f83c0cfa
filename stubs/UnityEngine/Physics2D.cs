// Stand-in for the Unity engine: plain 2D physics. Bodies move by their velocity; colliders that start
// or stop overlapping get the trigger and collision messages; there is no collision response.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7,
    }

    public sealed class Rigidbody2D : Component
    {
        [SerializeField] private RigidbodyConstraints2D constraintsValue;

        public Vector2 velocity { get; set; }

        public RigidbodyConstraints2D constraints
        {
            get { return constraintsValue; }
            set { constraintsValue = value; }
        }
    }

    public class Collider2D : Behaviour
    {
        [SerializeField] private bool isTriggerValue;

        public bool isTrigger { get { return isTriggerValue; } set { isTriggerValue = value; } }

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        /// <summary>
        /// The body of this object or of the nearest parent that has one.
        /// </summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 sizeValue = new Vector2(1, 1);
        [SerializeField] private Vector2 offsetValue;

        public Vector2 size { get { return sizeValue; } set { sizeValue = value; } }
        public Vector2 offset { get { return offsetValue; } set { offsetValue = value; } }

        /// <summary>
        /// The box in the world, grown with the object's scale.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 centre = transform.position + new Vector3(offsetValue.x * scale.x, offsetValue.y * scale.y, 0);
                return new Bounds(centre, new Vector3(sizeValue.x * scale.x, sizeValue.y * scale.y, 0));
            }
        }
    }

    public sealed class Collision2D
    {
        internal Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// With a zero direction, hits the collider that holds the point: the last made, as the one
        /// drawn on top.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is never read: the only hits are colliders whose box holds the origin,
            // the latest made first, where Unity casts a ray from the origin along the direction.
            List<Collider2D> colliders = Colliders();
            for (int i = colliders.Count - 1; i >= 0; i--)
            {
                if (colliders[i].bounds.Contains(origin))
                {
                    return new RaycastHit2D { collider = colliders[i] };
                }
            }
            return new RaycastHit2D();
        }

        private static List<Collider2D> Colliders()
        {
            var colliders = new List<Collider2D>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    colliders.AddRange(go.GetComponents<Collider2D>());
                }
            }
            return colliders;
        }

        internal static void Step()
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null && !go.destroyed && go.activeInHierarchy)
                {
                    // Velocity alone moves a body, once a frame by the fixed delta: there is no
                    // gravity, mass or drag, whereas a Unity body with default settings also falls
                    // under gravity.
                    Vector2 move = body.velocity * Time.deltaTime;
                    RigidbodyConstraints2D frozen = body.constraints;
                    if ((frozen & RigidbodyConstraints2D.FreezePositionX) != 0)
                    {
                        move.x = 0;
                    }
                    if ((frozen & RigidbodyConstraints2D.FreezePositionY) != 0)
                    {
                        move.y = 0;
                    }
                    go.transform.position += new Vector3(move.x, move.y, 0);
                }
            }

            List<Collider2D> colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB || !a.bounds.Intersects(b.bounds))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            var exited = new List<(Collider2D, Collider2D)>();
            foreach ((Collider2D, Collider2D) pair in touching)
            {
                // A pair that ends because either side was destroyed or made inactive gets no exit
                // message here, whereas Unity by default still sends it.
                if (!now.Contains(pair) && Alive(pair.Item1) && Alive(pair.Item2))
                {
                    exited.Add(pair);
                }
            }
            touching.Clear();
            touching.UnionWith(now);

            foreach ((Collider2D a, Collider2D b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D(b));
                    Send(b, "OnCollisionEnter2D", new Collision2D(a));
                }
            }
            // Colliding pairs get no exit message and no pair gets a Stay message, though Unity
            // sends OnCollisionExit2D and the Stay messages.
            foreach ((Collider2D a, Collider2D b) in exited)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerExit2D", b);
                    Send(b, "OnTriggerExit2D", a);
                }
            }
        }

        private static bool Alive(Collider2D collider)
        {
            return !collider.destroyed && collider.gameObject.activeInHierarchy;
        }

        private static void Send(Collider2D to, string message, object argument)
        {
            if (Alive(to))
            {
                to.gameObject.SendMessage(message, argument);
            }
        }

        internal static void Reset()
        {
            touching.Clear();
        }
    }
}
