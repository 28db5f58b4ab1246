// Stand-in for the Unity engine (not Unity's code): the player loop that a host (the start or a
// test) drives. It keeps the objects, runs the lifecycle messages, the coroutines, the frames, the
// destroys and the scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Where Debug.Log, URLs and errors are printed.</summary>
        public static TextWriter Output = Console.Out;

        /// <summary>Every live game object and component, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
        public static IEnumerable<Component> Components { get { return components.ToArray(); } }

        /// <summary>How many scene loads have happened.</summary>
        public static int SceneLoads { get; private set; }

        /// <summary>Forgets every object, the scene, the time and the loaded prefs (the file stays).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Physics.Clear();
            SceneManager.Clear();
            Time.Reset();
            AudioListener.volume = 1;
            PlayerPrefs.Unload();
        }

        /// <summary>One frame: starts, FixedUpdate, physics, Update, coroutines, LateUpdate, destroys, scene load.</summary>
        public static void Frame()
        {
            Time.Advance();
            RunStarts();
            // FixedUpdate runs exactly once per frame here; Unity runs it zero or more times per
            // rendered frame, depending on elapsed time.
            Broadcast("FixedUpdate");
            Physics.Step();
            RunStarts();
            Broadcast("Update");
            StepCoroutines();
            Broadcast("LateUpdate");
            FlushDestroys();
            if (SceneManager.TakePending(out string scene))
            {
                foreach (GameObject go in objects.ToArray())
                    if (go && go.transform.parent == null && !go.kept) DestroyNow(go);
                Physics.Clear();
                SceneLoads++;
                SceneManager.Build(scene);
                FlushDestroys();
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Calls a method by name, as SendMessage does (private ones too); an IEnumerator one starts as a coroutine.</summary>
        public static bool Invoke(Component target, string method, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), method);
            if (m == null) return false;
            if (typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                ((MonoBehaviour)target).StartCoroutine(method, arg);
            else
                Call(target, m, Args(m, arg));
            return true;
        }

        public static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>The argument list for a method that takes nothing or one value, converted to its type.</summary>
        internal static object[] Args(MethodInfo m, object value)
        {
            ParameterInfo[] p = m.GetParameters();
            return p.Length == 1 ? new[] { Convert(value, p[0].ParameterType) } : null;
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsEnum) return Enum.ToObject(type, value);
            return type.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, type);
        }

        internal static void Send(Component target, string method, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), method);
            if (m != null) Call(target, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
        }

        static object Call(Component target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + m.Name);
                return null;
            }
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            components.Add(c);
        }

        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake", null);
            }
            if (b && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable", null);
        }

        static void Deactivate(Component c)
        {
            if (c is Behaviour b && b.awoken && b.enabled) Send(b, "OnDisable", null);
            foreach (Coroutine co in coroutines)
                if (co.owner == c) co.stopped = true;
        }

        /// <summary>Brings the cached activeInHierarchy of go and its children up to date, running Awake/OnEnable or stopping coroutines.</summary>
        internal static void RefreshActive(GameObject go)
        {
            if (go.destroyed) return;
            Transform p = go.transform.parent;
            bool now = go.active && (p == null || p.gameObject.activeInHierarchy);
            if (now != go.activeCache)
            {
                go.activeCache = now;
                foreach (Component c in go.components.ToArray())
                    if (now) Activate(c); else Deactivate(c);
            }
            foreach (Transform child in go.transform.children.ToArray()) RefreshActive(child.gameObject);
        }

        static bool Live(Component c)
        {
            return c is MonoBehaviour b && b && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            foreach (Component c in components.ToArray())
                if (Live(c) && !((Behaviour)c).started)
                {
                    ((Behaviour)c).started = true;
                    Send(c, "Start", null);
                }
        }

        /// <summary>Calls the message on every started, enabled, active behaviour, in creation order.</summary>
        public static void Broadcast(string message)
        {
            foreach (Component c in components.ToArray())
                if (Live(c) && ((Behaviour)c).started) Send(c, message, null);
        }

        internal static Coroutine Run(MonoBehaviour owner, string name, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, name = name, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine " + co.name);
                more = false;
            }
            if (!more || co.stopped) { co.stopped = true; return; }
            co.yieldFrame = Time.frameCount;
            // Only WaitForSeconds delays a coroutine. Any other yielded value, including null or a
            // nested coroutine, resumes on the next frame, whereas Unity waits for a yielded
            // coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.timeAsDouble + w.seconds : 0;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.stopped && co.owner && co.owner.gameObject.activeInHierarchy
                    && Time.frameCount > co.yieldFrame && Time.timeAsDouble >= co.resumeAt - 1e-6)
                    Step(co);
            coroutines.RemoveAll(c => c.stopped || !c.owner);
        }

        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queued = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queued)
                    if (o is GameObject go) DestroyNow(go);
                    else if (o is Component c && c && !(c is Transform))
                    {
                        Deactivate(c);
                        c.gameObject.components.Remove(c);
                        c.destroyed = true;
                    }
            }
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components)
            {
                if (go.activeCache) Deactivate(c);
                c.destroyed = true;
            }
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent);
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.SetActive(false);
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    Attach(copy, cc);
                    map[c] = cc;
                }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
                childCopy.SetActive(child.gameObject.activeSelf);
            }
            return copy;
        }

        /// <summary>Copies the serialized fields (public ones of scripts, all of engine types); references into the copied tree point at the copies.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            // Only public fields of scripts are copied here; Unity also copies private fields
            // marked SerializeField.
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engineType || f.IsPublic)
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return o != null && map.TryGetValue(o, out Object mapped) ? mapped : value;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Arrays and lists whose element type is not an engine object, and other reference
            // values, are shared between original and copy. Unity's Instantiate gives the copy its
            // own serialized arrays.
            return value;
        }
    }

    public static class Time
    {
        public const float frame = 0.02f;
        public static float timeScale = 1;
        /// <summary>
        /// Each frame advances time by exactly 0.02 seconds times the time scale, unlike Unity,
        /// where deltaTime follows the real frame duration.
        /// </summary>
        public static float deltaTime { get { return frame * timeScale; } }
        internal static double timeAsDouble;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            timeAsDouble += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            timeAsDouble = 0;
            frameCount = 0;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output.WriteLine(message); }
        public static void LogError(object message) { Engine.Output.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        /// <summary>Raised by Quit, after the prefs are saved; the host decides whether to end.</summary>
        public static event Action quitting;

        public static void OpenURL(string url) { Engine.Output.WriteLine("Open URL: " + url); }

        /// <summary>
        /// Unlike a built Unity player, which closes after Quit, nothing stops here: frames keep
        /// running until the host stops calling Frame.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            quitting?.Invoke();
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working directory: read at first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.txt";
        /// <summary>
        /// Holds ints only; Unity's PlayerPrefs also stores floats and strings.
        /// </summary>
        static SortedDictionary<string, int> values;
        static string path;

        static SortedDictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new SortedDictionary<string, int>(StringComparer.Ordinal);
                path = Path.GetFullPath(FileName);
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
                    }
                return values;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(path, lines);
        }

        public static IEnumerable<KeyValuePair<string, int>> All { get { return Values; } }

        internal static void Unload() { values = null; }
    }

    /// <summary>A real HTTP GET, blocking, with a short time-out; it goes through the default proxy.</summary>
    public sealed class WWW
    {
        public string error { get; private set; }

        /// <summary>
        /// Unlike Unity's WWW, which offers text, bytes and isDone, only error is kept. It stays
        /// null on a success status and otherwise holds the status code and reason, or the
        /// innermost exception message when the request fails or runs past five seconds.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                using (var client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                using (System.Net.Http.HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public sealed class AsyncOperation
    {
        internal string scene;
        /// <summary>
        /// Starts false here, unlike Unity, where it starts true, so a LoadSceneAsync load stays
        /// pending until a script sets it.
        /// </summary>
        public bool allowSceneActivation;
    }

    /// <summary>The scene list is filled by the host: a name and the builder that makes its objects.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static string active = "", pending;
        static AsyncOperation pendingAsync;

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        /// <summary>Loads at the end of the frame; names are matched without regard to case.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Known(sceneName)) pending = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            if (Known(sceneName)) pendingAsync = op;
            return op;
        }

        static bool Known(string sceneName)
        {
            if (scenes.ContainsKey(sceneName)) return true;
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        internal static bool TakePending(out string scene)
        {
            if (pending == null && pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                pending = pendingAsync.scene;
                pendingAsync = null;
            }
            scene = pending;
            pending = null;
            return scene != null;
        }

        internal static void Build(string scene)
        {
            pendingAsync = null;
            foreach (KeyValuePair<string, Action> s in scenes)
                if (string.Equals(s.Key, scene, StringComparison.OrdinalIgnoreCase)) { active = s.Key; s.Value(); }
        }

        internal static void Clear()
        {
            scenes.Clear();
            active = "";
            pending = null;
            pendingAsync = null;
        }
    }
}
