// Stand-in for the Unity player, not Unity's code: scenes built by registered builders, the
// lifecycle calls, coroutines and the frame loop. Every public member here is stand-in only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Simulates the player loop. Load runs a registered scene builder, then the Awake and OnEnable
    /// calls it held back. Step advances one frame: a fixed step, Update, resumed coroutines and
    /// finished async loads. Clone copies object trees. Lifecycle methods are found by reflection
    /// and cached per type and name, and exceptions from them are counted in errors rather than
    /// stopping the loop. Unity may run several fixed steps in a frame, or none, but each Step here
    /// runs at most one.
    /// </summary>
    public static class Engine
    {
        internal class Co { public MonoBehaviour owner; public IEnumerator it; public object wait; public double until; public long tick; public bool dead; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<Co> cos = new List<Co>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool hold;
        static long tick;
        internal static int frame, pending = -1;
        internal static double time;

        /// <summary>How many exceptions the scripts threw (logged, as Unity logs them) since the last Reset.</summary>
        public static int errors { get; private set; }

        /// <summary>The build index of the loaded scene, -1 before the first.</summary>
        public static int scene { get; private set; } = -1;

        /// <summary>Forgets every object, scene builder, coroutine, input and the clock.</summary>
        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; g.comps.ForEach(c => c.destroyed = true); }
            objects.Clear(); builders.Clear(); cos.Clear(); loads.Clear();
            scene = pending = -1; frame = errors = 0; time = 0;
            Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
            Input.Reset(); SceneManager.Reset(); Physics.Reset();
        }

        public static void Register(int buildIndex, Action builder) => builders[buildIndex] = builder;

        /// <summary>Loads a scene now: the old one's objects go (not DontDestroyOnLoad ones), the
        /// builder runs with Awake and OnEnable held back, then those run, then sceneLoaded.
        /// sceneUnloaded is raised before the old objects go (Unity raises it after; the game's
        /// loaders detach the music before they load).</summary>
        public static void Load(int buildIndex)
        {
            if (!builders.TryGetValue(buildIndex, out var build)) { Console.WriteLine($"scene {buildIndex} is not built"); return; }
            if (scene >= 0) SceneManager.Raise(scene, false);
            foreach (var g in objects.Where(g => !g.root.keep).ToList()) Destroy(g);
            scene = buildIndex;
            int first = objects.Count;
            hold = true;
            try { build(); } finally { hold = false; }
            foreach (var g in objects.Skip(first).ToList()) foreach (var c in g.comps.ToList()) Wake(c);
            SceneManager.Raise(buildIndex, true);
        }

        internal static AsyncOperation LoadAsync(int buildIndex)
        {
            var op = new AsyncOperation { scene = buildIndex };
            loads.Add(op);
            return op;
        }

        /// <summary>One frame of Time.fixedDeltaTime: a fixed step (physics, FixedUpdate,
        /// WaitForFixedUpdate) unless timeScale is 0, then Update and the other coroutines, then
        /// the scene loads asked for.</summary>
        public static void Step()
        {
            frame++;
            time += Time.deltaTime;
            if (Time.timeScale > 0)
            {
                tick++;
                Physics.Simulate(Time.fixedDeltaTime);
                Pass("FixedUpdate");
                Resume(true);
            }
            tick++;
            Pass("Update");
            Resume(false);
            foreach (var op in loads.ToList())
            {
                // A real Unity load's progress follows the actual loading work. Here an async load
                // instead gains 0.05 per frame up to 0.9 and completes on the frame after it
                // reaches 0.9. So it takes about 19 frames whatever the scene, and the scene
                // itself loads at the end of that Step.
                if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.05f); continue; }
                loads.Remove(op);
                op.progress = 1;
                op.isDone = true;
                pending = op.scene;
            }
            if (pending >= 0) { int s = pending; pending = -1; Load(s); }
        }

        public static void Run(float seconds)
        {
            for (double t = 0; t < seconds - 1e-6;) { t += Time.fixedDeltaTime; Step(); }
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && g.activeInHierarchy && !g.root.prefab);

        static void Pass(string method)
        {
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
                if (Runs(b)) Call(b, method);
            }
        }

        static bool Runs(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Wake(Component c)
        {
            var g = c.gameObject;
            if (hold || c.destroyed || !g.activeInHierarchy || g.root.prefab) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.enabledCalled && (!(c is Behaviour b) || Runs(b))) { c.enabledCalled = true; Call(c, "OnEnable"); }
        }

        internal static void Sleep(Component c)
        {
            if (c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
        }

        internal static void Activated(GameObject g, bool on)
        {
            foreach (var o in g.Tree().ToList())
            {
                if (on) { if (o.activeInHierarchy) o.comps.ToList().ForEach(Wake); continue; }
                o.comps.ToList().ForEach(Sleep);
                StopCoroutines(c => c.owner.gameObject == o);
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static bool Call(Component c, string name, object arg = null)
        {
            var m = c is MonoBehaviour ? Method(c.GetType(), name) : null;
            if (m == null) return false;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { errors++; Console.Error.WriteLine($"{c.GetType().Name}.{name}: {e.InnerException}"); }
            return true;
        }

        internal static void Send(GameObject g, string name, object arg, bool requireReceiver)
        {
            bool any = false;
            foreach (var c in g.comps.ToList()) if (!c.destroyed) any |= Call(c, name, arg);
            if (!any && requireReceiver) Console.WriteLine($"SendMessage {name} has no receiver!");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Co { owner = owner, it = routine };
            cos.Add(c);
            Advance(c);
        }

        static void Advance(Co c)
        {
            bool more;
            try { more = c.it.MoveNext(); }
            catch (Exception e) { errors++; Console.Error.WriteLine($"{c.owner.GetType().Name} coroutine: {e}"); more = false; }
            if (!more || c.dead) { c.dead = true; cos.Remove(c); return; }
            c.wait = c.it.Current;
            c.tick = tick;
            if (c.wait is WaitForSeconds w) c.until = time + w.seconds;
        }

        internal static void StopCoroutines(Func<Co, bool> which)
        {
            foreach (var c in cos.Where(which).ToList()) { c.dead = true; cos.Remove(c); }
        }

        // A coroutine waits at least until the next phase of its kind.
        static void Resume(bool fixedStep)
        {
            foreach (var c in cos.ToList())
            {
                if (c.dead || c.tick >= tick) continue;
                bool ready = fixedStep ? c.wait is WaitForFixedUpdate
                    : c.wait is WaitForSeconds ? time >= c.until - 1e-6
                    : c.wait is AsyncOperation op ? op.isDone
                    : !(c.wait is WaitForFixedUpdate);
                if (ready) Advance(c);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!obj) return;
            // Destruction takes effect at once here. The component leaves OnEnable state, its
            // coroutines stop and it is removed from its object's list immediately. Unity delays
            // the actual destruction until after the current Update loop.
            if (obj is Component c)
            {
                Sleep(c);
                StopCoroutines(x => x.owner == c);
                c.destroyed = true;
                c.gameObject.comps.Remove(c);
                return;
            }
            var g = (GameObject)obj;
            Activated(g, false);
            foreach (var o in g.Tree().ToList())
            {
                o.comps.ForEach(k => k.destroyed = true);
                o.destroyed = true;
                objects.Remove(o);
            }
            g.transform.up_?.children.Remove(g.transform);
        }

        // Instantiate: children copied, components copied field by field, and fields that point
        // inside the original pointed at the copy.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var g in copy.Tree().ToList()) g.comps.ToList().ForEach(Wake);
            return copy;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, layer = o.layer, active = o.active };
            map[o] = g;
            map[o.transform] = g.transform;
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localRotation = o.transform.localRotation;
            g.transform.up_ = parent;
            parent?.children.Add(g.transform);
            foreach (var c in o.comps.Skip(1))
            {
                var k = (Component)c.Clone();
                k.gameObject = g;
                k.awoken = k.enabledCalled = k.started = false;
                g.comps.Add(k);
                map[c] = k;
            }
            foreach (var ch in o.transform.children.ToList()) Copy(ch.gameObject, g.transform, map);
            return g;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                    else if (v is Object[] a)
                    {
                        var b = (Array)a.Clone();
                        for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is Object e && map.TryGetValue(e, out var m)) b.SetValue(m, i);
                        f.SetValue(c, b);
                    }
                }
        }
    }
}
