// Stand-in for the Unity engine: renderers, materials, orthographic cameras, the screen and the
// colliders that rays hit. Nothing is drawn; the host lists what would be.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material(null);
        // Stand-in only: the quad's width and height in world units, as the scene gives them.
        public Vector2 size;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors;

        public Material(Material source)
        {
            colors = source is null ? new Dictionary<string, Color>() : new Dictionary<string, Color>(source.colors);
        }

        public bool HasProperty(string name) { return colors.ContainsKey(name); }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : default(Color); }
        public void SetColor(string name, Color color) { colors[name] = color; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1080;

        /// <summary>
        /// The new size is seen at once and fullscreen is ignored in this stub, unlike Unity, where
        /// a resolution switch happens when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    // Orthographic only: orthographicSize is half the height that the camera sees.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return System.Array.Find(allCameras, c => c.tag == "MainCamera"); }
        }

        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (GameObject o in Host.Objects)
                    if (o.GetComponent<Camera>() is Camera c && c.enabled) list.Add(c);
                return list.ToArray();
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        // z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Only the camera's position is used here; Unity also applies the camera's rotation
            // and viewport rect.
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel,
                               c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f,
                               (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), new Vector3(0f, 0f, 1f));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        internal float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    // A rectangle facing the camera, centred on the object.
    public abstract class Collider : Component
    {
        protected abstract Vector2 Size { get; }

        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { collider = this };
            Vector3 pos = transform.position;
            if (ray.direction.z == 0f) return false;
            hit.distance = (pos.z - ray.origin.z) / ray.direction.z;
            float x = ray.origin.x + ray.direction.x * hit.distance, y = ray.origin.y + ray.direction.y * hit.distance;
            Vector2 size = Size;
            return hit.distance >= 0f && hit.distance <= maxDistance
                && System.Math.Abs(x - pos.x) <= size.x / 2f && System.Math.Abs(y - pos.y) <= size.y / 2f;
        }
    }

    // Covers its object's quad.
    public class MeshCollider : Collider
    {
        protected override Vector2 Size { get { return GetComponent<Renderer>().size; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size;
        /// <summary>
        /// Only x and y count here, with no center offset and no scale or rotation, unlike Unity's
        /// BoxCollider, which takes all of these.
        /// </summary>
        protected override Vector2 Size { get { return new Vector2 { x = size.x, y = size.y }; } }
    }

    public static class Physics
    {
        // The nearest active collider that the ray passes through.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (GameObject o in Host.Objects)
                foreach (Component c in o.components)
                    if (c is Collider col && col.Raycast(ray, out RaycastHit hit, maxDistance)
                        && (!found || hit.distance < hitInfo.distance))
                    {
                        hitInfo = hit;
                        found = true;
                    }
            return found;
        }
    }
}
