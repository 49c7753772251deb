// Stand-in for the Unity engine: the scene and its frames, input, time, screen, physics rays and the GUI.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        // The scene's objects; prefabs are kept inactive, so no frame, ray or view sees them.
        public static List<GameObject> objects = new List<GameObject>();

        public static void Reset() {
            objects.Clear();
            Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            Input.ClearFrame();
            Application.quitRequested = false;
        }

        // One frame: Start before a behaviour's first Update, then Update, then OnGUI, then the frame's input is cleared.
        public static void RunFrame() {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
                if (Send(b, "Start")) b.started = true;
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Send(b, "Update");
            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Send(b, "OnGUI");
            Input.ClearFrame();
        }

        static IEnumerable<MonoBehaviour> Behaviours() {
            return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
        }

        // Only to a behaviour that is enabled on an object active at that moment.
        static bool Send(MonoBehaviour b, string message) {
            if (!b.enabled || !b.gameObject.activeInHierarchy) return false;
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(b, null);
            return true;
        }
    }

    // Holds what the example sets for a frame.
    public static class Input {
        public static Vector3 mousePosition;
        public static List<int> buttonsDown = new List<int>();
        public static List<KeyCode> keysDown = new List<KeyCode>();
        public static float scrollWheel;

        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scrollWheel : 0; }

        internal static void ClearFrame() {
            buttonsDown.Clear();
            keysDown.Clear();
            scrollWheel = 0;
        }
    }

    public static class Time {
        public static float deltaTime = 0.02f;
    }

    public static class Screen {
        public static int width = 1024;
        public static int height = 768;
    }

    public static class Random {
        static System.Random random = new System.Random();
        // The upper bound is left out.
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Application {
        public static bool quitRequested;
        public static void Quit() { quitRequested = true; }
    }

    public static class Physics {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
            RaycastHit[] hits = RaycastAll(ray.origin, ray.direction, maxDistance);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }

        // Every active box the ray enters within maxDistance; a box holding the origin is not hit, as in Unity.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) {
            Vector3 d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (GameObject o in Colliders()) {
                Vector3 c = o.transform.position;
                float near = float.MinValue, far = float.MaxValue;
                float[] from = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, dir = { d.x, d.y, d.z };
                for (int i = 0; i < 3; i++) {
                    if (dir[i] == 0) {
                        if (Math.Abs(from[i]) > 0.5f) far = -1;
                        continue;
                    }
                    float t1 = (-0.5f - from[i]) / dir[i], t2 = (0.5f - from[i]) / dir[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near >= 0 && near <= far && near <= maxDistance) {
                    hits.Add(new RaycastHit { transform = o.transform, distance = near });
                }
            }
            return hits.ToArray();
        }

        static IEnumerable<GameObject> Colliders() {
            return Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<BoxCollider>() != null);
        }
    }

    // The renderer's stand-in: records what was drawn this frame, for the example to show.
    public static class GUI {
        public static List<KeyValuePair<Rect, string>> drawn = new List<KeyValuePair<Rect, string>>();

        // True when the left button went down this frame over the rectangle.
        public static bool Button(Rect position, string text) {
            drawn.Add(new KeyValuePair<Rect, string>(position, "button " + text));
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
        }

        public static void DrawTexture(Rect position, Texture image) {
            drawn.Add(new KeyValuePair<Rect, string>(position, "texture " + image.name));
        }

        public static string TextArea(Rect position, string text) {
            drawn.Add(new KeyValuePair<Rect, string>(position, "text " + text));
            return text;
        }
    }
}
