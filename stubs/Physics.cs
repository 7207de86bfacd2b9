// Stand-in for Unity's engine (UnityEngine): colliders, rays, triggers, a plain rigidbody,
// cameras, input and the screen. Bounds are axis-aligned boxes. Input's setters and
// SetMouseButton/SetKey, and Screen.SetResolution, are the host surface.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal abstract Bounds LocalBounds { get; }

        internal Bounds bounds
        {
            get
            {
                Bounds b = LocalBounds;
                Vector3 lo = b.min, hi = b.max;
                Vector3[] corners = new Vector3[8];
                for (int i = 0; i < 8; i++)
                    corners[i] = transform.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z));
                return Bounds.Around(corners);
            }
        }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
                return null;
            }
        }

        internal bool live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// The sphere is treated as a cube with sides of 2 × radius, so raycasts and triggers also
        /// meet its corners and a rotated object gets a larger box, whereas Unity's sphere bounds
        /// and hits follow the sphere itself.
        /// </summary>
        internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2); } }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }
        internal override Bounds LocalBounds { get { return sharedMesh == null ? new Bounds() : sharedMesh.bounds; } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;

        internal override Bounds LocalBounds
        {
            get { return new Bounds(center, new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2)); }
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        Vector3 force;

        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;

        /// <summary>
        /// No mass is kept, so the body acts as if its mass were 1: Force behaves like Acceleration
        /// and Impulse like VelocityChange, while Unity divides Force and Impulse by the body's
        /// mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange) velocity += force;
            else this.force += force;
        }

        // Gravity and forces, the move, and landing on top of a solid collider below.
        internal void Step(float dt)
        {
            if (useGravity) velocity += new Vector3(0, -9.81f, 0) * dt;
            velocity += force * dt;
            force = Vector3.zero;
            float before = Bottom().min.y;
            transform.position += velocity * dt;
            // A rising body never collides here, and moving sideways or falling into the side of a
            // collider passes through it; Unity's rigidbody collides in every direction.
            if (velocity.y > 0) return;
            Bounds own = Bottom();
            float top = float.NegativeInfinity;
            foreach (Collider c in Physics.Colliders().Where(c => !c.isTrigger && c.attachedRigidbody != this))
            {
                Bounds b = c.bounds;
                if (own.min.x <= b.max.x && b.min.x <= own.max.x && own.min.z <= b.max.z && b.min.z <= own.max.z
                    && own.min.y < b.max.y && before >= b.max.y - 1e-3f)
                    top = Math.Max(top, b.max.y);
            }
            if (top == float.NegativeInfinity) return;
            transform.position += new Vector3(0, top - own.min.y, 0);
            velocity = Vector3.zero;
        }

        Bounds Bottom()
        {
            Collider[] own = gameObject.components.OfType<Collider>().Where(c => c.live && !c.isTrigger).ToArray();
            return own.Length == 0 ? new Bounds(transform.position, Vector3.zero)
                : Bounds.Around(own.SelectMany(c => new[] { c.bounds.min, c.bounds.max }).ToArray());
        }
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct Ray
    {
        public Vector3 origin { get; private set; }
        public Vector3 direction { get; private set; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct LayerMask
    {
        // Unity's built-in layers, then the project's user layer "Static" (8) that Char_TP grounds on,
        // as the project's settings would name it.
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Static" };

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtIn, layerName); }

        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<Collider> Colliders() { return Object.FindObjectsOfType<Collider>().Where(c => c.enabled); }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Cast(new Ray(origin, direction), out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(ray, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end), layerMask, queryTriggerInteraction);
        }

        // The nearest collider whose bounds the ray enters within maxDistance; one that the ray
        // starts inside is not hit.
        static bool Cast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Collider c in Colliders())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0 || c.isTrigger && q == QueryTriggerInteraction.Ignore) continue;
                Bounds b = c.bounds;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                bool miss = false;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(b.min, axis), hi = Axis(b.max, axis);
                    if (Math.Abs(d) < 1e-7f)
                    {
                        miss |= o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (miss || enter < -1e-4f || enter > exit || enter > maxDistance + 1e-4f || enter >= hit.distance) continue;
                enter = Math.Max(enter, 0);
                hit = new RaycastHit { point = ray.origin + ray.direction * enter, distance = enter, collider = c };
            }
            return hit.collider != null;
        }

        static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        // One physics step: bodies move, then trigger pairs get Enter, Stay and Exit.
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Step(dt);
            Collider[] all = Colliders().ToArray();
            Bounds[] bounds = all.Select(c => c.bounds).ToArray();
            Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Unity sends trigger messages only when at least one of the two has a
                    // Rigidbody or CharacterController; here a pair with no body at all still
                    // fires, and two colliders under the same body never do.
                    if ((a.isTrigger || b.isTrigger) && (bodies[i] == null || bodies[i] != bodies[j]) && bounds[i].Intersects(bounds[j]))
                        now.Add(a.order < b.order ? (a, b) : (b, a));
                }
            foreach ((Collider a, Collider b) in now)
            {
                if (!touching.Contains((a, b))) Send(a, b, "OnTriggerEnter");
                Send(a, b, "OnTriggerStay");
            }
            // A pair whose collider was disabled, deactivated or destroyed is dropped without OnTriggerExit.
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && p.Item1.live && p.Item2.live).ToList())
                Send(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Send(Collider a, Collider b, string message)
        {
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
                if (!self.destroyed && self.gameObject.activeInHierarchy)
                    foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Engine.Call(mb, message, other);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float aspect = (float)Screen.width / Screen.height, nx = pos.x / Screen.width * 2 - 1, ny = pos.y / Screen.height * 2 - 1;
            if (orthographic)
                return new Ray(transform.position + transform.right * (nx * orthographicSize * aspect) + transform.up * (ny * orthographicSize), transform.forward);
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Ray(transform.position, transform.forward + transform.right * (nx * tan * aspect) + transform.up * (ny * tan));
        }
    }

    public enum KeyCode { None = 0, Space = 32 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static HashSet<int> buttons = new HashSet<int>(), lastButtons = new HashSet<int>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];

        public static bool GetMouseButton(int button) { return buttons.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return buttons.Contains(button) && !lastButtons.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return !buttons.Contains(button) && lastButtons.Contains(button); }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        public static void SetMouseButton(int button, bool held)
        {
            if (held) buttons.Add(button);
            else buttons.Remove(button);
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) keys.Add(key);
            else keys.Remove(key);
        }

        internal static void EndFrame() { lastButtons = new HashSet<int>(buttons); }

        internal static void Reset()
        {
            buttons.Clear();
            lastButtons.Clear();
            keys.Clear();
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        /// <summary>
        /// A plain stored value starting at 0; in Unity it starts at the system setting and
        /// controls when the device screen dims.
        /// </summary>
        public static int sleepTimeout { get; set; }

        /// <summary>
        /// The fullscreen argument is ignored and the size changes at once, while Unity sets
        /// full-screen mode from it and applies the new resolution when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
