// Stand-in for the Unity runtime that the player drives: the frame loop, lifecycle messages (found by
// name on the class and its base classes, private too), Invoke, coroutines, timed destroys,
// Instantiate, DontDestroyOnLoad, 2D trigger contacts and scene loads through registered builders.
// Frame order: triggers, Start, input, Update, Invokes and coroutines, Animators, destroys, scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame here is a fixed 1/30 second, unlike Unity, where deltaTime follows the real
        /// frame time.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>Scene name to builder; a builder makes the scene's objects.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static bool mouseDown;

        internal static readonly List<Transform> roots = new List<Transform>();
        public static IReadOnlyList<Transform> Roots => roots;
        static readonly List<Component> all = new List<Component>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        class Invocation { public MonoBehaviour owner; public string method; public float time; }
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Collider2D a, Collider2D b)> contacts = new List<(Collider2D, Collider2D)>();
        static int suppress;
        internal static string activeScene = "";
        static string pendingScene;

        public static void Reset()
        {
            foreach (Transform t in roots.ToList()) DestroyNow(t.gameObject);
            roots.Clear(); all.Clear(); kept.Clear(); destroys.Clear(); invokes.Clear(); coroutines.Clear(); contacts.Clear();
            activeScene = ""; pendingScene = null; mouseDown = false; suppress = 0;
            Time.timeScale = 1f; Time.deltaTime = 0f;
            PlayerPrefs.Unload();
        }

        /// <summary>Loads a scene at once, as the player does at start.</summary>
        public static void Load(string scene) { RequestScene(scene); DoSceneLoad(); }

        /// <summary>Runs one frame; input runs after Start, before Update; tap makes GetMouseButtonDown(0) true.</summary>
        public static void Frame(Action input = null, bool tap = false)
        {
            mouseDown = tap;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.unscaledDeltaTime = FrameTime;
            Physics();
            foreach (MonoBehaviour m in Behaviours().Where(m => m.awoken && !m.started && m.isActiveAndEnabled).ToList())
                if (!m.destroyed && m.isActiveAndEnabled && !m.started) { m.started = true; Call(m, "Start", null); }
            Guard(input);
            foreach (MonoBehaviour m in Behaviours().Where(m => m.started).ToList())
                if (!m.destroyed && m.isActiveAndEnabled) Call(m, "Update", null);
            foreach (Invocation inv in invokes.ToList())
            {
                inv.time -= Time.deltaTime;
                if (!inv.owner.destroyed && inv.time > 0) continue;
                invokes.Remove(inv);
                if (!inv.owner.destroyed) Call(inv.owner, inv.method, null);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !Step(c)) coroutines.Remove(c);
            foreach (Animator a in all.OfType<Animator>().ToList()) if (!a.destroyed) a.Tick(Time.deltaTime);
            foreach (var d in destroys.ToList())
            {
                destroys.Remove(d);
                float left = d.time - Time.deltaTime;
                if (d.time > 0 && left > 0) destroys.Add((d.obj, left));
                else DestroyNow(d.obj);
            }
            DoSceneLoad();
            mouseDown = false;
        }

        static IEnumerable<MonoBehaviour> Behaviours() => all.OfType<MonoBehaviour>();

        /// <summary>An exception thrown by the game's code is printed and the game goes on, as Unity logs it.</summary>
        internal static void Report(Exception e)
        {
            Console.WriteLine($"Exception: {e.GetType().Name}: {e.Message}{Environment.NewLine}{e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
        }

        internal static void Guard(Action action)
        {
            if (action == null) return;
            try { action(); } catch (Exception e) { Report(e is TargetInvocationException t ? t.InnerException : e); }
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The named method on the class or a base class, any visibility; argCount -1 takes any.</summary>
        public static MethodInfo FindMethod(Type type, string name, int argCount = -1)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (argCount < 0 || m.GetParameters().Length == argCount));
            return methods[(type, name, argCount)] = found;
        }

        /// <summary>Calls a message method if the object has it; its exceptions are reported.</summary>
        public static bool Call(object target, string name, object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            int n = m.GetParameters().Length;
            object[] a = n == 0 ? null : Enumerable.Range(0, n).Select(i => args != null && i < args.Length ? args[i] : null).ToArray();
            Guard(() => m.Invoke(target, a));
            return true;
        }

        internal static void Send(GameObject go, string name, object[] args, bool report)
        {
            bool any = false;
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed) any |= Call(m, name, args);
            if (!any && report) Debug.LogError($"SendMessage {name} has no receiver on {go.name}");
        }

        // ---- lifecycle ----
        internal static void AddRoot(Transform t) => roots.Add(t);

        internal static void ComponentAdded(Component c)
        {
            all.Add(c);
            if (suppress == 0 && c.gameObject.activeInHierarchy) Activate(c);
        }

        static void Activate(Component c)
        {
            if (c is MonoBehaviour m)
            {
                if (!m.awoken) { m.awoken = true; Call(m, "Awake", null); }
                if (m.enabled && !m.destroyed) Call(m, "OnEnable", null);
            }
            else if (c is Animator a && a.enabled) a.PlayDefault();
        }

        static IEnumerable<GameObject> ActiveTree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.active)
                    foreach (GameObject d in ActiveTree(child.gameObject)) yield return d;
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (suppress > 0) return;
            foreach (GameObject g in ActiveTree(go).ToList())
                foreach (Component c in g.components.ToList())
                {
                    if (nowActive) Activate(c);
                    else if (c is MonoBehaviour m && m.awoken && m.enabled) Call(m, "OnDisable", null);
                }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (suppress > 0 || !b.gameObject.activeInHierarchy) return;
            if (b is MonoBehaviour m)
            {
                if (!m.awoken) return;
                Call(m, m.enabled ? "OnEnable" : "OnDisable", null);
            }
        }

        static void AwakeTree(IEnumerable<GameObject> objects)
        {
            foreach (GameObject g in objects.ToList())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.components.ToList())
                        if (!(c is MonoBehaviour m) || !m.awoken) Activate(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time) =>
            invokes.Add(new Invocation { owner = owner, method = method, time = time });

        internal static Coroutine AddCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (Step(c)) coroutines.Add(c);
            return c;
        }

        static bool Step(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            return more;
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null) && !obj.destroyed) destroys.Add((obj, t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = Tree(go).ToList();
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToList()) Dispose(c, g.activeInHierarchy);
                go.transform._parent?.children.Remove(go.transform);
                roots.Remove(go.transform);
                foreach (GameObject g in tree) { g.destroyed = true; kept.Remove(g); }
            }
            else if (obj is Component c && !(c is Transform))
            {
                Dispose(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
        }

        static void Dispose(Component c, bool active)
        {
            if (c is MonoBehaviour m && m.awoken)
            {
                if (active && m.enabled) Call(m, "OnDisable", null);
                Call(m, "OnDestroy", null);
            }
            c.destroyed = true;
            all.Remove(c);
        }

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

        // ---- scenes ----
        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            kept.Add(go);
        }

        internal static void RequestScene(string name)
        {
            if (Scenes.ContainsKey(name)) pendingScene = name;
            else Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
        }

        static void DoSceneLoad()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (Transform t in roots.ToList())
                if (!kept.Contains(t.gameObject)) DestroyNow(t.gameObject);
            contacts.RemoveAll(p => p.a.destroyed || p.b.destroyed);
            activeScene = name;
            suppress++;
            try { Guard(Scenes[name]); } finally { suppress--; }
            AwakeTree(roots.Where(t => !kept.Contains(t.gameObject)).SelectMany(t => Tree(t.gameObject)));
        }

        // ---- find ----
        internal static IEnumerable<Component> FindAll(Type type) =>
            all.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToList();

        // ---- instantiate ----
        internal static Object Instantiate(Object original)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            suppress++;
            try
            {
                copy = Clone(src, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
                copy.transform.position = src.transform.position;
                copy.transform.rotation = src.transform.rotation;
                copy.transform.localScale = src.transform.lossyScale;
                copy.name = src.name + "(Clone)";
            }
            finally { suppress--; }
            AwakeTree(Tree(copy));
            return original is GameObject ? copy : map[original];
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.active = src.active;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            CopyFields(src.transform, go.transform, map);
            foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                all.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children.ToList()) Clone(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Copies what Unity serializes: for the game's classes public or [SerializeField] fields, for
        /// the engine's own components their state; references into the copied tree point at copies.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t == typeof(Transform)) continue;
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            }
        }

        internal static object MapValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case Events.UnityEventBase e: return e.Copy(map);
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(MapValue(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in l) nl.Add(MapValue(x, map));
                    return nl;
                default: return v;
            }
        }

        // ---- 2D triggers ----
        static void Physics()
        {
            // Bodies here move only by their velocity, unlike Unity, where a Rigidbody2D also has
            // gravity and collisions.
            foreach (Rigidbody2D body in all.OfType<Rigidbody2D>().ToList())
                if (body.gameObject.activeInHierarchy)
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            // Here any overlapping pair of enabled BoxCollider2Ds gets trigger messages, with no
            // check for isTrigger or a Rigidbody2D and no other collider shapes, unlike Unity.
            List<BoxCollider2D> live = all.OfType<BoxCollider2D>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();
            var now = new List<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].gameObject != live[j].gameObject && live[i].Overlaps(live[j])) now.Add((live[i], live[j]));
            foreach (var p in contacts.ToList())
                if (!now.Any(n => Same(n, p))) { Touch(p, "OnTriggerExit2D"); contacts.Remove(p); }
            foreach (var p in now)
            {
                bool had = contacts.Any(c => Same(c, p));
                if (!had) contacts.Add(p);
                Touch(p, had ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
        }

        static bool Same((Collider2D a, Collider2D b) x, (Collider2D a, Collider2D b) y) =>
            ReferenceEquals(x.a, y.a) && ReferenceEquals(x.b, y.b) || ReferenceEquals(x.a, y.b) && ReferenceEquals(x.b, y.a);

        static void Touch((Collider2D a, Collider2D b) p, string message)
        {
            if (!p.a.destroyed && p.a.gameObject.activeInHierarchy) Send(p.a.gameObject, message, new object[] { p.b }, false);
            if (!p.b.destroyed && p.b.gameObject.activeInHierarchy) Send(p.b.gameObject, message, new object[] { p.a }, false);
        }
    }
}
