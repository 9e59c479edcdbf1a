// Stand-in for Unity's physics (UnityEngine): the 2D step with its trigger and collision messages
// (no contact response: bodies pass through), and the 3D Raycast against box colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, angularDrag = 0.05f;
        public bool isKinematic;
        internal Vector2 force;
        public void AddForce(Vector2 f) => force += f;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal Vector2 Center => transform.position;
        /// <summary>The point of this shape nearest to p: p itself when inside.</summary>
        internal abstract Vector2 Closest(Vector2 p);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float Radius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
        internal override Vector2 Closest(Vector2 p)
        {
            Vector2 d = p - Center;
            return d.magnitude <= Radius ? p : Center + d.normalized * Radius;
        }
    }

    /// <summary>Boxes stay upright: rotation is not taken into account.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal Vector2 Half => new Vector2(Math.Abs(size.x * transform.lossyScale.x), Math.Abs(size.y * transform.lossyScale.y)) * 0.5f;
        internal override Vector2 Closest(Vector2 p) =>
            new Vector2(Mathf.Clamp(p.x, Center.x - Half.x, Center.x + Half.x), Mathf.Clamp(p.y, Center.y - Half.y, Center.y + Half.y));
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Transform transform;
        public Vector2 relativeVelocity;
        public ContactPoint2D[] contacts;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            gravity = new Vector2(0, -9.81f);
            touching.Clear();
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca) return (b.Closest(a.Center) - a.Center).magnitude < ca.Radius;
            if (b is CircleCollider2D) return Overlap(b, a);
            BoxCollider2D x = (BoxCollider2D)a, y = (BoxCollider2D)b;
            return Math.Abs(x.Center.x - y.Center.x) < x.Half.x + y.Half.x && Math.Abs(x.Center.y - y.Center.y) < x.Half.y + y.Half.y;
        }

        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; !(t is null); t = t.parent) if (ReferenceEquals(t, b)) return true;
            for (Transform t = b; !(t is null); t = t.parent) if (ReferenceEquals(t, a)) return true;
            return false;
        }

        static Collision2D Hit(Collider2D me, Collider2D other)
        {
            Vector2 Velocity(Collider2D c) => c.rigidbody2D == null ? Vector2.zero : c.rigidbody2D.velocity;
            return new Collision2D
            {
                transform = other.transform,
                relativeVelocity = Velocity(other) - Velocity(me),
                contacts = new[] { new ContactPoint2D { point = other.Closest(me.Center) } }
            };
        }

        /// <summary>Moves the bodies one fixed step, then sends the messages of new and ended overlaps.</summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var live = Host.objects.Where(go => !go.destroyed && go.activeInHierarchy).ToList();
            foreach (Rigidbody2D b in live.Select(go => go.GetComponent<Rigidbody2D>()).Where(b => !(b is null)))
            {
                if (!b.isKinematic)
                {
                    b.velocity += (gravity + b.force) * dt;
                    b.angularVelocity *= 1 / (1 + dt * b.angularDrag);
                    b.transform.position += (Vector3)(b.velocity * dt);
                    b.transform.rotation = Quaternion.Euler(0, 0, b.angularVelocity * dt) * b.transform.rotation;
                }
                b.force = Vector2.zero;
            }
            var colliders = live.SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Unlike Unity, which reports contacts only when one of the pair has a
                    // Rigidbody2D, here any two overlapping enabled colliders send messages, even
                    // bare ones.
                    if (Related(a.transform, b.transform) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    // Only enter messages are sent, plus trigger exits: Unity also sends
                    // OnTriggerStay2D and OnCollisionStay2D while a pair touches, and
                    // OnCollisionExit2D when it parts.
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Message("OnTriggerEnter2D", b);
                        b.gameObject.Message("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.Message("OnCollisionEnter2D", Hit(a, b));
                        b.gameObject.Message("OnCollisionEnter2D", Hit(b, a));
                    }
                }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && !now.Contains((b, a)) && (a.isTrigger || b.isTrigger))
                {
                    if (a != null) a.gameObject.Message("OnTriggerExit2D", b);
                    if (b != null) b.gameObject.Message("OnTriggerExit2D", a);
                }
            touching = now;
        }
    }

    /// <summary>3D bodies are not simulated: they hold their values.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction;
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 center, size = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled BoxCollider of an active object whose layer is in layerMask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            bool found = false;
            foreach (GameObject go in Host.objects)
            {
                if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (BoxCollider box in go.components.OfType<BoxCollider>().Where(c => c.enabled))
                {
                    Transform t = box.transform;
                    Vector3 o = t.InverseTransformPoint(origin) - box.center, d = t.InverseTransformPoint(origin + direction) - t.InverseTransformPoint(origin);
                    float near = 0, far = best;
                    for (int k = 0; k < 3 && near <= far; k++)
                    {
                        float h = box.size[k] / 2;
                        if (Math.Abs(d[k]) < 1e-9f) { if (Math.Abs(o[k]) > h) far = -1; continue; }
                        float t1 = (-h - o[k]) / d[k], t2 = (h - o[k]) / d[k];
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                    }
                    // A ray starting inside a box hits it at distance 0 here, where Unity ignores
                    // colliders containing the origin; distance also counts lengths of direction,
                    // not world units as in Unity.
                    if (near > far) continue;
                    best = near;
                    found = true;
                    hitInfo = new RaycastHit { transform = t, point = origin + direction * near, distance = near };
                }
            }
            return found;
        }
    }
}
