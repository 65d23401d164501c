// Stand-in for the game engine's player loop, scene manager and messaging, plus the host surface
// that the example host and the tests drive it with. It follows the engine's documented rules that
// the scripts rely on: Awake/OnEnable/Start/Update/OnGUI/OnDisable, SendMessage to any method of the
// name, coroutines in scaled time, scene loads at the end of the frame. No physics or rendering:
// the host moves objects and reports contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>One frame is 1/50 s of host time.</summary>
        public const float FrameSeconds = 0.02f;

        /// <summary>When set, every logged line is also written to standard output.</summary>
        public static bool Echo;
        public static readonly List<string> Output = new List<string>();
        public static bool QuitCalled;

        sealed class Scene
        {
            public string name;
            public Action build;
        }

        static readonly List<Scene> scenes = new List<Scene>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Stack<List<Component>> builds = new Stack<List<Component>>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        static string nextGuiPress;
        static int pendingLoad = -1;
        static long frame;

        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static string guiPress;
        internal static int loadedLevel = -1;
        internal static float deltaTime;
        internal static double time;

        // ---- host surface ----

        public static string SceneName { get { return loadedLevel < 0 ? null : scenes[loadedLevel].name; } }

        /// <summary>Every live object of the loaded scene, active or not, in creation order.</summary>
        public static GameObject[] Objects { get { return objects.Where(go => go).ToArray(); } }

        /// <summary>How many scene loads have taken effect since the reset.</summary>
        public static int LoadCount { get; private set; }

        public static IReadOnlyDictionary<string, int> Prefs { get { return PlayerPrefs.ints; } }

        /// <summary>Adds a scene to the build order; its index is the order of the calls.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new Scene { name = name, build = build }); }

        public static void AddAsset(string path, Object asset)
        {
            if (asset.name == null) asset.name = path.Substring(path.LastIndexOf('/') + 1);
            Resources.assets[path] = asset;
        }

        /// <summary>A prefab asset whose build runs afresh at each Instantiate; registered at path unless null.</summary>
        public static GameObject AddPrefab(string path, string name, Func<GameObject> build)
        {
            GameObject asset = new GameObject(name, build);
            if (path != null) Resources.assets[path] = asset;
            return asset;
        }

        /// <summary>Loads scene 0.</summary>
        public static void Start() { LoadNow(0); }

        public static void PressKey(KeyCode key) { nextKeys.Add(key); }

        public static void PressGuiButton(string text) { nextGuiPress = text; }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameSeconds); i > 0; i--) Step();
        }

        /// <summary>
        /// One frame: Start where due, then input (what a player or the physics does this frame,
        /// as UI events and contacts come after Start), Update, coroutines, OnGUI, then destroys
        /// and a requested scene load.
        /// </summary>
        public static void Step(Action input = null)
        {
            frame++;
            deltaTime = FrameSeconds * Time.timeScale;
            time += deltaTime;
            keysDown.UnionWith(nextKeys);
            nextKeys.Clear();
            guiPress = nextGuiPress;
            nextGuiPress = null;

            foreach (MonoBehaviour script in Scripts())
                if (Eligible(script) && !script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            if (input != null) input();
            foreach (MonoBehaviour script in Scripts())
                if (Eligible(script) && script.started) Call(script, "Update");
            foreach (Coroutine routine in coroutines.ToArray())
                if (coroutines.Contains(routine) && routine.owner.gameObject.activeInHierarchy
                    && frame >= routine.resumeFrame && time + 1e-6 >= routine.resumeAt) Advance(routine);
            foreach (MonoBehaviour script in Scripts())
                if (Eligible(script) && script.started) Call(script, "OnGUI");

            keysDown.Clear();
            guiPress = null;
            foreach (KeyValuePair<Object, double> due in destroys.ToArray())
                if (time + 1e-6 >= due.Value)
                {
                    destroys.Remove(due);
                    DestroyNow(due.Key);
                }
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadNow(index);
            }
        }

        /// <summary>
        /// The collider on other enters the trigger on trigger (OnTriggerEnter on trigger's scripts).
        /// An object without a collider makes no contact: that is refused, and nothing is sent.
        /// </summary>
        public static void Trigger(GameObject trigger, GameObject other)
        {
            // Neither isTrigger nor any Rigidbody is checked, and a trigger object with no
            // collider at all still gets the message; Unity sends OnTriggerEnter only when both
            // objects have colliders, at least one of them a trigger, and a Rigidbody is involved.
            Collider own = trigger.GetComponent<Collider>(), entering = other.GetComponent<Collider>();
            if (entering == null) throw new ArgumentException(other.name + " has no collider");
            if (own == null || own.enabled) Send(trigger, "OnTriggerEnter", entering, true, false);
        }

        /// <summary>Two objects collide: each side's scripts get OnCollisionEnter.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            // Sent whether or not either side has a collider or a Rigidbody; Unity reports a
            // collision only between colliders where at least one object has a non-kinematic
            // Rigidbody.
            Send(a, "OnCollisionEnter", new Collision { gameObject = b }, true, false);
            Send(b, "OnCollisionEnter", new Collision { gameObject = a }, true, false);
        }

        /// <summary>What the editor does: OnDrawGizmos on every enabled script of an active object.</summary>
        public static void DrawGizmos()
        {
            foreach (MonoBehaviour script in Scripts())
                if (Eligible(script)) Call(script, "OnDrawGizmos");
        }

        /// <summary>Forgets everything: scenes, objects, assets, prefs, time, input and output.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            builds.Clear();
            scenes.Clear();
            Resources.assets.Clear();
            PlayerPrefs.DeleteAll();
            nextKeys.Clear();
            keysDown.Clear();
            nextGuiPress = guiPress = null;
            pendingLoad = loadedLevel = -1;
            frame = 0;
            time = 0;
            deltaTime = 0;
            Time.timeScale = 1f;
            Screen.sleepTimeout = 0;
            Gizmos.color = Color.white;
            QuitCalled = false;
            LoadCount = 0;
            Output.Clear();
        }

        // ---- used by the engine stand-in ----

        internal static void Log(string line)
        {
            Output.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void ComponentAdded(Component component)
        {
            if (builds.Count > 0)
            {
                component.pending = true;
                builds.Peek().Add(component);
            }
            else if (component is MonoBehaviour && component.gameObject.activeInHierarchy)
                Wake((MonoBehaviour)component);
        }

        static void EndBuild(List<Component> built)
        {
            foreach (Component component in built) component.pending = false;
            foreach (Component component in built)
            {
                MonoBehaviour script = component as MonoBehaviour;
                if (script != null && !script.awoken && script && script.gameObject.activeInHierarchy) Wake(script);
            }
        }

        static void Wake(MonoBehaviour script)
        {
            script.awoken = true;
            Call(script, "Awake");
            if (script.enabled && script.gameObject.activeInHierarchy) Call(script, "OnEnable");
        }

        /// <summary>Runs change, then OnEnable/OnDisable (and first Awake) where activeInHierarchy flipped.</summary>
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            List<GameObject> subtree = new List<GameObject>();
            Collect(root.transform, subtree);
            bool[] before = subtree.Select(go => go.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < subtree.Count; i++)
            {
                GameObject go = subtree[i];
                bool now = go.activeInHierarchy;
                if (now == before[i]) continue;
                foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (script.pending || script.destroyed) continue;
                    if (now && !script.awoken) Wake(script);
                    else if (script.awoken && script.enabled) Call(script, now ? "OnEnable" : "OnDisable");
                }
                if (!now) coroutines.RemoveAll(routine => routine.owner.gameObject == go);
            }
        }

        static void Collect(Transform transform, List<GameObject> into)
        {
            into.Add(transform.gameObject);
            foreach (Transform child in transform.children) Collect(child, into);
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray()).ToArray();
        }

        static bool Eligible(MonoBehaviour script)
        {
            return script && script.enabled && script.awoken && script.gameObject.activeInHierarchy;
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo[] found;
            if (methods.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1));
            return methods[key] = list.ToArray();
        }

        /// <summary>
        /// Only the first parameterless method of the name is invoked and its return value is
        /// dropped, so a Start declared to return IEnumerator never runs its body here, while Unity
        /// runs such a Start as a coroutine.
        /// </summary>
        internal static void Call(MonoBehaviour script, string name)
        {
            foreach (MethodInfo method in Methods(script.GetType(), name))
                if (method.GetParameters().Length == 0)
                {
                    Invoke(script, method, null, false);
                    return;
                }
        }

        /// <summary>SendMessage: every script of an active object with a method of that name, enabled or not.</summary>
        internal static bool Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver)
        {
            if (!go.activeInHierarchy) return false;
            bool found = false;
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo[] candidates = Methods(script.GetType(), name);
                if (script.destroyed || candidates.Length == 0) continue;
                MethodInfo method = candidates.FirstOrDefault(m => (m.GetParameters().Length == 1) == hasValue) ?? candidates[0];
                found = true;
                Invoke(script, method, value, true);
            }
            if (!found && requireReceiver) Log("Error: SendMessage " + name + " has no receiver!");
            return found;
        }

        static void Invoke(MonoBehaviour script, MethodInfo method, object value, bool withValue)
        {
            try
            {
                object[] args = null;
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 1)
                {
                    Type type = parameters[0].ParameterType;
                    if (value == null || !withValue) value = type.IsValueType ? Activator.CreateInstance(type) : null;
                    else if (!type.IsInstanceOfType(value)) value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                    args = new[] { value };
                }
                method.Invoke(script, args);
            }
            catch (Exception e)
            {
                LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        /// <summary>As the engine does: a script's exception is logged and the frame goes on.</summary>
        static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
            Log("Error: " + e.GetType().Name + ": " + e.Message + " " + at);
        }

        internal static GameObject FindActive(Func<GameObject, bool> match)
        {
            return objects.FirstOrDefault(go => go.activeInHierarchy && match(go));
        }

        internal static GameObject[] FindAllActive(Func<GameObject, bool> match)
        {
            return objects.Where(go => go.activeInHierarchy && match(go)).ToArray();
        }

        internal static Object[] FindObjectsOfType(Type type)
        {
            // Only entries of each active object's component list are searched, so asking for
            // GameObject or Transform yields an empty array, whereas Unity returns the active game
            // objects or transforms.
            Component[] found = objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
            Array typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject asset = original as GameObject;
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only prefabs made by AddPrefab can be cloned here; Unity's Instantiate also copies
            // scene objects and single components.
            if (asset == null || asset.prefab == null) throw new ArgumentException("Only prefab assets can be instantiated here: " + original.name);
            GameObject root = null;
            Build(() =>
            {
                root = asset.prefab();
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
            });
            return (T)(Object)root;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj) destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        /// <summary>
        /// No OnDestroy is called on any script, either here or during a scene load, while Unity
        /// calls OnDestroy when a script or its object is destroyed.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null && go)
            {
                List<GameObject> subtree = new List<GameObject>();
                Collect(go.transform, subtree);
                ChangeHierarchy(go, () => subtree.ForEach(g => g.destroyed = true));
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.RemoveAll(subtree.Contains);
            }
            Component component = obj as Component;
            if (component != null && component)
            {
                MonoBehaviour script = component as MonoBehaviour;
                if (script != null && script.awoken && script.enabled && script.gameObject.activeInHierarchy) Call(script, "OnDisable");
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            if (!owner.gameObject.activeInHierarchy)
            {
                Log("Error: Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return coroutine;
            }
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        static void Advance(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                    return;
                }
                // Any yielded value other than WaitForSeconds, including a nested Coroutine or
                // IEnumerator, only waits for the next frame; Unity suspends the caller until a
                // yielded coroutine has finished.
                WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
                coroutine.resumeAt = time + (wait != null ? wait.seconds : 0f);
                coroutine.resumeFrame = frame + 1;
            }
            catch (Exception e)
            {
                coroutines.Remove(coroutine);
                LogException(e);
            }
        }

        internal static int SceneIndex(string name) { return scenes.FindIndex(scene => scene.name == name); }

        internal static void RequestLoad(int index, string label)
        {
            if (index < 0 || index >= scenes.Count)
                Log("Error: Level '" + label + "' couldn't be loaded because it has not been added to the build settings.");
            else
                pendingLoad = index;
        }

        /// <summary>Destroys every object of the old scene and builds the new one.</summary>
        static void LoadNow(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (go && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            loadedLevel = index;
            LoadCount++;
            Log("Loaded scene " + scenes[index].name);
            Build(scenes[index].build);
        }

        /// <summary>Runs a scene's or a prefab's build, then Awake/OnEnable for what it made.</summary>
        static void Build(Action build)
        {
            List<Component> built = new List<Component>();
            builds.Push(built);
            try
            {
                build();
            }
            finally
            {
                builds.Pop();
                EndBuild(built);
            }
        }
    }
}
