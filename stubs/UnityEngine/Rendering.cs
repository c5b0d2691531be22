// Stand-in for the Unity engine's rendering side, plain: renderers, sprites, materials, lights,
// cameras and GUI keep what the scripts set and give it back; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>
        /// The sprite's extent in local units, empty unless set. The setter is stand-in only, for the
        /// host's part: a scene gives each sprite the size the engine would take from its texture.
        /// </summary>
        public Bounds bounds { get; set; }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    // A Component, not a Behaviour, as in the engine: `enabled` only says whether it would be drawn.
    public class Renderer : Component
    {
        Material instance;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material sharedMaterial { get; set; }

        /// <summary>The renderer's own copy of its shared material, made on first use and kept, as the engine does.</summary>
        public Material material
        {
            get
            {
                if (instance == null || !ReferenceEquals(sharedMaterial, instance))
                {
                    instance = sharedMaterial != null ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : new Material();
                    sharedMaterial = instance;
                }
                return instance;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }

    public class SpriteMask : Renderer
    {
        public int frontSortingOrder { get; set; }
        public int backSortingOrder { get; set; }
    }

    public class Light : Behaviour
    {
        public float range { get; set; } = 10f;
        public float intensity { get; set; } = 1f;
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

        // Half the view's height at distance z from the camera, in world units.
        float HalfHeight(float z) { return orthographic ? orthographicSize : (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z; }

        /// <summary>Screen pixels (z = distance in front of the camera) to a world point; the view fills the screen.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = HalfHeight(position.z), h = Screen.height;
            var local = new Vector3((position.x - Screen.width * 0.5f) / (h * 0.5f) * half, (position.y - h * 0.5f) / (h * 0.5f) * half, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>A world point to screen pixels; z is its distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = HalfHeight(local.z), h = Screen.height;
            if (half == 0f) return new Vector3(Screen.width * 0.5f, h * 0.5f, local.z);
            return new Vector3(local.x / half * h * 0.5f + Screen.width * 0.5f, local.y / half * h * 0.5f + h * 0.5f, local.z);
        }
    }

    public static class GUI
    {
        /// <summary>Draws nothing: there is no screen.</summary>
        public static void Label(Rect position, string text) { }
    }
}
