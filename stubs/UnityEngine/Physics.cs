// Stand-in for the Unity engine (UnityEngine): plain physics: Rigidbody, box colliders, contacts, Raycast.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;
        public float drag;
        internal Vector3 pendingAccel;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
            switch (mode) {
                case ForceMode.Force: pendingAccel += force / mass; break;
                case ForceMode.Acceleration: pendingAccel += force; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }
    }

    public class Collider : Component {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>World-space axis-aligned box around the collider.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public Rigidbody attachedRigidbody {
            get {
                for (Transform t = transform; t != null; t = t.parent) {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        internal bool Live { get { return this != null && enabled && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        public override Bounds bounds {
            get {
                Transform t = transform;
                Vector3 s = t.lossyScale, e = new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) * 0.5f;
                Quaternion q = t.rotation;
                Vector3 ax = q * new Vector3(e.x, 0, 0), ay = q * new Vector3(0, e.y, 0), az = q * new Vector3(0, 0, e.z);
                Vector3 ext = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                    Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
                return new Bounds(t.TransformPoint(center), ext * 2f);
            }
        }
    }

    public struct ContactPoint {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision {
        public Collider collider { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public static class Physics {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float Skin = 0.01f; // boxes this close still touch, so a resting body keeps its contact
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); contacts.Clear(); }

        public static bool Raycast(Ray ray) { RaycastHit h; return Raycast(ray.origin, ray.direction, out h, Mathf.Infinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        }
        /// <summary>Nearest hit of the ray on the boxes of live colliders (slab test); a ray starting inside a box misses it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) {
            hitInfo = default(RaycastHit);
            bool found = false;
            Vector3 d = direction.normalized;
            // Layers are not checked here, so objects on the Ignore Raycast layer are hit too,
            // while Unity's default mask skips them.
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) {
                if (!c.Live) continue;
                // The test runs against the world-space axis-aligned box, so a rotated box is hit
                // on its enclosing box and the normal is always a world axis; Unity hits the
                // rotated shape itself.
                Bounds b = c.bounds;
                float tmin = 0, tmax = maxDistance;
                int axis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++) {
                    float o = At(origin, i), di = At(d, i), lo = At(b.min, i), hi = At(b.max, i);
                    if (Mathf.Abs(di) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / di, t2 = (hi - o) / di;
                    if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                    if (t1 > tmin) { tmin = t1; axis = i; }
                    tmax = Mathf.Min(tmax, t2);
                    miss = tmin > tmax;
                }
                if (miss || axis < 0 || (found && tmin >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { point = origin + d * tmin, distance = tmin, collider = c, normal = Axis(axis, At(d, axis) > 0 ? -1 : 1) };
                found = true;
            }
            return found;
        }

        /// <summary>One fixed step: integrate bodies, then find contacts; a new contact sends OnTriggerEnter or
        /// OnCollisionEnter (both sides); a solid contact pushes the moving body out along the least penetration.</summary>
        internal static void Simulate(float dt) {
            foreach (Rigidbody rb in Object.FindObjectsOfType(typeof(Rigidbody))) {
                if (rb == null || !rb.gameObject.activeInHierarchy) continue;
                if (!rb.isKinematic) {
                    if (rb.useGravity) rb.velocity += gravity * dt;
                    rb.velocity += rb.pendingAccel * dt;
                    if (rb.drag > 0) rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
                    rb.transform.position += rb.velocity * dt;
                }
                rb.pendingAccel = Vector3.zero;
            }
            var all = new List<(Collider c, Rigidbody rb)>();
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
                if (c.Live) all.Add((c, c.attachedRigidbody));
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++) {
                var (a, ra) = all[i];
                if (ra == null) continue;
                for (int j = 0; j < all.Count; j++) {
                    var (b, rb) = all[j];
                    if (rb == ra || (rb != null && j < i)) continue;
                    bool trigger = a.isTrigger || b.isTrigger, dynA = !ra.isKinematic, dynB = rb != null && !rb.isKinematic;
                    if ((!trigger && !dynA && !dynB) || !a.Live || !b.Live) continue;
                    Bounds ba = a.bounds, bb = b.bounds;
                    if (!Touching(ba, bb)) continue;
                    // Only Enter messages are sent here; Unity also sends OnTriggerStay,
                    // OnTriggerExit, OnCollisionStay and OnCollisionExit.
                    bool isNew = !contacts.Contains((a, b)) && !contacts.Contains((b, a));
                    now.Add((a, b));
                    if (trigger) {
                        if (isNew) { Send(a, ra, "OnTriggerEnter", b); Send(b, rb, "OnTriggerEnter", a); }
                        continue;
                    }
                    Vector3 va = ra.velocity, vb = rb != null ? rb.velocity : Vector3.zero;
                    int k = 0;
                    float depth = float.MaxValue;
                    for (int ax = 0; ax < 3; ax++) {
                        float o = Mathf.Min(At(ba.max, ax), At(bb.max, ax)) - Mathf.Max(At(ba.min, ax), At(bb.min, ax));
                        if (o < depth) { depth = o; k = ax; }
                    }
                    Vector3 n = Axis(k, At(ba.center, k) >= At(bb.center, k) ? 1 : -1); // pushes a out of b
                    // Overlap is removed and velocity into the contact is cancelled, with no
                    // bounce, friction, mass ratio or rotation; Unity resolves contacts using
                    // mass, friction and bounciness.
                    if (depth > 0) {
                        float share = dynA && dynB ? 0.5f : 1f;
                        if (dynA) Push(ra, n, depth * share);
                        if (dynB) Push(rb, -n, depth * share);
                    }
                    if (!isNew) continue;
                    // A single contact point, the centre of the overlap box, is reported here;
                    // Unity gives points on the touching surfaces.
                    Vector3 p = Vector3.Max(ba.min, bb.min) * 0.5f + Vector3.Min(ba.max, bb.max) * 0.5f;
                    Send(a, ra, "OnCollisionEnter", Hit(a, b, p, n, va - vb));
                    Send(b, rb, "OnCollisionEnter", Hit(b, a, p, -n, vb - va));
                }
            }
            contacts = now;
        }

        static void Push(Rigidbody rb, Vector3 n, float depth) {
            rb.transform.position += n * depth;
            float into = Vector3.Dot(rb.velocity, n);
            if (into < 0) rb.velocity -= n * into;
        }

        static Collision Hit(Collider self, Collider other, Vector3 p, Vector3 n, Vector3 rel) {
            var cp = new ContactPoint { point = p, normal = n, thisCollider = self, otherCollider = other };
            return new Collision { collider = other, relativeVelocity = rel, contacts = new[] { cp } };
        }

        static void Send(Collider c, Rigidbody rb, string msg, object arg) {
            if (c == null) return;
            GameObject go = c.gameObject;
            go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
            if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
        }

        static bool Touching(Bounds a, Bounds b) {
            for (int i = 0; i < 3; i++)
                if (At(a.min, i) > At(b.max, i) + Skin || At(b.min, i) > At(a.max, i) + Skin) return false;
            return true;
        }

        static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
        static Vector3 Axis(int i, float s) { return new Vector3(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0); }
    }
}
