// A plain stand-in for the Unity engine's player loop (not a Unity API): the scenes of the build,
// frames that wake, start and update the scripts and run their Invoke'd calls, and mouse clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static int active = -1, pending = -1;
        internal static float time;

        // Lists a scene of the build; scene files are not written, so each is built by code.
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        // Back to a new player: no scenes, objects or pending calls, the first screen size.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Remove(go);
            scenes.Clear();
            invokes.Clear();
            active = pending = -1;
            time = 0;
            Screen.SetResolution(1920, 1080, false);
        }

        // Lets that much time pass in one frame; a load asked for in it takes effect at its end.
        public static void Frame(float seconds)
        {
            time += seconds;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.awake))
            {
                script.awake = true;
                Send(script, "Awake");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.enabled)) Send(script, "Update");
            Input.clicked = false;
            foreach (var call in invokes.Where(c => c.due <= time).OrderBy(c => c.due).ToList())
            {
                invokes.Remove(call);
                if (!call.target.destroyed) Send(call.target, call.method);
            }
            if (pending >= 0) Load();
        }

        // A mouse click at that screen point: the collider under it gets OnMouseDown, then a frame runs.
        public static void Click(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.clicked = true;
            Camera camera = Camera.main;
            RaycastHit hit;
            if (camera != null && Physics.Raycast(camera.ScreenPointToRay(screenPoint), out hit, float.PositiveInfinity))
            {
                foreach (MonoBehaviour script in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (script.enabled && !script.destroyed) Send(script, "OnMouseDown");
                }
            }
            Frame(0);
        }

        internal static void Remove(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components) component.destroyed = true;
            objects.Remove(go);
        }

        static void Load()
        {
            foreach (GameObject go in objects.Where(g => !g.kept).ToList()) Remove(go);
            active = pending;
            pending = -1;
            scenes[active].build();
            Frame(0);
        }

        // Each script of an active object, checked again as it is reached, since scripts may destroy or hide objects.
        static IEnumerable<MonoBehaviour> Scripts()
        {
            return Active<MonoBehaviour>().ToList().Where(s => !s.destroyed && s.gameObject.activeSelf);
        }

        internal static IEnumerable<T> Active<T>()
        {
            return objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>();
        }

        static void Send(MonoBehaviour script, string method)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null) info.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
