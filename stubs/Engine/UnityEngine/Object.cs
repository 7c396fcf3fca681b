// Stand-in for the Unity engine: Object, GameObject, Component, MonoBehaviour and the transforms.
// Only the members the game's scripts call, plus what EngineLoop needs to run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public string name
        {
            get { return this is Component c && c.gameObject is object ? c.gameObject.name : objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) { return an && bn; }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            EngineLoop.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            // Marks the root of whatever tree the target is in. Unity applies DontDestroyOnLoad
            // only to root objects and warns for any other object.
            go.transform.Root().gameObject.persistent = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return EngineLoop.AllComponents(type).FirstOrDefault(c => c.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Unity clones original. This instead builds a new object from original's prefab path, so
        /// only prefab assets work and nothing changed on original is copied. The position is set
        /// as local.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject prefab = (GameObject)original;
            GameObject obj = EngineLoop.LoadPrefab(prefab.prefabPath);
            obj.transform.localPosition = position;
            obj.transform.rotation = rotation;
            return obj;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool persistent;
        internal string prefabPath;
        internal bool takesFirstAskedComponent;
        readonly RectTransform rectTransform;

        public GameObject(string name)
        {
            this.name = name;
            rectTransform = new RectTransform();
            rectTransform.gameObject = this;
            components.Add(rectTransform);
            EngineLoop.AddRoot(this);
        }

        internal GameObject(string name, bool isPrefab) : this(name)
        {
            EngineLoop.RemoveRoot(this);
        }

        public Transform transform { get { return rectTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed || prefabPath != null) { return false; }
                Transform p = rectTransform.parentTransform;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // Deactivating sends no OnDisable here, unlike Unity.
            if (active == value) { return; }
            active = value;
            if (value && activeInHierarchy) { EngineLoop.Activate(this); }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)AddComponent(typeof(T));
            if (!EngineLoop.Building && activeInHierarchy) { EngineLoop.Awaken(c); }
            return c;
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            EngineLoop.Register(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) { return t; }
            }
            // On an object made with no component types, the first GetComponent for a missing
            // concrete component adds and wires one. Unity returns null.
            if (takesFirstAskedComponent && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
            {
                takesFirstAskedComponent = false;
                object added = EngineLoop.AddWiredComponent(this, typeof(T));
                return (T)added;
            }
            return default(T);
        }

        // A path ("A/B") is followed from a root; a plain name is looked for everywhere, as in Unity.
        public static GameObject Find(string path)
        {
            if (!path.Contains("/"))
            {
                return EngineLoop.Roots.SelectMany(EngineLoop.Descendants).FirstOrDefault(g => g.name == path && g.activeInHierarchy);
            }
            string[] parts = path.Split('/');
            GameObject current = EngineLoop.Roots.FirstOrDefault(r => r.name == parts[0] && r.activeInHierarchy);
            for (int i = 1; i < parts.Length && current != null; i++)
            {
                current = current.rectTransform.children.Select(t => t.gameObject)
                    .FirstOrDefault(g => g.name == parts[i] && g.activeInHierarchy);
            }
            return current;
        }
    }

    public class Component : Object
    {
        GameObject owner;
        internal long order;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform { get { return owner.transform; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)EngineLoop.Call(this, methodName), methodName);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine((IEnumerator)EngineLoop.Call(this, methodName, value), methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine, methodName = methodName };
            EngineLoop.StartCoroutine(coroutine);
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            EngineLoop.StopCoroutines(this, methodName);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool finished;
        internal object waitingFor;
        internal float resumeTime;
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get
            {
                if (parentTransform == null) { return localPosition; }
                Vector3 s = parentTransform.lossyScale;
                Vector3 p = parentTransform.position;
                // Rotation is ignored: world position is the parent position plus the local offset
                // scaled by the parent's lossyScale. Unity also rotates the offset.
                return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) { return localScale; }
                Vector3 s = parentTransform.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// worldPositionStays is ignored and localPosition is kept, so the world position moves
        /// with the new parent. With true, Unity keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) { parentTransform.children.Remove(this); }
            else { EngineLoop.RemoveRoot(gameObject); }
            parentTransform = newParent;
            if (newParent != null) { newParent.children.Add(this); }
            else { EngineLoop.AddRoot(gameObject); }
            if (!wasActive && gameObject.activeInHierarchy) { EngineLoop.Activate(gameObject); }
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) { return; }
            List<Transform> siblings = parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(Math.Min(Math.Max(index, 0), siblings.Count), this);
        }

        internal Transform Root()
        {
            return parentTransform == null ? this : parentTransform.Root();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }

        public Rect rect
        {
            // The rect is always centered and sized by sizeDelta alone. Unity's rect follows the
            // anchors, the parent's size and the pivot.
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }
    }
}
