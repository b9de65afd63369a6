// Stand-in for the engine's player loop, scene loading and Instantiate copying. StandIn is the
// stand-in-only surface that the host (example/, tests/) drives: it registers scene builders, loads
// the first scene, runs frames and receives everything the engine would print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class StandIn
    {
        /// <summary>Where the engine's printing goes (Debug.Log, OpenURL, Quit, analytics, scene loads, ads).</summary>
        public static TextWriter Output = Console.Out;
        public static void Print(string line) => Output.WriteLine(line);

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        public static string ActiveScene { get; private set; } = "";

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<string> buildList = new List<string>();
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static bool loading;

        /// <summary>A scene builder creates the scene's objects, as loading the scene file would.</summary>
        public static void RegisterScene(string name, Action build, bool inBuildList = true)
        {
            builders[name] = build;
            if (inBuildList && !buildList.Contains(name)) buildList.Add(name);
        }

        /// <summary>An object that is not in the scene, to be copied with Instantiate (a prefab).</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false) { asset = true };

        /// <summary>Raised by Reset, so that other stand-ins can forget their state too.</summary>
        public static event Action Resetting;

        /// <summary>Destroys everything, kept objects too, and resets time and input.</summary>
        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            roots.Clear(); pendingDestroy.Clear(); coroutines.Clear(); touching.Clear();
            pendingScene = null; QuitRequested = false; ActiveScene = "";
            Time.Reset(); Input.Reset();
            Resetting?.Invoke();
        }

        /// <summary>Loads a scene at once (the start of the program).</summary>
        public static void LoadScene(string name)
        {
            pendingScene = name;
            LoadPending();
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>One frame of dt real seconds; events (a click) are delivered after Start, before Update.</summary>
        public static void Frame(float dt = 1f / 30f, Action events = null)
        {
            // A scene asked for during the last frame loads at the start of this one.
            LoadPending();
            Time.Advance(dt);
            Input.BeginFrame();
            List<MonoBehaviour> list = Behaviours();
            foreach (MonoBehaviour mb in list)
                if (Live(mb) && !mb.started) { mb.started = true; Send(mb, "Start"); }
            if (events != null)
            {
                try { events(); }
                catch (Exception e) { LogException(e); }
            }
            foreach (MonoBehaviour mb in list)
                if (Live(mb) && mb.started) Send(mb, "Update");
            RunCoroutines();
            // One look at the scene serves motion, contacts and animation: what the contact
            // messages create moves from the next frame on, and what they deactivate is skipped.
            List<Component> scene = SceneComponents();
            // Motion and contacts run after Update and coroutines here, and no FixedUpdate is
            // sent, whereas Unity steps physics and delivers trigger and collision messages before
            // Update.
            foreach (Component c in scene)
            {
                if (c is AI.NavMeshAgent agent) agent.Move(Time.deltaTime);
                else if (c is Rigidbody rb) rb.Move(Time.deltaTime);
            }
            Contacts(scene);
            foreach (Component c in scene)
                if (c is Animation a && !a.destroyed && a.gameObject.activeInHierarchy) a.Advance(Time.deltaTime);
            foreach (MonoBehaviour mb in Behaviours())
                if (Live(mb) && mb.started) Send(mb, "LateUpdate");
            DestroyDue();
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in SceneComponents()) if (c is MonoBehaviour mb && mb.enabled) list.Add(mb);
            return list;
        }

        /// <summary>Components of the scene's objects, depth first in hierarchy order.</summary>
        internal static List<Component> SceneComponents()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject g in roots) Walk(g, list, true);
            return list;
        }
        static void Walk(GameObject g, List<Component> list, bool activeOnly)
        {
            if (g.destroyed || (activeOnly && !g.activeSelf)) return;
            foreach (Component c in g.components) if (!c.destroyed) list.Add(c);
            foreach (Transform child in g.transform.children) Walk(child.gameObject, list, activeOnly);
        }

        internal static void AddRoot(GameObject g) { if (!g.asset && !roots.Contains(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) => roots.Remove(g);
        internal static bool InScene(GameObject g) => !g.transform.root.gameObject.asset;

        internal static void AwakeComponent(Component c)
        {
            if (loading || !(c is MonoBehaviour mb) || mb.awoken || !InScene(c.gameObject)) return;
            mb.awoken = true;
            Send(mb, "Awake");
        }

        /// <summary>Awake for every component of an object that has become active and never woke.</summary>
        internal static void AwakeTree(GameObject g)
        {
            if (loading || !g.activeInHierarchy || !InScene(g)) return;
            List<Component> list = new List<Component>();
            Walk(g, list, true);
            foreach (Component c in list) AwakeComponent(c);
        }

        // ---- messages ----

        internal static void Send(Component target, string message, object arg = null)
        {
            MethodInfo m = Message(target.GetType(), message);
            if (m == null) return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
        }

        internal static void LogException(Exception e)
        {
            string at = e.StackTrace?.Split('\n')[0].Trim() ?? "";
            Print($"[Exception] {e.GetType().Name}: {e.Message} {at}");
        }

        static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo cand in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (cand.Name == name && cand.GetParameters().Length <= 1) { m = cand; break; }
            return messages[(type, name)] = m;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // Starts even when the owner's object is inactive, whereas Unity refuses and logs an
            // error.
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) { co.done = true; LogException(e); return; }
            // null waits a frame: resume on the next frame's pass (time has moved on by then).
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.NegativeInfinity;
            co.resumeFrame = Time.frameCount + 1;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (Time.frameCount >= co.resumeFrame && Time.time >= co.resumeAt) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutinesIn(GameObject g)
        {
            foreach (Coroutine co in coroutines)
                for (Transform t = co.owner.transform; t != null; t = t.parent)
                    if (t.gameObject == g) { co.done = true; break; }
        }

        // ---- triggers and collisions ----

        static void Contacts(List<Component> scene)
        {
            List<Collider> cols = new List<Collider>();
            foreach (Component c in scene) if (c is Collider col && col.enabled && !col.destroyed && col.gameObject.activeInHierarchy) cols.Add(col);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider, bool)> entered = new List<(Collider, Collider, bool)>();
            for (int i = 0; i < cols.Count; i++)
            {
                Rigidbody ri = cols[i].attachedRigidbody;
                Bounds bi = cols[i].bounds;
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject) continue;
                    Rigidbody rj = b.attachedRigidbody;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? (ri == null && rj == null) : !((ri != null && !ri.isKinematic) || (rj != null && !rj.isKinematic))) continue;
                    if (ri != null && ri == rj) continue;
                    // Overlap is tested on the axis-aligned bounds boxes alone, not on the
                    // collider shapes that Unity's physics uses.
                    if (!bi.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b, trigger));
                }
            }
            // Only trigger pairs get an exit message, and no Stay messages are sent, whereas Unity
            // also sends OnTriggerStay, OnCollisionStay and OnCollisionExit.
            List<(Collider, Collider)> left = new List<(Collider, Collider)>();
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && a && b && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    if (a.isTrigger || b.isTrigger) left.Add((a, b));
            touching.Clear();
            touching.UnionWith(now);
            foreach ((Collider a, Collider b, bool trigger) in entered)
            {
                if (trigger) { SendAll(a, "OnTriggerEnter", b); SendAll(b, "OnTriggerEnter", a); }
                else { SendAll(a, "OnCollisionEnter", new Collision(b)); SendAll(b, "OnCollisionEnter", new Collision(a)); }
            }
            foreach ((Collider a, Collider b) in left) { SendAll(a, "OnTriggerExit", b); SendAll(b, "OnTriggerExit", a); }
        }

        static void SendAll(Collider on, string message, object arg)
        {
            if (on.destroyed) return;
            foreach (Component c in on.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, message, arg);
        }

        // ---- destroying and loading ----

        internal static void ScheduleDestroy(Object o) { if (!pendingDestroy.Contains(o)) pendingDestroy.Add(o); }

        static void DestroyDue()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                List<Object> due = pendingDestroy.FindAll(o => o.destroyed || o.destroyAt <= Time.time);
                if (due.Count == 0) return;
                pendingDestroy.RemoveAll(o => due.Contains(o));
                foreach (Object o in due) DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                List<Component> list = new List<Component>();
                Walk(g, list, false);
                foreach (Component c in list)
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
                MarkTree(g);
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                roots.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void MarkTree(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) MarkTree(child.gameObject);
        }

        static void LoadPending()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            if (!builders.TryGetValue(name, out Action build))
            {
                Print($"[Debug.LogError] Scene '{name}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject g in roots.ToArray()) if (!g.kept) DestroyNow(g);
            pendingDestroy.RemoveAll(o => o.destroyed);
            touching.Clear();
            ActiveScene = name;
            loading = true;
            try { build(); }
            finally { loading = false; }
            Print($"[Scene] {name} loaded");
            foreach (GameObject g in roots.ToArray()) AwakeTree(g);
        }

        internal static bool Loading => loading;
    }

    /// <summary>Instantiate: copies an object tree, pointing references inside the tree at the copies.</summary>
    static class Cloner
    {
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            copy.name = src.name + "(Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            else { copy.transform.position = src.transform.position; copy.transform.rotation = src.transform.rotation; }
            StandIn.AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, GameObject parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, parent == null) { tag = src.tag, layer = src.layer };
            g.SetActiveSilently(src.activeSelf);
            map[src] = g;
            map[src.transform] = g.transform;
            if (parent != null) g.transform.SetParent(parent.transform, false);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, g, map);
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    bool engine = f.DeclaringType.Assembly == typeof(Object).Assembly;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || v is string || v is Delegate) return v;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list && t.IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in list) n.Add(Remap(e, map));
                return n;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(Object).Assembly)
            {
                object n = Activator.CreateInstance(t, true);
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        /// <summary>
        /// dt is used as given with no cap, whereas Unity limits deltaTime to
        /// Time.maximumDeltaTime.
        /// </summary>
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
        }

        internal static void Reset() { time = deltaTime = unscaledDeltaTime = smoothDeltaTime = 0; timeScale = 1; frameCount = 0; }
    }

    public static class Debug
    {
        public static void Log(object message) => StandIn.Print("[Debug.Log] " + message);
        public static void LogError(object message) => StandIn.Print("[Debug.LogError] " + message);
        /// <summary>Draws nothing: there is no editor view.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => StandIn.Print("[Application.OpenURL] " + url);
        /// <summary>
        /// Prints and sets QuitRequested but stops nothing: frames keep running until the host
        /// checks the flag, whereas a built Unity player closes.
        /// </summary>
        public static void Quit()
        {
            StandIn.Print("[Application.Quit]");
            StandIn.QuitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, with fixed defaults of 1920 by 1080, whereas in Unity width and height
        /// are read-only and report the real window or display.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>Kept in a text file so that progress outlives the program. The file is
    /// PLAYERPREFS_PATH when set, else a file in the user's local data folder; `path` changes it.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values;

        public static string path
        {
            get => file ??= Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string p && p != ""
                ? p : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TowerDefence3D", "playerprefs.txt");
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            return values;
        }

        static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values()) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(path, lines);
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values().TryGetValue(key, out string v) && int.TryParse(v, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values().TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        /// <summary>
        /// Each set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values()[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); Save(); }
        public static void SetFloat(string key, float value) { Values()[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); Save(); }
        public static void DeleteAll() { Values().Clear(); Save(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loaded at the start of the next frame, as the engine does.</summary>
        public static void LoadScene(string sceneName) => StandIn.RequestScene(sceneName);
        public static int sceneCountInBuildSettings => StandIn.buildList.Count;
        public static Scene GetActiveScene() =>
            new Scene { name = StandIn.ActiveScene };
    }
}
