// Stand-in for the Unity player loop: the part of the engine that the host (player/) drives.
// It keeps the scene's object tree, sends the engine messages (Awake, OnEnable, Start, Update,
// OnDestroy, OnApplicationPause), runs coroutines and Invoke by name over simulated time,
// destroys at the end of the frame, loads scenes through the host, and builds prefabs with
// their inspector wiring (each empty serialized field of a Unity object type gets an object).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Runs scene objects through Unity's messages on a clock that moves only when Frame or Run is
    /// called, by a fixed FrameTime of one thirtieth of a second per frame. In Unity, time follows
    /// real frame durations instead.
    /// </summary>
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30f;

        const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<string, GameObject> prefabAssets = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Type> gameTypes = new Dictionary<string, Type>();
        static readonly HashSet<string> reportedErrors = new HashSet<string>();
        static long nextOrder;
        static int building;
        static string pendingScene;

        /// <summary>Simulated seconds since the start.</summary>
        public static float time { get; private set; }

        /// <summary>The file PlayerPrefs keeps its values in (none: kept in memory only).</summary>
        public static string PrefsPath;

        /// <summary>Where the game's server host names point on this machine, e.g. http://127.0.0.1:8080.</summary>
        public static string ServerAddress;

        /// <summary>Builds the named scene's objects; set by the host.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Called with each scene object or prefab copy once it is wired, before its Awake; set by the host.</summary>
        public static Action<GameObject> Built;

        /// <summary>The class a prefab's root carries when the prefab is named otherwise; set by the host.</summary>
        public static Func<string, Type> PrefabClass;

        public static string CurrentScene { get; private set; }

        internal static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }

        public static void Seed(int seed)
        {
            Random.generator = new System.Random(seed);
        }

        sealed class PendingInvoke
        {
            public MonoBehaviour owner;
            public string methodName;
            public float dueTime;
        }

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go)) { roots.Add(go); }
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        /// <summary>The object and all below it.</summary>
        public static IEnumerable<GameObject> Descendants(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
            {
                foreach (GameObject d in Descendants(child.gameObject)) { yield return d; }
            }
        }

        static IEnumerable<GameObject> AllObjects()
        {
            return Roots.SelectMany(Descendants);
        }

        internal static IEnumerable<Component> AllComponents(Type type)
        {
            return AllObjects().SelectMany(g => g.components.ToList())
                .Where(c => type.IsInstanceOfType(c) && !c.destroyed)
                .OrderBy(c => c.order);
        }

        /// <summary>The active live instances of a class (named by itself or a base class), oldest first.</summary>
        public static List<Component> ActiveInstances(string className)
        {
            return AllComponents(typeof(Component))
                .Where(c => c.gameObject.activeInHierarchy && TypeChain(c.GetType()).Any(t => t.Name == className)).ToList();
        }

        static IEnumerable<Type> TypeChain(Type t)
        {
            for (; t != null; t = t.BaseType) { yield return t; }
        }

        // ---- messages ----

        static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methodCache = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            Tuple<Type, string, int> key = Tuple.Create(type, name, argCount);
            MethodInfo found;
            if (!methodCache.TryGetValue(key, out found))
            {
                found = LookUpMethod(type, name, argCount);
                methodCache[key] = found;
            }
            return found;
        }

        static MethodInfo LookUpMethod(Type type, string name, int argCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(InstanceMembers | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argCount);
                if (m != null) { return m; }
            }
            return null;
        }

        /// <summary>Calls a method by name on a component, public or not; a missing one is skipped.</summary>
        internal static object Call(Component target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null) { return null; }
            ParameterInfo[] ps = m.GetParameters();
            object[] converted = args.Select((a, i) => a == null || ps[i].ParameterType.IsInstanceOfType(a) ? a : Convert.ChangeType(a, ps[i].ParameterType)).ToArray();
            try
            {
                return m.Invoke(target, converted);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        /// <summary>Prints an exception thrown by the game's code, once for each place, and goes on as Unity does.</summary>
        public static void Report(Exception e)
        {
            // An exception is printed only the first time its type, message and stack trace occur
            // together. Unity's console logs every throw, so an error that repeats each frame
            // shows once here.
            string key = e.GetType().Name + e.Message + e.StackTrace;
            if (reportedErrors.Add(key))
            {
                Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message);
                Console.WriteLine(string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(6)));
            }
        }

        internal static void Register(Component c)
        {
            c.order = nextOrder++;
        }

        internal static void Awaken(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.awoken || mb.destroyed) { return; }
            mb.awoken = true;
            Call(mb, "Awake");
            if (!mb.destroyed) { Call(mb, "OnEnable"); }
        }

        internal static void Activate(GameObject go)
        {
            if (building > 0) { return; }
            foreach (GameObject g in Descendants(go).Where(g => g.activeInHierarchy).ToList())
            {
                foreach (Component c in g.components.ToList())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.awoken) { Call(mb, "OnEnable"); }
                    else { Awaken(c); }
                }
            }
        }

        // ---- frames ----

        /// <summary>Runs one frame: Start, Update, coroutines, invokes, then the end-of-frame destroys and scene load.</summary>
        public static void Frame()
        {
            List<MonoBehaviour> behaviours = AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b.awoken).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy) { continue; }
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy || !b.started) { continue; }
                Call(b, "Update");
            }

            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.finished || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { continue; }
                if (IsWaiting(co)) { continue; }
                Step(co);
            }
            coroutines.RemoveAll(co => co.finished || co.owner.destroyed);

            time += FrameTime;

            List<Action> answers = nextFrame.ToList();
            nextFrame.Clear();
            foreach (Action answer in answers) { answer(); }

            foreach (PendingInvoke inv in invokes.Where(i => i.dueTime <= time + 0.0001f).ToList())
            {
                invokes.Remove(inv);
                if (!inv.owner.destroyed) { Call(inv.owner, inv.methodName); }
            }

            EndOfFrame();
        }

        /// <summary>Runs frames for that much simulated time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 0.0001);
            for (int i = 0; i < frames; i++) { Frame(); }
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                List<Object> queue = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in queue) { DestroyNow(o); }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject root in Roots.Where(r => !r.persistent)) { DestroyNow(root); }
                LoadSceneNow(scene);
            }
        }

        /// <summary>Builds a scene at once through the host's builder.</summary>
        public static void LoadSceneNow(string scene)
        {
            CurrentScene = scene;
            Console.WriteLine("Scene: " + scene);
            SceneBuilder?.Invoke(scene);
        }

        internal static void RequestSceneLoad(string scene)
        {
            pendingScene = scene;
        }

        /// <summary>Sends OnApplicationPause to every active behaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).ToList())
            {
                if (b.awoken && !b.destroyed) { Call(b, "OnApplicationPause", paused); }
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj is object && !obj.destroyed && !destroyQueue.Contains(obj)) { destroyQueue.Add(obj); }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) { return; }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (GameObject g in Descendants(go).Reverse().ToList())
                {
                    foreach (Component c in g.components.ToList()) { DestroyComponent(c); }
                    g.destroyed = true;
                }
                if (go.transform.parentTransform != null) { go.transform.parentTransform.children.Remove(go.transform); }
                roots.Remove(go);
                return;
            }
            Component comp = (Component)obj;
            DestroyComponent(comp);
            comp.gameObject.components.Remove(comp);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) { return; }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.awoken) { Call(mb, "OnDestroy"); }
            c.destroyed = true;
            coroutines.RemoveAll(co => co.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        // ---- coroutines and invokes ----

        internal static void StartCoroutine(Coroutine co)
        {
            if (co.routine == null) { co.finished = true; return; }
            coroutines.Add(co);
            Step(co);
        }

        static bool IsWaiting(Coroutine co)
        {
            if (co.waitingFor is WaitForSeconds) { return time < co.resumeTime - 0.0001f; }
            if (co.waitingFor is Coroutine inner) { return !inner.finished; }
            // A yielded AsyncOperation has Complete called on it and ends the wait at the first
            // check. In Unity the coroutine waits until the operation finishes over later frames.
            if (co.waitingFor is AsyncOperation op) { op.Complete(); }
            return false;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                co.finished = true;
                return;
            }
            object current = co.routine.Current;
            if (current is WaitForSeconds wait)
            {
                co.resumeTime = time + wait.seconds;
            }
            else if (current is IEnumerator nested)
            {
                Coroutine inner = new Coroutine { owner = co.owner, routine = nested };
                StartCoroutine(inner);
                current = inner;
            }
            co.waitingFor = current;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner && c.methodName == methodName).ToList())
            {
                co.finished = true;
                coroutines.Remove(co);
            }
        }

        /// <summary>Runs the action on the next frame, as an outside answer (e.g. the store's) arrives.</summary>
        internal static void OnNextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay)
        {
            invokes.Add(new PendingInvoke { owner = owner, methodName = methodName, dueTime = time + delay });
        }

        // ---- prefabs and inspector wiring ----

        internal static GameObject PrefabAsset(string path)
        {
            GameObject asset;
            if (!prefabAssets.TryGetValue(path, out asset))
            {
                asset = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true) { prefabPath = path };
                prefabAssets[path] = asset;
            }
            return asset;
        }

        internal static Type GameType(string name)
        {
            Type type;
            if (!gameTypes.TryGetValue(name, out type))
            {
                type = System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(EngineLoop).Assembly).Assemblies
                    .Where(a => a != typeof(EngineLoop).Assembly)
                    .Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
                gameTypes[name] = type;
            }
            return type;
        }

        /// <summary>A fresh copy of the prefab: its root carries the class named like the path's last part, or the one PrefabClass names.</summary>
        internal static GameObject LoadPrefab(string path)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            // Unity clones the objects saved in the prefab asset. A copy here is instead a new
            // object carrying at most one class found by name, and Wire builds the rest of its
            // parts.
            Type type = PrefabClass?.Invoke(name) ?? GameType(name);
            return CreateSceneObject(name, null, type != null && typeof(Component).IsAssignableFrom(type) ? new[] { type } : new Type[0]);
        }

        /// <summary>
        /// Creates an object as a scene or prefab file would hold it: the components, then the
        /// inspector wiring of their fields, then Awake for the whole tree.
        /// </summary>
        public static GameObject CreateSceneObject(string name, Transform parent, params Type[] componentTypes)
        {
            building++;
            GameObject go = new GameObject(name);
            if (parent != null) { go.transform.SetParent(parent, false); }
            go.takesFirstAskedComponent = componentTypes.Length == 0;
            List<Component> added = componentTypes.Select(t => go.AddComponent(t)).ToList();
            foreach (Component c in added) { Wire(c, go.transform.Root().gameObject); }
            Built?.Invoke(go);
            building--;
            if (building == 0 && go.activeInHierarchy) { Activate(go); }
            return go;
        }

        internal static Component AddWiredComponent(GameObject go, Type type)
        {
            building++;
            Component c = go.AddComponent(type);
            Wire(c, go.transform.Root().gameObject);
            building--;
            if (building == 0 && go.activeInHierarchy) { Activate(go); }
            return c;
        }

        internal static bool Building { get { return building > 0; } }

        /// <summary>
        /// In Unity an unassigned serialized reference stays null. Here each null public or
        /// [SerializeField] field of a game behaviour is filled. GameObject fields get a new child
        /// that also carries a UI.Image. Transform fields get a new child's transform. Engine
        /// component fields get a new child with that component.
        /// </summary>
        static void Wire(Component component, GameObject scope)
        {
            if (!(component is MonoBehaviour) || component.GetType().Assembly == typeof(EngineLoop).Assembly) { return; }
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = component.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                fields.InsertRange(0, t.GetFields(InstanceMembers | BindingFlags.DeclaredOnly));
            }
            foreach (FieldInfo f in fields)
            {
                bool serialized = f.IsDefined(typeof(SerializeField), false);
                if ((!serialized && !f.IsPublic) || f.GetValue(component) != null) { continue; }
                Type ft = f.FieldType;
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(component, Activator.CreateInstance(ft));
                }
                else if (ft.IsArray)
                {
                    f.SetValue(component, Array.CreateInstance(ft.GetElementType(), 0));
                }
                else if (ft == typeof(GameObject))
                {
                    GameObject child = Child(component, f.Name);
                    child.AddComponent(typeof(UI.Image));
                    f.SetValue(component, child);
                }
                else if (typeof(Transform).IsAssignableFrom(ft))
                {
                    f.SetValue(component, Child(component, f.Name).transform);
                }
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                {
                    if (ft.Assembly == typeof(EngineLoop).Assembly)
                    {
                        f.SetValue(component, Child(component, f.Name).AddComponent(ft));
                        continue;
                    }
                    // A game component field takes the first matching component anywhere under the
                    // scope root, in depth-first order, so several fields of one type can share
                    // one object. If nothing matches and the field is serialized, a new wired
                    // child is made for it. Unity does no such lookup.
                    Component existing = Descendants(scope).SelectMany(g => g.components).FirstOrDefault(ft.IsInstanceOfType);
                    if (existing == null && serialized)
                    {
                        existing = Child(component, f.Name).AddComponent(ft);
                        Wire(existing, scope);
                    }
                    f.SetValue(component, existing);
                }
            }
        }

        static GameObject Child(Component owner, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(owner.transform, false);
            return child;
        }

        // ---- what the screen shows ----

        /// <summary>The active objects with their components, texts and sprite names, one a line.</summary>
        public static string Describe()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Roots.Where(r => r.activeInHierarchy)) { Describe(root, 0, sb); }
            return sb.ToString();
        }

        static void Describe(GameObject go, int depth, StringBuilder sb)
        {
            List<string> parts = new List<string>();
            foreach (Component c in go.components)
            {
                if (c.GetType().Assembly != typeof(EngineLoop).Assembly) { parts.Add("[" + c.GetType().Name + "]"); }
                string text = (c as UI.Text)?.text ?? (c as TMPro.TextMeshProUGUI)?.text ?? (c as UI.InputField)?.text ?? (c as TMPro.TMP_InputField)?.text;
                if (!string.IsNullOrEmpty(text)) { parts.Add("\"" + text.Replace("\n", "\\n") + "\""); }
                if (c is UI.Selectable s && !s.interactable) { parts.Add("(disabled)"); }
                Sprite sprite = (c as UI.Image)?.sprite;
                if (sprite != null) { parts.Add("<" + sprite.name + ">"); }
            }
            sb.Append(new string(' ', depth * 2)).Append(go.name);
            if (parts.Count > 0) { sb.Append(' ').Append(string.Join(" ", parts)); }
            sb.Append('\n');
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy) { Describe(child.gameObject, depth + 1, sb); }
            }
        }
    }
}
