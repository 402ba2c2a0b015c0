// A stand-in for the Unity engine: the host's part, which is not the engine's API. It keeps the one
// world of objects, builds scenes by name, feeds the input of a frame and runs the frame loop:
// Start, Update, bodies, trigger messages, then the destroys and the scene load due at the frame's end.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Each frame lasts this long in unscaled time.</summary>
        public const float frameTime = 1f / 60f;

        /// <summary>Input for the next frames: the left button held, the world point under the mouse, keys held.</summary>
        public static bool mouseDown;
        public static Vector2 mouseWorld;
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>Exceptions thrown by the scripts; as in the engine, the frame goes on.</summary>
        public static readonly List<string> errors = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string activeScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(Object part, float left)> timed = new List<(Object, float)>();
        static readonly List<Object> doomed = new List<Object>();
        static Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool>();
        static string sceneToBuild;
        static bool building;

        /// <summary>The objects of the loaded scene, active or not.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Empties the world and sets the engine's own state back, keeping the scenes.</summary>
        public static void Reset()
        {
            ClearWorld();
            errors.Clear();
            sceneToBuild = activeScene = null;
            Time.timeScale = 1f;
            mouseDown = Input.mouseHeld = Input.mouseWasHeld = false;
            mouseWorld = Vector2.zero;
            keysDown.Clear();
            Input.keysHeld.Clear();
            Input.keysWereHeld.Clear();
            AudioListener.volume = 1f;
            Cursor.current = null;
            Application.quitRequested = false;
            Random.source = new System.Random(1);
        }

        /// <summary>Loads a scene at once, as the engine loads the first scene.</summary>
        public static void Load(string name)
        {
            SceneManager.LoadScene(name);
            BuildScene();
        }

        /// <summary>Takes an object and its children out of the world: a prefab that is only copied.</summary>
        public static GameObject Prefab(GameObject o)
        {
            objects.Remove(o);
            o.isAsset = true;
            foreach (Transform child in o.transform.children) Prefab(child.gameObject);
            return o;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        public static void Frame()
        {
            Time.unscaledDeltaTime = frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            Input.mouseWasHeld = Input.mouseHeld;
            Input.mouseHeld = mouseDown;
            Input.keysWereHeld.Clear();
            Input.keysWereHeld.UnionWith(Input.keysHeld);
            Input.keysHeld.Clear();
            Input.keysHeld.UnionWith(keysDown);
            Camera camera = Camera.main;
            if (camera != null)
            {
                float pixelsPerUnit = Screen.height / (2 * camera.orthographicSize);
                Input.mousePosition = new Vector3((mouseWorld.x - camera.transform.position.x) * pixelsPerUnit + Screen.width / 2f,
                    (mouseWorld.y - camera.transform.position.y) * pixelsPerUnit + Screen.height / 2f, 0);
            }

            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
            }

            foreach (GameObject o in objects.ToArray())
            {
                if (o.activeInHierarchy) o.GetComponent<Rigidbody2D>()?.Step(Time.deltaTime);
            }
            Triggers();

            for (int i = timed.Count - 1; i >= 0; i--)
            {
                float left = timed[i].left - Time.deltaTime;
                if (left > 0) { timed[i] = (timed[i].part, left); continue; }
                doomed.Add(timed[i].part);
                timed.RemoveAt(i);
            }
            foreach (Object part in doomed.ToArray()) DestroyNow(part);
            doomed.Clear();
            if (sceneToBuild != null) BuildScene();
        }

        internal static void RequestScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("No scene named " + name);
            activeScene = sceneToBuild = name;
        }

        static void BuildScene()
        {
            string name = sceneToBuild;
            sceneToBuild = null;
            ClearWorld();
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject o in objects.ToArray()) Awaken(o);
        }

        /// <summary>Destroys every object of the scene, with the destroys and contacts pending.</summary>
        static void ClearWorld()
        {
            foreach (GameObject o in objects.ToArray()) MarkDestroyed(o);
            objects.Clear();
            timed.Clear();
            doomed.Clear();
            touching.Clear();
        }

        /// <summary>Awake for the scripts of an active object and its children that have not had it.</summary>
        internal static void Awaken(GameObject o)
        {
            if (building || o.isAsset || o.destroyed || !o.activeInHierarchy) return;
            foreach (Component part in o.components.ToArray())
            {
                if (part is MonoBehaviour b && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
            foreach (Transform child in o.transform.children.ToArray()) Awaken(child.gameObject);
        }

        /// <summary>A body taken out of the world loses its velocity.</summary>
        internal static void Deactivated(GameObject o)
        {
            Rigidbody2D body = o.GetComponent<Rigidbody2D>();
            if (body != null) body.velocity = Vector2.zero;
            foreach (Transform child in o.transform.children) Deactivated(child.gameObject);
        }

        internal static void Destroy(Object part, float t)
        {
            if (t > 0) timed.Add((part, t));
            else doomed.Add(part);
        }

        static void DestroyNow(Object part)
        {
            if (part.destroyed) return;
            if (part is GameObject o)
            {
                o.transform.SetParentLocal(null);
                MarkDestroyed(o);
            }
            else if (part is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            foreach (Component c in o.components) c.destroyed = true;
            foreach (Transform child in o.transform.children) MarkDestroyed(child.gameObject);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var found = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
            {
                foreach (Component part in o.components)
                {
                    if (part is MonoBehaviour b) found.Add(b);
                }
            }
            return found;
        }

        /// <summary>OnTriggerEnter2D and OnTriggerExit2D to the scripts of both objects when a trigger
        /// starts or stops overlapping another collider.</summary>
        static void Triggers()
        {
            List<Collider2D> colliders = Physics2D.Colliders();
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Physics2D.Overlap(a, b)) continue;
                    now[a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a)] = true;
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Keys)
            {
                if (touching.ContainsKey((a, b))) continue;
                Send(a, "OnTriggerEnter2D", b);
                Send(b, "OnTriggerEnter2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in touching.Keys)
            {
                if (now.ContainsKey((a, b))) continue;
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
            }
            touching = now;
        }

        static void Send(Collider2D receiver, string message, Collider2D other)
        {
            foreach (Component part in receiver.gameObject.components.ToArray())
            {
                if (part is MonoBehaviour b && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message, other);
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The most derived declaration of the message, private or not.</summary>
        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                methods[(b.GetType(), message)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                string error = $"{b.GetType().Name}.{message} on {b.name}: {e.InnerException.GetType().Name}: {e.InnerException.Message}";
                if (!errors.Contains(error)) Console.Error.WriteLine(error);
                errors.Add(error);
            }
        }
    }
}
