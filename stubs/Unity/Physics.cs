// Stand-in for Unity: 2D and 3D physics as axis-aligned boxes. Each fixed step bodies move by their
// velocity (2D adds gravityScale × gravity) or to a MovePosition; a pair of enabled colliders on
// active objects, one of them with a rigidbody, that starts or stops overlapping sends Enter/Exit to
// both objects: trigger messages when either is a trigger, collision messages otherwise. Nothing
// blocks anything. Raycasts test against the same boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public bool OverlapPoint(Vector2 point) => Contacts.Overlap(bounds, new Bounds(point, Vector3.zero), true);
        public override string Describe() => $"{GetType().Name} {(enabled ? "on" : "off")}{(isTrigger ? " trigger" : "")} {bounds}";
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public override Bounds bounds => Contacts.Box(transform, offset, size);
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public override string Describe() => $"{GetType().Name} {(enabled ? "on" : "off")}{(isTrigger ? " trigger" : "")} {bounds}";
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => Contacts.Box(transform, center, size);
    }

    /// <summary>Moved by nothing here, so it always stands still.</summary>
    public class CharacterController : Collider
    {
        public Vector3 velocity => Vector3.zero;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        [NonSerialized] internal Vector2? moveTo;
        public Vector2 position => transform.position;
        /// <summary>Applies at the next physics step.</summary>
        public void MovePosition(Vector2 target) => moveTo = target;
        public override string Describe() => $"Rigidbody2D velocity {velocity} gravityScale {gravityScale}";

        internal void Integrate()
        {
            Vector3 p = transform.position;
            if (moveTo.HasValue) transform.position = new Vector3(moveTo.Value.x, moveTo.Value.y, p.z);
            else
            {
                velocity.y += gravityScale * Physics2D.gravity.y * Engine.Step;
                transform.position = p + (Vector3)velocity * Engine.Step;
            }
            moveTo = null;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        /// <summary>A force or an acceleration adds over one step; an impulse or a velocity change at once (mass 1).</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Engine.Step : force;
        }

        public override string Describe() => $"Rigidbody velocity {velocity}";

        internal void Integrate()
        {
            // Velocity is the only thing that moves a 3D body. This stub has no gravity, unlike
            // Unity, where a Rigidbody with its default useGravity falls under Physics.gravity
            // every step.
            if (!isKinematic) transform.position += velocity * Engine.Step;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Simulate()
        {
            foreach (Rigidbody2D body in Contacts.Active<Rigidbody2D>()) body.Integrate();
            contacts = Contacts.Step(Contacts.Active<Collider2D>().Where(c => c.enabled).ToList(), contacts,
                c => c.bounds, c => c.attachedRigidbody, true, (self, other, trigger, enter) =>
                {
                    string message = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter2D" : "Exit2D");
                    object argument = trigger ? other : new Collision2D { collider = other };
                    Contacts.Send(self.gameObject, self.attachedRigidbody?.gameObject, message, argument);
                });
        }

        /// <summary>With a zero direction, the collider under the point; the one made last wins.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var ray = new Ray(new Vector3(origin.x, origin.y, 0), new Vector3(direction.x, direction.y, 0));
            var hits = Contacts.Active<Collider2D>().Where(c => c.enabled)
                .Select(c => (c, distance: Contacts.Cast(ray, c.bounds, true))).Where(h => h.distance >= 0).ToList();
            if (hits.Count == 0) return default;
            return new RaycastHit2D { collider = hits.OrderBy(h => h.distance).ThenByDescending(h => h.c.gameObject.GetInstanceID()).First().c };
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Simulate()
        {
            foreach (Rigidbody body in Contacts.Active<Rigidbody>()) body.Integrate();
            contacts = Contacts.Step(Contacts.Active<Collider>().Where(c => c.enabled).ToList(), contacts,
                c => c.bounds, c => c.attachedRigidbody, false, (self, other, trigger, enter) =>
                {
                    string message = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter" : "Exit");
                    object argument = trigger ? other : new Collision { collider = other };
                    Contacts.Send(self.gameObject, self.attachedRigidbody?.gameObject, message, argument);
                });
        }

        /// <summary>The nearest box that the ray meets, triggers included as in Unity.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // A ray whose origin lies inside a box hits it at distance 0, because Cast returns 0
            // for an inside origin. Unity's 3D Raycast does not report colliders that the ray
            // starts inside.
            hitInfo = default;
            var hits = Contacts.Active<Collider>().Where(c => c.enabled)
                .Select(c => (c, distance: Contacts.Cast(ray, c.bounds, false))).Where(h => h.distance >= 0).ToList();
            if (hits.Count == 0) return false;
            var best = hits.OrderBy(h => h.distance).First();
            // Only collider and point are filled here, while Unity's RaycastHit also carries
            // distance, normal and other fields.
            hitInfo = new RaycastHit { collider = best.c, point = ray.origin + ray.direction * best.distance };
            return true;
        }
    }

    static class Contacts
    {
        internal static IEnumerable<T> Active<T>() =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        internal static Bounds Box(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 s = t.lossyScale;
            return new Bounds(t.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
        }

        /// <summary>Box overlap; in 2D depth is ignored.</summary>
        internal static bool Overlap(Bounds a, Bounds b, bool flat) =>
            flat ? a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y : a.Intersects(b);

        /// <summary>Distance along the ray to the box (0 when the origin is inside it), or -1.</summary>
        internal static float Cast(Ray ray, Bounds box, bool flat)
        {
            float near = 0, far = float.PositiveInfinity;
            for (int axis = 0; axis < (flat ? 2 : 3); axis++)
            {
                float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                float min = axis == 0 ? box.min.x : axis == 1 ? box.min.y : box.min.z;
                float max = axis == 0 ? box.max.x : axis == 1 ? box.max.y : box.max.z;
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < min || o > max) return -1;
                    continue;
                }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return -1;
            }
            return near;
        }

        /// <summary>Finds the pairs that overlap now and reports those that ended, then those that began.</summary>
        internal static HashSet<(T, T)> Step<T, TBody>(List<T> colliders, HashSet<(T, T)> before, Func<T, Bounds> bounds,
            Func<T, TBody> body, bool flat, Action<T, T, bool, bool> report) where T : Component where TBody : Component
        {
            var now = new HashSet<(T, T)>();
            var boxes = colliders.Select(bounds).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    T a = colliders[i], b = colliders[j];
                    TBody ra = body(a), rb = body(b);
                    if (a.gameObject == b.gameObject || (ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if (Overlap(boxes[i], boxes[j], flat)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            foreach ((T a, T b) in before.Where(p => !now.Contains(p)).ToList()) Report(a, b, false, report);
            foreach ((T a, T b) in now.Where(p => !before.Contains(p)).ToList()) Report(a, b, true, report);
            return now;
        }

        static void Report<T>(T a, T b, bool enter, Action<T, T, bool, bool> report) where T : Component
        {
            bool trigger = IsTrigger(a) || IsTrigger(b);
            if (!a.destroyed) report(a, b, trigger, enter);
            if (!b.destroyed) report(b, a, trigger, enter);
        }

        static bool IsTrigger(Component c) => c is Collider2D c2 ? c2.isTrigger : ((Collider)c).isTrigger;

        internal static void Send(GameObject self, GameObject body, string message, object argument)
        {
            Engine.Send(self, message, argument);
            if (body != null && body != self) Engine.Send(body, message, argument);
        }
    }
}
