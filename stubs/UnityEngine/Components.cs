// A plain stand-in for the Unity engine: camera, screen, sprites, sound, colliders, input, log and quit.
// Nothing is drawn or heard; the camera is orthographic, looking along +z.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;

        public static Camera main
        {
            // Any enabled camera on an active object counts, the first found; Unity's Camera.main
            // also requires the MainCamera tag.
            get { return Engine.Active<Camera>().FirstOrDefault(c => c.enabled); }
        }

        float UnitsPerPixel
        {
            get { return orthographicSize * 2 / Screen.height; }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 p = transform.position;
            // Always an orthographic ray along +z, even with orthographic false, where Unity would
            // cast a perspective ray.
            return new Ray(new Vector3(p.x + (position.x - Screen.width / 2f) * UnitsPerPixel, p.y + (position.y - Screen.height / 2f) * UnitsPerPixel, p.z), new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / UnitsPerPixel + Screen.width / 2f, (position.y - p.y) / UnitsPerPixel + Screen.height / 2f, position.z - p.z);
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    // Blank placeholders: only a name.
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest enabled box of an active object met by a ray cast along +z.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // The ray's direction is ignored and only box colliders are tested, with no layer
            // mask, unlike Unity's Physics.Raycast.
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            Vector3 o = ray.origin;
            foreach (BoxCollider box in Engine.Active<BoxCollider>())
            {
                Vector3 c = box.transform.position;
                float distance = System.Math.Max(0, c.z - box.size.z / 2 - o.z);
                if (box.enabled && System.Math.Abs(o.x - c.x) <= box.size.x / 2 && System.Math.Abs(o.y - c.y) <= box.size.y / 2
                    && o.z <= c.z + box.size.z / 2 && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < builtIn.Length ? builtIn[layer] : "";
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool clicked;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && clicked;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            System.Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            System.Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static event System.Action quitting;

        public static void Quit()
        {
            // Only raises quitting and returns; a built Unity player would shut down.
            if (quitting != null) quitting();
        }
    }
}
