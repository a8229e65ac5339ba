// Stand-in for the Unity engine, not the engine: the player loop that a host drives frame by frame, and
// the input, time, random, screen, level, GUI, debug and physics calls of the scripts in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>The host's side: scenes registered by index, the loaded scene, and one frame at a time.</summary>
    public static class Engine {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
        internal static int levelToLoad = -1;
        internal static Vector2? click;
        /// <summary>The objects of the loaded scene, in the order they were made.</summary>
        public static readonly List<GameObject> Scene = new List<GameObject>();
        /// <summary>What the last frame did that no state shows: scenes loaded, clips, sounds, logs.</summary>
        public static readonly List<string> Events = new List<string>();
        /// <summary>The GUI buttons drawn in the last frame.</summary>
        public static readonly List<string> Buttons = new List<string>();
        public static int LoadedLevel { get; private set; }
        /// <summary>The length of the next frames in seconds, 0.02 at each start.</summary>
        public static float FrameTime;

        public static void AddScene(int index, Action build) => builders[index] = build;
        /// <summary>Keeps an object and its children out of the scene, as a prefab kept as an asset.</summary>
        public static void KeepAsAsset(GameObject prefab) {
            Scene.Remove(prefab);
            foreach (Transform child in prefab.transform.children) KeepAsAsset(child.gameObject);
        }

        /// <summary>Starts the player at a scene, with time, input and the screen new.</summary>
        public static void Start(int index) {
            Time.elapsed = 0;
            FrameTime = 0.02f;
            Random.generator = new System.Random(0);
            Input.Set(new KeyCode[0], 0, 0);
            Input.Set(new KeyCode[0], 0, 0);
            Screen.showCursor = true;
            Screen.lockCursor = false;
            Load(index);
        }

        static void Load(int index) {
            Scene.Clear();
            started.Clear();
            destroys.Clear();
            levelToLoad = -1;
            LoadedLevel = index;
            builders[index]();
            Events.Add("scene " + index + " loaded");
        }

        /// <summary>
        /// One frame: the scripts' Start (once) and Update, then OnGUI; then time, clips, states, sounds
        /// and agents move on, destroys due happen, and a requested scene loads.
        /// </summary>
        public static void Frame(ICollection<KeyCode> held, float mouseX, float mouseY, Vector2? clickPoint) {
            Events.Clear();
            Buttons.Clear();
            Input.Set(held, mouseX, mouseY);
            click = clickPoint;
            List<GameObject> objects = Scene.ToList();
            foreach (MonoBehaviour script in objects.SelectMany(g => g.GetComponents<MonoBehaviour>()))
                if (script.enabled && script.gameObject.active) {
                    if (started.Add(script)) Send(script, "Start");
                    Send(script, "Update");
                }
            foreach (MonoBehaviour script in objects.SelectMany(g => g.GetComponents<MonoBehaviour>()))
                if (script.enabled && script.gameObject.active && started.Contains(script)) Send(script, "OnGUI");
            Time.elapsed += Time.deltaTime;
            foreach (Component part in Scene.Where(g => g.active).SelectMany(g => g.components).ToList())
                part.Advance(Time.deltaTime);
            foreach (GameObject due in destroys.Where(d => d.Value <= Time.time).Select(d => d.Key).ToList())
                Remove(due);
            if (levelToLoad >= 0) Load(levelToLoad);
        }

        static void Send(MonoBehaviour script, string message) {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try {
                method?.Invoke(script, null);
            } catch (TargetInvocationException e) {
                Events.Add(e.InnerException.GetType().Name + " in " + script.GetType().Name + "." + message + ": " + e.InnerException.Message);
            }
        }

        /// <summary>An earlier time is kept: a later call never puts a destroy off.</summary>
        internal static void DestroyAt(GameObject gameObject, float time) {
            if (Scene.Contains(gameObject) && (!destroys.TryGetValue(gameObject, out float due) || time < due))
                destroys[gameObject] = time;
        }

        static void Remove(GameObject gameObject) {
            destroys.Remove(gameObject);
            Scene.Remove(gameObject);
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            foreach (Transform child in gameObject.transform.children.ToList()) Remove(child.gameObject);
        }
    }

    public enum KeyCode { W, A, S, D, Space, LeftControl, LeftShift, R, Q, Alpha1, Alpha2, Alpha3, Escape, Mouse0, Mouse1 }

    /// <summary>What the host holds in this frame; mouse buttons are Mouse0 and Mouse1.</summary>
    public static class Input {
        static ICollection<KeyCode> now, before;
        static float mouseX, mouseY;

        internal static void Set(ICollection<KeyCode> held, float x, float y) {
            before = now;
            now = held;
            mouseX = x;
            mouseY = y;
        }
        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        /// <summary>The engine's default axes: W and S, D and A, and the mouse as the host gives it.</summary>
        public static float GetAxis(string axisName) {
            switch (axisName) {
                case "Vertical": return (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
                case "Horizontal": return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
                case "Mouse X": return mouseX;
                case "Mouse Y": return mouseY;
                default: throw new ArgumentException("Input axis " + axisName + " is not set up");
            }
        }
        public static bool GetButtonDown(string buttonName) {
            switch (buttonName) {
                case "Fire1": return GetKeyDown(KeyCode.Mouse0);
                case "Fire2": return GetKeyDown(KeyCode.Mouse1);
                case "Jump": return GetKeyDown(KeyCode.Space);
                default: throw new ArgumentException("Input button " + buttonName + " is not set up");
            }
        }
    }

    public static class Time {
        internal static double elapsed;
        /// <summary>The frame time that the host sets.</summary>
        public static float deltaTime => Engine.FrameTime;
        public static float time => (float)elapsed;
    }

    public static class Random {
        internal static System.Random generator = new System.Random();
        /// <summary>From min to max - 1.</summary>
        public static int Range(int min, int max) => generator.Next(min, Math.Max(min, max));
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Screen {
        public static int width => 1024;
        public static int height => 768;
        public static bool showCursor = true, lockCursor;
    }

    public static class Application {
        /// <summary>The scene replaces the loaded one after this frame.</summary>
        public static void LoadLevel(int index) => Engine.levelToLoad = index;
    }

    public static class GUI {
        /// <summary>True in the frame whose click point, given by the host, lies inside.</summary>
        public static bool Button(Rect position, string text) {
            Engine.Buttons.Add("\"" + text + "\" at " + position);
            return Engine.click is Vector2 point && position.Contains(point);
        }
    }

    public static class Debug {
        public static void Log(object message) => Engine.Events.Add("log: " + message);
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    /// <summary>A sphere of a radius around its object's position.</summary>
    public class Collider : Component {
        public float radius = 0.5f;
    }

    public struct RaycastHit {
        public Vector3 point;
        public Collider collider;
        public float distance;
    }

    public static class Physics {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, -1);
        /// <summary>
        /// The nearest collider of an active object on a layer of the mask that the ray enters within
        /// maxDistance; one that holds the start point is passed over.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (Collider collider in Engine.Scene.Where(g => g.active && (layerMask & 1 << g.layer) != 0).SelectMany(g => g.GetComponents<Collider>())) {
                Vector3 fromCentre = ray.origin - collider.transform.position;
                float along = Vector3.Dot(fromCentre, ray.direction), outside = fromCentre.sqrMagnitude - collider.radius * collider.radius;
                if (outside <= 0 || along * along < outside) continue;
                float distance = -along - (float)Math.Sqrt(along * along - outside);
                if (distance >= 0 && distance <= hitInfo.distance)
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, collider = collider, distance = distance };
            }
            return hitInfo.collider != null;
        }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
            Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end), -1);
    }
}
