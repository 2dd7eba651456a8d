// Stand-in for the Unity player loop: registers the example's scenes, prefabs and resources, runs
// fixed frames (Start, FixedUpdate, physics, Update, coroutines, invokes, clip events, end of
// frame, deferred destruction, scene loads), feeds the mouse and prints what a player would see or
// hear. It exists only in this project; Unity has no such class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// Seconds of game time in one frame at timeScale 1.
        public const float FrameTime = 0.02f;

        /// Where the stand-ins' lines and Debug.Log go.
        public static TextWriter Out = Console.Out;

        /// How many exceptions the game's scripts have thrown since the last Reset.
        public static int Exceptions { get; private set; }

        internal static int nextId, building, frame;
        internal static readonly List<Component> live = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(float at, Behaviour owner, Action act)> timers = new List<(float, Behaviour, Action)>();
        internal static event Action FrameUpdate;
        static readonly List<GameObject> built = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static AsyncOperation pendingLoad;
        static string pendingScene;
        internal static string activeScene = "";

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
        }

        public static void Print(string line) => Out.WriteLine(line);

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterResource(string path, Object asset) => resources[path] = asset;

        /// Takes an object and its children out of every scene: it never wakes or updates, and
        /// Instantiate makes live copies of it.
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            live.Remove(go.transform);
            foreach (Component c in go.comps) live.Remove(c);
            foreach (Transform child in go.transform) Prefab(child.gameObject);
            return go;
        }

        /// Runs build with Awake held back, as if its objects were read from a scene file, then
        /// wakes every active object it made.
        public static void Build(Action build)
        {
            building++;
            int first = built.Count;
            try { build(); }
            finally { building--; }
            List<GameObject> made = built.GetRange(first, built.Count - first);
            built.RemoveRange(first, built.Count - first);
            foreach (GameObject go in made)
                if (!go.dead && !go.asset && go.activeInHierarchy)
                    foreach (Component c in go.comps.ToArray())
                        if (c is MonoBehaviour mb) Wake(mb);
        }

        internal static void Created(GameObject go)
        {
            if (building > 0) built.Add(go);
        }

        // ---- input ----

        public static void SetMouse(Vector2 position) => Input.pos = new Vector3(position.x, position.y, 0);
        public static void PressMouse() { Input.downNext = true; Input.held = true; }
        public static void ReleaseMouse() { Input.upNext = true; Input.held = false; }

        // ---- frames ----

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--) Step();
        }

        public static void Step()
        {
            frame++;
            Input.down = Input.downNext;
            Input.up = Input.upNext;
            Input.downNext = Input.upNext = false;
            // Every frame lasts exactly FrameTime of game time scaled by timeScale, so 0.02 s at
            // timeScale 1; in Unity deltaTime follows the real time each frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started || !mb.awoken || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            // FixedUpdate and the physics step run exactly once per frame with that frame's
            // deltaTime, and not at all when timeScale is 0; Unity runs FixedUpdate zero or more
            // times a frame, each step lasting fixedDeltaTime.
            if (Time.deltaTime > 0)
            {
                foreach (MonoBehaviour mb in Behaviours())
                    if (mb.started && !mb.dead && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && !mb.dead && mb.isActiveAndEnabled) Call(mb, "Update");

            RunCoroutines(false);
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.owner.dead) { invokes.Remove(inv); continue; }
                if (Time.time + 1e-4f < inv.at) continue;
                inv.at += inv.rate;
                Send(inv.owner, inv.method);
            }
            foreach (var t in timers.ToArray())
            {
                if (Time.time + 1e-4f < t.at) continue;
                timers.Remove(t);
                if (!t.owner.dead && t.owner.isActiveAndEnabled) Guard(t.act);
            }
            FrameUpdate?.Invoke();
            foreach (MonoBehaviour mb in Behaviours())
                if (mb is UI.Graphic g && g.dirty && !g.dead && g.isActiveAndEnabled) { g.dirty = false; Guard(() => g.Rebuild(UI.CanvasUpdate.PreRender)); }
            RunCoroutines(true);
            DestroyPending();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
                pendingLoad.isDone = true;
            }
            live.RemoveAll(c => c.dead);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (Component c in live)
                if (c is MonoBehaviour mb && !mb.dead) list.Add(mb);
            return list;
        }

        /// Runs act after seconds of game time unless owner is gone or off by then.
        internal static void After(Behaviour owner, float seconds, Action act) => timers.Add((Time.time + seconds, owner, act));

        // ---- scenes ----

        public static string ActiveScene => activeScene;

        /// An object's name after its parents' names, as in "UI/卷轴面板/卷轴".
        public static string PathOf(GameObject go) =>
            go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        /// Every object in the loaded scenes, active or not, oldest first.
        public static List<GameObject> Objects()
        {
            var list = new List<GameObject>();
            foreach (Component c in live)
                if (c is Transform t && !t.dead) list.Add(t.gameObject);
            return list;
        }
        internal static int FrameCount => frame;

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            pendingScene = name;
            return pendingLoad = new AsyncOperation();
        }

        /// Unloads every object that is not kept and builds the named scene at once.
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Print("[scene] no scene named " + name);
                return;
            }
            foreach (Component c in live.ToArray())
                if (c is Transform t && !t.dead && t.parent == null && !t.gameObject.kept) DestroyNow(t.gameObject);
            live.RemoveAll(c => c.dead);
            activeScene = name;
            Print("[scene] " + name);
            Build(build);
            DestroyPending();
        }

        /// Destroys every object, kept ones too, and starts time, input and chance afresh, with
        /// saved data under dataPath.
        public static void Reset(string dataPath)
        {
            foreach (Component c in live.ToArray())
                if (c is Transform t && !t.dead && t.parent == null) DestroyNow(t.gameObject);
            foreach (Component c in live) c.dead = c.gameObject.dead = true;
            live.Clear();
            coroutines.Clear();
            invokes.Clear();
            timers.Clear();
            toDestroy.Clear();
            pendingScene = null;
            activeScene = "";
            DG.Tweening.TweenRunner.KillAll();
            Physics2D.contacts.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.pos = Vector3.zero;
            Input.down = Input.up = Input.held = Input.downNext = Input.upNext = false;
            Random.rng = new System.Random(1);
            Exceptions = 0;
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Load();
        }

        // ---- life cycle ----

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.dead) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.dead && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (go.asset || building > 0 || !go.activeSelfValue) return;
            foreach (Component c in go.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.dead) continue;
                if (!mb.awoken) Wake(mb);
                else if (mb.enabled) Call(mb, "OnEnable");
            }
            foreach (Transform child in go.transform) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            if (go.asset || building > 0 || !go.activeSelfValue) return;
            foreach (Component c in go.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.dead) continue;
                StopCoroutines(mb);
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
            }
            foreach (Transform child in go.transform) Deactivate(child.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (o.dead) continue;
                if (o is GameObject go) DestroyNow(go);
                else if (o is Component c) DestroyComponent(c);
                else o.dead = true;
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.dead) return;
            if (go.activeInHierarchy) Deactivate(go);
            DestroyTree(go);
            go.transform.parentValue?.children.Remove(go.transform);
            go.transform.parentValue = null;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform) DestroyTree(child.gameObject);
            foreach (Component c in go.comps.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.dead = true;
            }
            go.dead = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                StopCoroutines(mb);
                if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
            }
            c.dead = true;
            c.gameObject.comps.Remove(c);
        }

        // ---- messages ----

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (c.Name == name && c.GetParameters().Length <= 1) { m = c; break; }
            return methods[(type, name)] = m;
        }

        internal static void Call(MonoBehaviour mb, string name) => Send(mb, name);

        internal static void Send(Component c, string name, object arg = null)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            Guard(() =>
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            });
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.comps.ToArray())
                if (c is MonoBehaviour && !c.dead) Send(c, name, arg);
        }

        internal static void Guard(Action act)
        {
            try { act(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Exceptions++;
                Print("[exception] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more) { co.done = true; return; }
            object w = co.routine.Current;
            if (w is IEnumerator nested) w = StartCoroutine(co.owner, nested);
            co.wait = w;
            co.yieldFrame = frame;
            if (w is WaitForSeconds s) co.resumeAt = Time.time + s.seconds;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.dead || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                object w = co.wait;
                bool ready = endOfFrame ? w is WaitForEndOfFrame
                    : w is WaitForEndOfFrame ? false
                    : co.yieldFrame == frame ? false
                    : w is WaitForSeconds ? Time.time + 1e-4f >= co.resumeAt
                    : w is AsyncOperation op ? op.isDone
                    : w is Coroutine inner ? inner.done
                    : true;
                if (ready) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- instantiate ----

        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            clone.name = source.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, false);
            else
            {
                clone.transform.position = source.transform.position;
                clone.transform.rotation = source.transform.rotation;
            }
            if (clone.activeInHierarchy && building == 0)
            {
                clone.activeSelfValue = false;
                clone.SetActive(true);
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfValue = source.activeSelfValue;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.comps)
            {
                if (c is Transform || c.dead) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static readonly object Skip = new object();

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object v = CopyValue(f.GetValue(from), map);
                    if (v != Skip) f.SetValue(to, v);
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                // A null field stays null in the clone, even when its type is a [Serializable]
                // class; Unity's serializer writes such a field as a new instance, so a clone made
                // in Unity holds an object there.
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when v.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in list) copy.Add(CopyValue(e, map));
                    return copy;
            }
            Type type = v.GetType();
            // Any struct is copied as it is, whether or not its type is marked [Serializable];
            // Unity copies only serializable struct types and leaves other struct fields of the
            // clone at their defaults.
            if (type.IsValueType) return v;
            if ((type.Attributes & TypeAttributes.Serializable) == 0 || typeof(Delegate).IsAssignableFrom(type)) return Skip;
            object clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(v, clone, map);
            return clone;
        }
    }
}
