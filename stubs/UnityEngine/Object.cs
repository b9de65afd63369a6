// Stand-in for the engine's object model: Object (with the engine's null rule), GameObject,
// Component, Behaviour, MonoBehaviour, coroutines and the inspector attributes. The frame itself is
// run by StandIn (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal float destroyAt = float.NaN;
        [NonSerialized] internal string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// The engine adds the type in parentheses after the name, as in "Player
        /// (UnityEngine.GameObject)"; this stub returns only the name.
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Cloner.Clone(original, position, rotation);

        /// <summary>Removed at the end of the frame, or once t more scaled seconds have passed.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null || obj.destroyed) return;
            float at = Time.time + Math.Max(t, 0f);
            if (float.IsNaN(obj.destroyAt) || at < obj.destroyAt) obj.destroyAt = at;
            StandIn.ScheduleDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            // Unlike the engine, this loop also collects components on inactive objects. Because
            // it only visits components, a search for GameObject finds nothing, whereas the engine
            // returns the active GameObjects.
            foreach (Component c in StandIn.SceneComponents()) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in StandIn.SceneComponents())
                if (c is T t && c.gameObject.activeInHierarchy) return t;
            return null;
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool kept, asset;
        [NonSerialized] bool active = true;
        [NonSerialized] Transform tr;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            objectName = name;
            tr = new Transform();
            Attach(tr);
            if (inScene) StandIn.AddRoot(this);
        }

        /// <summary>The first active object of that name in the scene.</summary>
        public static GameObject Find(string name)
        {
            // Despite the summary, this loop never checks activeInHierarchy, so it can return an
            // inactive object; the engine's Find returns only active ones.
            foreach (Component c in StandIn.SceneComponents()) if (c is Transform && c.gameObject.name == name) return c.gameObject;
            return null;
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; t != null; t = t.parent)
                    if (!t.gameObject.active) return false;
                return true;
            }
        }

        internal void SetActiveSilently(bool value) => active = value;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) StandIn.AwakeTree(this);
            else StandIn.StopCoroutinesIn(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (activeInHierarchy) StandIn.AwakeComponent(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (!c.destroyed && c is T t) return t;
            return null;
        }
        public T[] GetComponents<T>() where T : class
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        /// <summary>Depth first, this object first; children only where they are active.</summary>
        public T GetComponentInChildren<T>() where T : class
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in tr.children)
                if (child.gameObject.active && (found = child.gameObject.GetComponentInChildren<T>()) != null) return found;
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> list) where T : class
        {
            foreach (Component c in g.components) if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform child in g.tr.children) if (child.gameObject.active) Collect(child.gameObject, list);
        }

        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = tr; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() where T : class => go.GetComponent<T>();
        public T[] GetComponents<T>() where T : class => go.GetComponents<T>();
        public T GetComponentInChildren<T>() where T : class => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() where T : class => go.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() where T : class => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledFlag = true;
        /// <summary>
        /// Setting the flag only stores it in this stub; the engine also calls OnEnable or
        /// OnDisable on the script when the value changes.
        /// </summary>
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => StandIn.StartCoroutine(this, routine);
    }

    /// <summary>Thrown when a script reads a destroyed object, as the engine does.</summary>
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    /// <summary>Waits this many scaled seconds.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
