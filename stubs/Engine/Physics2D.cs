// Stand-in for the Unity engine: 2D colliders, raycasts, trigger messages and layer masks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A set of layers as bits; converts to and from int.</summary>
    [Serializable]
    public struct LayerMask
    {
        [SerializeField] int m_Mask;

        /// <summary>The fixed layer table of the project settings.</summary>
        static readonly Dictionary<int, string> names = new Dictionary<int, string>
        {
            { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" },
            { 8, "Parallax" }, { 9, "Zombie" }, { 10, "Player" }, { 11, "Ground" },
        };

        public int value { get => m_Mask; set => m_Mask = value; }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>The layer's number, or -1 for a name not in the table.</summary>
        public static int NameToLayer(string layerName)
        {
            foreach (var p in names)
            {
                if (p.Value == layerName) return p.Key;
            }
            return -1;
        }
    }

    /// <summary>A 2D shape on its object's world position and (absolute) lossy scale; rotation is ignored.</summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        /// <summary>The shape's centre: the offset taken through the object's transform.</summary>
        internal Vector2 Center => transform.TransformPoint(offset);

        internal Vector2 Scale
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        public abstract Bounds bounds { get; }

        /// <summary>Where a ray (unit direction) first meets the shape; an origin inside hits at 0.</summary>
        internal abstract bool Cast(Vector2 origin, Vector2 dir, out float distance);

        internal bool Overlaps(Collider2D other)
        {
            Bounds mine = bounds, theirs = other.bounds;
            return mine.min.x <= theirs.max.x && mine.max.x >= theirs.min.x && mine.min.y <= theirs.max.y && mine.max.y >= theirs.min.y;
        }
    }

    /// <summary>An axis-aligned box of the given size.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector2 k = Scale, s = new Vector2(size.x * k.x, size.y * k.y);
                return new Bounds(new Vector3(Center.x, Center.y, transform.position.z), new Vector3(s.x, s.y, 0f));
            }
        }

        internal override bool Cast(Vector2 o, Vector2 d, out float distance)
        {
            Bounds b = bounds;
            distance = 0f;
            if (o.x >= b.min.x && o.x <= b.max.x && o.y >= b.min.y && o.y <= b.max.y) return true;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] oo = { o.x, o.y }, dd = { d.x, d.y }, lo = { b.min.x, b.min.y }, hi = { b.max.x, b.max.y };
            for (int a = 0; a < 2; a++)
            {
                if (Math.Abs(dd[a]) < 1e-8f)
                {
                    if (oo[a] < lo[a] || oo[a] > hi[a]) return false;
                    continue;
                }
                float t1 = (lo[a] - oo[a]) / dd[a], t2 = (hi[a] - oo[a]) / dd[a];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || near < 0f) return false;
            distance = near;
            return true;
        }
    }

    /// <summary>What a 2D ray hit; true when it hit something.</summary>
    public struct RaycastHit2D
    {
        public Vector2 point { get; set; }
        public float distance { get; set; }
        public Collider2D collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    /// <summary>Ray queries over the enabled colliders of active objects, and trigger enter messages.</summary>
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        static HashSet<(int, int)> contacts = new HashSet<(int, int)>();

        static IEnumerable<Collider2D> Colliders() => World.SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => !c.destroyed && c.enabled).ToList();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default;
        }

        /// <summary>Every collider on the ray within distance whose layer is in the mask, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Cast(origin, dir, out float t) && t <= distance)
                {
                    hits.Add(new RaycastHit2D { point = origin + dir * t, distance = t, collider = c });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        /// <summary>Once a frame: OnTriggerEnter2D to both objects of each pair (one a trigger) that began to overlap.</summary>
        internal static void Step()
        {
            List<Collider2D> all = Colliders().ToList();
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider2D, Collider2D)>();
            foreach (Collider2D a in all.Where(c => c.isTrigger))
            {
                foreach (Collider2D b in all)
                {
                    if (a == b || a.gameObject == b.gameObject || (b.isTrigger && b.id < a.id) || !a.Overlaps(b)) continue;
                    var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    if (now.Add(key) && !contacts.Contains(key)) entered.Add((a, b));
                }
            }
            contacts = now;
            foreach (var (a, b) in entered)
            {
                Notify(a, b);
                Notify(b, a);
            }
        }

        static void Notify(Collider2D self, Collider2D other)
        {
            if (self.destroyed || other.destroyed) return;
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (!c.destroyed) World.Send(c, "OnTriggerEnter2D", other);
            }
        }
    }
}
