// Stand-in for the Unity engine: renderers (nothing is drawn; their sorting, sprite and material are kept) and the camera.
using System.Linq;

namespace UnityEngine
{
    /// <summary>Draws its object; only what the game sets and reads is kept.</summary>
    public class Renderer : Component
    {
        Material shared;
        bool instanced;

        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }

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
    }

    /// <summary>Draws a sprite.</summary>
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    /// <summary>
    /// An orthographic camera at its transform's position looking along +z onto the fixed screen
    /// (Screen.width × Screen.height); orthographicSize is half the visible height in world units.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The enabled Camera on the first active object tagged MainCamera, or null.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
    }
}
