// Stand-in engine host (not part of Unity): UnityEngine.StandIn.Player drives frames, Assets fills Resources, InputState sets input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine.StandIn
{
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static string DataPath { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "Data");
        public static bool HasQuit { get; private set; }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static List<GameObject> SceneObjects() => objects.FindAll(g => !g.isAsset && !g.destroyed);

        // ---- frame loop ----
        public static void Step(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.unscaledTime += seconds;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            var list = Behaviours();
            foreach (var b in list)
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            foreach (var b in list) if (b.started && Live(b)) Send(b, "Update");
            foreach (var c in coroutines.ToArray())
            {
                if (!c.done && (c.owner.destroyed || !c.owner.go.activeInHierarchy)) c.done = true;
                if (!c.done && Time.frameCount > c.frame && (c.ready == null || c.ready())) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
            var due = invokes.FindAll(i => i.due <= Time.time);
            invokes.RemoveAll(i => i.due <= Time.time);
            foreach (var i in due) if (!i.owner.destroyed) Send(i.owner, i.method);
            foreach (var b in list) if (b.started && Live(b)) Send(b, "LateUpdate");
            // Each pending load completes in the frame it was requested, after LateUpdate, and
            // destroys unkept root objects at once, while Unity loads asynchronously over later
            // frames.
            foreach (var op in pendingLoads.ToArray())
            {
                pendingLoads.Remove(op);
                foreach (var g in SceneObjects())
                    if (g.transform.parent is null && !g.keepOnLoad) DestroyNow(g);
                op.progress = 1;
                op.isDone = true;
            }
            while (pendingDestroy.Count > 0)
            {
                var now = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in now) DestroyNow(o);
            }
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.isActiveAndEnabled;

        static List<MonoBehaviour> Behaviours()
        {
            var r = new List<MonoBehaviour>();
            foreach (var g in SceneObjects())
                if (g.activeInHierarchy)
                    foreach (var c in g.components) if (c is MonoBehaviour b) r.Add(b);
            return r;
        }

        public static void RunFor(float seconds) => Paced(() => false, seconds);
        public static bool RunUntil(Func<bool> done, float timeoutSeconds) { Paced(done, timeoutSeconds); return done(); }

        static void Paced(Func<bool> done, float limit)
        {
            var sw = Stopwatch.StartNew();
            double last = 0;
            while (!HasQuit && !done() && sw.Elapsed.TotalSeconds < limit)
            {
                // Without a positive targetFrameRate, frames are paced at 30 per second, while in
                // Unity -1 means the platform's default rate. deltaTime is the real time elapsed
                // since the last frame.
                double frame = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
                double wait = last + frame - sw.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                double now = sw.Elapsed.TotalSeconds;
                Step((float)(now - last));
                last = now;
            }
        }

        public static void Quit()
        {
            foreach (var g in SceneObjects())
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour b && b.awoken && !b.destroyed) Send(b, "OnApplicationQuit");
            foreach (var g in objects.ToArray()) if (g.transform.parent is null) DestroyNow(g);
            HasQuit = true;
        }

        public static void Reset()
        {
            foreach (var g in objects.ToArray()) if (g.transform.parent is null) DestroyNow(g);
            objects.Clear();
            pendingDestroy.Clear();
            pendingLoads.Clear();
            coroutines.Clear();
            invokes.Clear();
            Assets.registry.Clear();
            InputState.Reset();
            Time.deltaTime = Time.unscaledDeltaTime = Time.time = Time.unscaledTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Application.targetFrameRate = -1;
            Application.ClearLogHandlers();
            HasQuit = false;
        }

        // ---- messages ----
        internal static MethodInfo Method(Type type, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name), out var m)) return m;
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                return methods[(type, name)] = m;
            }
        }

        static void Send(MonoBehaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(b, null);
                // Any message method returning IEnumerator starts a coroutine here. Unity does
                // this for Start and some event messages, but not for Awake or Update.
                if (r is IEnumerator e) StartCoroutine(b, e);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        // ---- lifecycle ----
        internal static Component AddComponent(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            if (c is Behaviour b && go.activeInHierarchy) Wake(b);
            return c;
        }

        static void Wake(Behaviour b)
        {
            b.awoken = true;
            if (b is MonoBehaviour m) Send(m, "Awake");
            Refresh(b);
        }

        // Sends OnEnable/OnDisable when a behaviour's active-and-enabled state changed.
        internal static void Refresh(Behaviour b)
        {
            bool on = b.awoken && !b.destroyed && b.isActiveAndEnabled;
            if (on == b.enabledSent) return;
            b.enabledSent = on;
            if (b is MonoBehaviour m) Send(m, on ? "OnEnable" : "OnDisable");
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfFlag == value) return;
            go.activeSelfFlag = value;
            UpdateActivation(go);
        }

        internal static void UpdateActivation(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var g in Subtree(go, true))
            {
                bool active = g.activeInHierarchy;
                foreach (var c in g.components.ToArray())
                {
                    if (!(c is Behaviour b)) continue;
                    if (active && !b.awoken) Wake(b); else Refresh(b);
                    if (!active && b is MonoBehaviour m) StopCoroutines(m);
                }
            }
        }

        // Depth-first, self first; inactive branches skipped unless includeInactive.
        internal static List<GameObject> Subtree(GameObject root, bool includeInactive)
        {
            var r = new List<GameObject>();
            void Walk(Transform t)
            {
                if (!includeInactive && !t.go.activeInHierarchy) return;
                r.Add(t.go);
                foreach (var c in t.children.ToArray()) Walk(c);
            }
            Walk(root.transform);
            return r;
        }

        internal static void MarkDestroy(Object obj) { if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                var all = Subtree(go, true);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is Behaviour b) { b.isEnabled = false; Refresh(b); }
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
                go.transform.parent?.children.Remove(go.transform);
                foreach (var g in all)
                {
                    foreach (var c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    b.isEnabled = false;
                    Refresh(b);
                    if (b is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
                }
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            c.Advance();
            if (!c.done) coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines) if (c.owner == (object)owner) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            if (Method(owner.GetType(), method) == null)
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
            else invokes.Add((owner, method, Time.time + time));
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);

        // ---- Instantiate ----
        internal static Object Clone(Object original)
        {
            if (original is GameObject g) return CloneTree(g, null);
            if (original is Component c) { var map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance); CloneTree(c.gameObject, map); return map[c]; }
            // MemberwiseClone shares reference fields. A copied Material shares its property
            // dictionary with the original, so SetColor on one shows on both, while Unity's
            // Instantiate gives an independent copy.
            return original.ShallowCopy();
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, Object> map)
        {
            map ??= new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject Copy(GameObject s, Transform parent)
            {
                var d = new GameObject(s.name) { activeSelfFlag = s.activeSelfFlag, layer = s.layer };
                map[s] = d;
                map[s.transform] = d.transform;
                if (parent is not null) { d.transform.SetParentRaw(parent); d.transform.localPosition = s.transform.localPosition; d.transform.localRotation = s.transform.localRotation; }
                else { d.transform.position = s.transform.position; d.transform.rotation = s.transform.rotation; }
                d.transform.localScale = s.transform.localScale;
                foreach (var sc in s.components)
                {
                    if (sc is Transform) continue;
                    var dc = (Component)Activator.CreateInstance(sc.GetType(), true);
                    dc.go = d;
                    d.components.Add(dc);
                    map[sc] = dc;
                    pairs.Add((sc, dc));
                }
                foreach (var ch in s.transform.children) Copy(ch.go, d.transform);
                return d;
            }
            GameObject root = Copy(src, null);
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            root.name = src.name + "(Clone)";
            UpdateActivation(root);
            return root;
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).isEnabled = sb.isEnabled;
            // Every instance field is copied, private and non-serialized ones included, while
            // Unity's Instantiate copies only serialized fields.
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, CopyValue(f.GetValue(src), f.GetValue(dst), map));
        }

        // Unity-like copy: references into the copied hierarchy are remapped; arrays and lists are copied.
        static object CopyValue(object v, object fresh, Dictionary<object, Object> map)
        {
            object Remap(object o) => o != null && map.TryGetValue(o, out var m) ? m : o;
            switch (v)
            {
                case null: return null;
                case Object o: return Remap(o);
                case string _: return v;
                case Delegate _: return fresh;
                case Array a:
                    var b = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i)), i);
                    return b;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var n = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in l) n.Add(Remap(item));
                    return n;
            }
            // A field holding another kind of reference object keeps the copy's fresh value, or
            // shares the source's object when that is null. Unity deep-copies serializable class
            // fields.
            return v.GetType().IsValueType ? v : fresh ?? v;
        }
    }

    public static class Assets
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

        // Registers an asset for Resources.Load under its path (no extension). A GameObject becomes a prefab: out of the scene.
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go) foreach (var g in Player.Subtree(go, true)) g.isAsset = true;
            registry[path] = asset;
        }

        internal static Object Get(string path) => registry.TryGetValue(path, out var a) ? a : null;
    }

    public static class InputState
    {
        internal static readonly HashSet<int> buttons = new HashSet<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static void SetMouseButton(int button, bool down) { if (down) buttons.Add(button); else buttons.Remove(button); }
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void Reset()
        {
            buttons.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
