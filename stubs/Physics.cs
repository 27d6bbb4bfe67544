// Stand-in for Unity's camera, physics and render components (Camera, Ray, RaycastHit, Physics,
// LayerMask, Collider, BoxCollider, MeshRenderer, MeshFilter, Mesh, LineRenderer, Material). Nothing
// is drawn: a mesh is only its bounds, and only box colliders exist.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material { }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    public class Mesh
    {
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 WorldCenter => transform.TransformPoint(center);
        internal Vector3 Axis(Vector3 a) => transform.rotation * a;
        internal Vector3 Half => Vector3.Scale(transform.lossyScale, size) / 2;
    }

    /// <summary>An orthographic camera: orthographicSize is half the view's height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// A camera that is disabled is still returned, and only the first tagged object is looked
        /// at, unlike Unity, which returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Ray ScreenPointToRay(Vector3 p)
        {
            Quaternion r = transform.rotation;
            Vector3 origin = transform.position + r * new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, 0);
            return new Ray(origin, r * new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(l.x / UnitsPerPixel + Screen.width / 2f, l.y / UnitsPerPixel + Screen.height / 2f, l.z);
        }
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Boxes() => Engine.Live().SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled).ToList();

        /// <summary>The nearest enabled box of an active object whose layer is in the mask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            // Distances are in multiples of ray.direction as given, and a ray starting inside a
            // box hits it at distance 0; Unity normalizes the direction and ignores colliders the
            // ray starts inside.
            hit = new RaycastHit { distance = maxDistance };
            bool found = false;
            foreach (BoxCollider box in Boxes().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                Vector3 s = box.transform.lossyScale;
                if (s.x == 0 || s.y == 0 || s.z == 0) continue;
                Vector3 o = box.transform.InverseTransformPoint(ray.origin) - box.center;
                Vector3 d = Quaternion.Inverse(box.transform.rotation) * ray.direction;
                d = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
                float near = 0, far = float.PositiveInfinity;
                float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (ds[i] == 0) { if (Math.Abs(os[i]) > hs[i]) far = -1; continue; }
                    float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hit.distance)
                {
                    hit = new RaycastHit { distance = near, point = ray.origin + ray.direction * near, collider = box };
                    found = true;
                }
            }
            return found;
        }

        /// <summary>Separating-axis test of two turned boxes; touching faces do not count.</summary>
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3[] ax = { a.Axis(new Vector3(1, 0, 0)), a.Axis(new Vector3(0, 1, 0)), a.Axis(new Vector3(0, 0, 1)) };
            Vector3[] bx = { b.Axis(new Vector3(1, 0, 0)), b.Axis(new Vector3(0, 1, 0)), b.Axis(new Vector3(0, 0, 1)) };
            Vector3 ha = a.Half, hb = b.Half, d = b.WorldCenter - a.WorldCenter;
            float Radius(Vector3[] axes, Vector3 h, Vector3 n) =>
                Math.Abs(h.x * Vector3.Dot(axes[0], n)) + Math.Abs(h.y * Vector3.Dot(axes[1], n)) + Math.Abs(h.z * Vector3.Dot(axes[2], n));
            IEnumerable<Vector3> tests = ax.Concat(bx).Concat(ax.SelectMany(u => bx.Select(v => Vector3.Cross(u, v))));
            foreach (Vector3 n in tests)
            {
                if (n.magnitude < 1e-4f) continue;
                Vector3 u = n / n.magnitude;
                if (Math.Abs(Vector3.Dot(d, u)) >= Radius(ax, ha, u) + Radius(bx, hb, u) - 0.01f) return false;
            }
            return true;
        }

        /// <summary>Sends OnTriggerEnter, OnTriggerStay and OnTriggerExit to both objects of each overlapping pair.</summary>
        internal static void Triggers()
        {
            // Any two overlapping boxes count here, unlike Unity, where trigger messages need one
            // of the two colliders marked isTrigger and a Rigidbody on one of them.
            List<BoxCollider> boxes = Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && Overlap(boxes[i], boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            foreach (var pair in now)
                Both(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            // As in Unity, a collider that is disabled or destroyed sends no exit.
            foreach (var pair in touching.Where(p => !now.Contains(p) && boxes.Contains(p.Item1) && boxes.Contains(p.Item2)))
                Both(pair, "OnTriggerExit");
            touching = now;
        }

        static void Both((BoxCollider a, BoxCollider b) pair, string message)
        {
            Engine.Send(new[] { pair.a.gameObject }, message, pair.b, false);
            Engine.Send(new[] { pair.b.gameObject }, message, pair.a, false);
        }
    }
}
