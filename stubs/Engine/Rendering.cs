// Stand-in for the Unity engine: renderers (nothing is drawn; their sorting, sprite and colour are kept), sorting layers and the camera.
using System.Linq;

namespace UnityEngine
{
    /// <summary>The sorting layers of the project settings: Background behind Default.</summary>
    public struct SortingLayer
    {
        /// <summary>The layer's id (Default 0), or 0 for a name not in the table.</summary>
        public static int NameToID(string name) => name == "Background" ? 1 : 0;
        public static string IDToName(int id) => id == 1 ? "Background" : "Default";

        /// <summary>The layer's place in the order, relative to Default (0).</summary>
        public static int GetLayerValueFromName(string name) => name == "Background" ? -1 : 0;
    }

    /// <summary>Draws its object; only what the game sets and reads is kept.</summary>
    public class Renderer : Component
    {
        Material shared;
        bool instanced;

        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public int sortingLayerID { get => SortingLayer.NameToID(sortingLayerName); set => sortingLayerName = SortingLayer.IDToName(value); }

        public Material sharedMaterial
        {
            get => shared;
            set
            {
                shared = value;
                instanced = false;
            }
        }

        /// <summary>This renderer's own material: a copy of the shared one made on first read; a set one is used as it is.</summary>
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    shared = shared == null ? new Material() : new Material(shared) { name = shared.name + " (Instance)" };
                    instanced = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                instanced = true;
            }
        }

        /// <summary>A box around the object's position, the size of what it draws.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(LocalSize, transform.lossyScale);
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        internal virtual Vector3 LocalSize => Vector3.zero;
    }

    /// <summary>Draws a sprite.</summary>
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }

        internal override Vector3 LocalSize => sprite == null ? Vector3.zero : sprite.bounds.size;
    }

    /// <summary>
    /// An orthographic camera at its transform's position looking along +z onto the fixed screen
    /// (Screen.width × Screen.height); orthographicSize is half the visible height in world units.
    /// </summary>
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The enabled Camera on the first active object tagged MainCamera, or null.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2f * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }
}
