// Stand-in for the game engine (Unity): plain physics. Bodies integrate velocity each fixed step, box colliders
// are axis aligned, overlaps send trigger and collision messages; there is no contact response.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public enum RigidbodyConstraints
    {
        None = 0
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        private Vector3 _velocityChange;
        private Vector3 _acceleration;

        /// <summary>Force and Acceleration act over the next fixed step, Impulse and VelocityChange at once in it.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: _acceleration += force / mass; break;
                case ForceMode.Acceleration: _acceleration += force; break;
                case ForceMode.Impulse: _velocityChange += force / mass; break;
                case ForceMode.VelocityChange: _velocityChange += force; break;
            }
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);

        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                // No drag is applied, and angularVelocity, angularDrag and constraints are never
                // read, so unlike Unity the body never turns or slows and no axis is frozen.
                velocity += _velocityChange + _acceleration * dt;
                if (useGravity) velocity += Physics.gravity * dt;
                transform.position += velocity * dt;
            }
            _velocityChange = Vector3.zero;
            _acceleration = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        /// <summary>The body on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>Axis aligned from the transform's position and scale; rotation is left aside.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 scaled = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(scaled.x), Math.Abs(scaled.y), Math.Abs(scaled.z)));
            }
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> _contacts = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        private static bool Live(Collider collider) =>
            collider && collider.enabled && collider.gameObject.activeInHierarchy && !collider.gameObject.pendingDestroy;

        /// <summary>
        /// One fixed step: bodies move, then each new overlap (a body on at least one side) sends OnTriggerEnter
        /// (either side a trigger) or OnCollisionEnter to both objects, and each ended one OnCollisionExit.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (var body in Engine.Live<Rigidbody>())
            {
                if (body && body.gameObject.activeInHierarchy) body.Integrate(dt);
            }

            var colliders = Engine.Live<Collider>().Where(Live).Select(c => (collider: c, bounds: c.bounds, body: c.attachedRigidbody)).ToArray();
            var contacts = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if ((a.body == null && b.body == null) || (a.body != null && a.body == b.body)) continue;
                    if (a.bounds.Intersects(b.bounds)) contacts.Add((a.collider, b.collider));
                }
            }

            var began = contacts.Where(c => !_contacts.Contains(c)).ToArray();
            var ended = _contacts.Where(c => !contacts.Contains(c)).ToArray();
            _contacts = contacts;
            foreach (var (a, b) in began)
            {
                if (!Live(a) || !Live(b)) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Engine.Send(a.gameObject, "OnCollisionEnter", new Collision(b));
                    Engine.Send(b.gameObject, "OnCollisionEnter", new Collision(a));
                }
            }
            foreach (var (a, b) in ended)
            {
                // A trigger overlap that ends sends nothing, unlike Unity, which sends
                // OnTriggerExit. Neither side ever gets a Stay message, where Unity sends
                // OnTriggerStay and OnCollisionStay on each step that a contact lasts.
                if (!Live(a) || !Live(b) || a.isTrigger || b.isTrigger) continue;
                Engine.Send(a.gameObject, "OnCollisionExit", new Collision(b));
                Engine.Send(b.gameObject, "OnCollisionExit", new Collision(a));
            }
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity)
        {
            var hits = new List<RaycastHit>();
            foreach (var collider in Engine.Live<Collider>().Where(Live))
            {
                if (collider.bounds.IntersectRay(ray, out float distance) && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = collider, point = ray.GetPoint(distance) });
                }
            }
            return hits.ToArray();
        }
    }
}
