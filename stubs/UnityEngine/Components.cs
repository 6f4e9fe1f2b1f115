// Stands in for Unity's engine (UnityEngine): cameras, sphere colliders and raycasts, and the pieces
// that only hold state (audio, particles, materials, textures). GUI and Gizmos draw nothing, except
// that they print a line each while the player's show asks for the picture.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The active Camera on an object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        /// <summary>From the camera through a screen point, in pixels from the bottom left.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = System.MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * h * aspect, (position.y / Screen.height * 2 - 1) * h, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    /// <summary>A sphere of radius about its object.</summary>
    public class Collider : Component
    {
        public float radius = 1f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>The nearest active collider that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
            {
                Collider c = o.GetComponent<Collider>();
                if (c == null) continue;
                Vector3 toCentre = o.transform.position - ray.origin;
                float along = toCentre.x * ray.direction.x + toCentre.y * ray.direction.y + toCentre.z * ray.direction.z;
                float inside = c.radius * c.radius - (toCentre.magnitude * toCentre.magnitude - along * along);
                float t = along - System.MathF.Sqrt(System.MathF.Max(inside, 0));
                if (inside < 0 || t < 0 || t > nearest) continue;
                nearest = t;
                hitInfo.collider = c;
                hitInfo.point = ray.GetPoint(t);
            }
            return hitInfo.collider != null;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour { }

    public class ParticleEmitter : Component
    {
        public float maxSize;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Texture : Object { }

    public class TextAsset : Object
    {
        public byte[] bytes;
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image)
        {
            if (Engine.Drawing)
                Debug.Log(string.Format("texture {0} at {1},{2} {3}x{4}", image.name, (int)position.x, (int)position.y, (int)position.width, (int)position.height));
        }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawSphere(Vector3 center, float radius)
        {
            if (Engine.Drawing) Debug.Log("sphere " + color + " at " + center + " r " + radius);
        }
    }

    public abstract class PropertyAttribute : System.Attribute { }
}

// Named in the scripts' usings only.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.UI { }
