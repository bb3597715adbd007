// Stand-in for the Unity engine's object model and frame loop (a host, not rebuilt): objects,
// components, transforms (translation-only parenting), Awake/Start/Update/LateUpdate/OnDestroy
// by name, coroutines in game time, deferred Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        public static implicit operator bool(Object o) => o != null && !o.destroyed;
        public static void Destroy(Object o) => EngineHost.doomed.Add(o);
        /// <summary>
        /// The cast means a Component throws here, whereas Unity accepts a component and keeps its
        /// game object.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            EngineHost.Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components)
            {
                // MemberwiseClone is shallow, so the copy's fields still point at the original's
                // lists and objects. Unity gives the copy its own serialized lists and points
                // references inside the hierarchy at the copy.
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        internal bool live => activeSelf && (transform.parent == null || transform.parent.gameObject.live);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            EngineHost.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            EngineHost.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            // As the serializer does, null public lists and arrays start empty.
            foreach (FieldInfo f in typeof(T).GetFields())
                if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            components.Add(c);
            EngineHost.Wake(this);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(g => g.name == name && g.live);

        /// <summary>
        /// A method that no component has is silently skipped here, whereas Unity's default
        /// SendMessage reports an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so switching it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => EngineHost.Step(this, routine);

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 world = position;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// This matches a direct child's exact name only, whereas Unity's Transform.Find also
        /// accepts slash-separated paths.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The host's side of the stand-in: the scene builder and the frame loop.</summary>
    public static class EngineHost
    {
        public static Action<int> sceneBuilder;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        internal static int? pendingScene;
        internal static int activeScene;
        static bool building;
        static double now;

        static IEnumerable<MonoBehaviour> Running() =>
            objects.Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();

        /// <summary>One frame: pending scene load, Start, Update, coroutines, LateUpdate, pending destroys.</summary>
        public static void Frame(float deltaTime = 1f / 30)
        {
            now += deltaTime;
            Time.deltaTime = Time.smoothDeltaTime = deltaTime;
            if (pendingScene is int index)
            {
                pendingScene = null;
                foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
                activeScene = index;
                building = true;
                sceneBuilder(index);
                building = false;
                foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Wake(g);
            }
            foreach (MonoBehaviour b in Running().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in Running().Where(b => b.started)) b.Call("Update");
            // A coroutine started in this frame's Update that yields null is already due and
            // resumes in the same frame, whereas Unity waits for the next frame. Coroutines also
            // keep running when their object is deactivated, which stops them in Unity.
            foreach (var r in routines.Where(r => r.until <= now + 1e-6).ToList())
            {
                routines.Remove(r);
                if (!r.owner.destroyed) Step(r.owner, r.routine);
            }
            foreach (MonoBehaviour b in Running().Where(b => b.started)) b.Call("LateUpdate");
            foreach (Object o in doomed.ToList())
            {
                if (o is GameObject g) Kill(g);
                else if (o is Component c && !c.destroyed) Kill(c);
            }
            doomed.Clear();
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void Wake(GameObject g)
        {
            if (building || !g.live) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                if (!g.live) return;
                b.awoken = true;
                b.Call("Awake");
            }
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            if (c is MonoBehaviour b && b.awoken) b.Call("OnDestroy");
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            g.destroyed = true;
            foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
            foreach (Component c in g.components.ToList()) Kill(c);
            g.transform.parent = null;
            objects.Remove(g);
        }
    }
}
