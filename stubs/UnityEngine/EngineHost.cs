// Stand-in for the Unity player loop (engine not available here): the one extra class that does what Unity
// has no scripting API for (step a frame, register a scene layout, reset, feed input). Only host/ and tests/
// call its public members; the rest is the loop: live objects, messages by reflection, coroutines,
// Invoke, deferred destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string DataRoot { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin",
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(AppContext.BaseDirectory))).Substring(0, 12));
        public static event Action Resetting;
        public static event Action Updating;
        public static List<string> Log { get; } = new List<string>();
        public static bool EchoLog { get; set; }
        public static bool QuitRequested { get; internal set; }
        public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static IEnumerable<GameObject> RootObjects =>
            objects.Where(o => !o.destroyed && o.transform.parentT is null && !o.assetRoot).ToList();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static int suspend, frame;
        internal static string sceneName = "";
        static bool inFrame, loading;
        static readonly List<Component> pending = new List<Component>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> sceneOps = new List<AsyncOperation>();
        static string pendingScene;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static GameObject CreatePrefab(string name) => new GameObject(name) { assetRoot = true };

        public static void Step(float dt = 1f / 30f)
        {
            inFrame = true;
            try
            {
                frame++;
                // Time moves by the dt handed to Step and scaled by timeScale, not by real time as
                // in Unity; unscaledTime takes the plain dt.
                Time.deltaTime = dt * Time.timeScale;
                Time.time += Time.deltaTime;
                Time.unscaledTime += dt;
                Input.NextFrame();
                Flush();
                foreach (var c in comps.ToArray())
                    if (c.live && !c.started) { c.started = true; Send(c, "Start"); }
                // FixedUpdate runs exactly once per Step, with that Step's deltaTime, just before
                // Update; Unity runs it zero or more times per frame on its fixed timestep.
                Each("FixedUpdate");
                Each("Update");
                foreach (var h in Updating?.GetInvocationList() ?? new Delegate[0])
                    try { ((Action)h)(); } catch (Exception e) { LogException(e); }
                RunCoroutines();
                RunInvokes();
                Each("LateUpdate");
                foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
                if (pendingScene != null)
                {
                    var (s, ops) = (pendingScene, sceneOps.ToArray());
                    pendingScene = null;
                    sceneOps.Clear();
                    LoadNow(s);
                    // Every waiting load operation is marked done as soon as the scene is built at
                    // the end of the frame it was asked for in; in Unity, an asynchronous load
                    // completes over later frames.
                    foreach (var op in ops) op.done = true;
                }
                objects.RemoveAll(o => o.destroyed);
                comps.RemoveAll(c => c.destroyed);
            }
            finally { inFrame = false; }
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (int i = (int)Math.Ceiling(seconds / dt - 1e-3); i > 0; i--) Step(dt);
        }

        public static void PressKey(KeyCode key) => Input.pressed.Add(key);
        public static void TouchDown(Vector2 position) { Input.pendingDown = true; Input.touchPos = position; }
        public static void TouchUp() => Input.pendingUp = true;

        public static void Reset()
        {
            foreach (var o in objects.ToArray()) if (o.transform.parentT is null) DestroyNow(o);
            objects.Clear(); comps.Clear(); pending.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); sceneOps.Clear();
            suspend = 0; frame = 0; pendingScene = null; sceneName = ""; inFrame = loading = false;
            Time.Reset(); Input.Reset(); PlayerPrefs.Clear(); Resources.cache.Clear();
            QuitRequested = false;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            lock (Log) Log.Clear();
            Resetting?.Invoke();
        }

        internal static void AddLog(string line)
        {
            lock (Log) Log.Add(line);
            if (EchoLog) Console.WriteLine(line);
        }

        // The script's frames only: the reflection call frames below them are left out.
        internal static void LogException(Exception e) => AddLog($"Error: {e.GetType().Name}: {e.Message}\n" + string.Join("\n",
            (e.StackTrace ?? "").Split('\n').TakeWhile(l => !l.Contains("System.Reflection.") && !l.Contains("InvokeStub_")).Select(l => l.TrimEnd())));

        internal static void Quit()
        {
            QuitRequested = true;
            foreach (var c in comps.ToArray()) if (c.live) Send(c, "OnApplicationQuit");
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
            return methods[(type, name, argc)] = m;
        }

        internal static bool Send(Component c, string name, object[] args = null)
        {
            var m = FindMethod(c.GetType(), name, args?.Length ?? 0);
            if (m == null) return false;
            Call(c, m, args);
            return true;
        }

        static void Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                // Any message whose method returns an IEnumerator is started here as a coroutine
                // of its component, Update and LateUpdate included; Unity allows this only for
                // some messages, such as Start.
                if (m.Invoke(c, args) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (Exception e) { LogException(e); }
        }

        internal static bool SendMessage(Component c, string name, object value)
        {
            if (value != null)
            {
                var m = FindMethod(c.GetType(), name, 1);
                if (m != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) { Call(c, m, new[] { value }); return true; }
            }
            return Send(c, name);
        }

        static void Each(string name)
        {
            foreach (var c in comps.ToArray()) if (c.live && c.started) Send(c, name);
        }

        // Brings a component's Awake/OnEnable/OnDisable state in line with its object; Awake and OnEnable wait
        // while a scene builds or Instantiate copies.
        internal static void Refresh(Component c)
        {
            if (c.destroyed || c is Transform) return;
            bool alive = c.go.Alive;
            bool want = alive && (!(c is Behaviour b) || b.on);
            if (suspend > 0 && (alive && !c.awoken || want && !c.live))
            {
                if (!c.queued) { c.queued = true; pending.Add(c); }
                return;
            }
            if (alive && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (c.destroyed) return;
                alive = c.go.Alive;
                want = alive && (!(c is Behaviour b2) || b2.on);
            }
            if (want && !c.live) { c.live = true; Send(c, "OnEnable"); }
            else if (!want && c.live) { c.live = false; Send(c, "OnDisable"); }
            if (!alive && c is MonoBehaviour mb) StopCoroutines(r => r.owner == mb);
        }

        internal static void RefreshTree(GameObject go)
        {
            var list = new List<Component>();
            void Walk(Transform t) { list.AddRange(t.gameObject.components); foreach (var ch in t.children) Walk(ch); }
            Walk(go.transform);
            foreach (var c in list) Refresh(c);
        }

        internal static void Flush()
        {
            while (suspend == 0 && pending.Count > 0)
            {
                var list = pending.ToArray();
                pending.Clear();
                foreach (var c in list) { c.queued = false; Refresh(c); }
            }
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.go.Alive)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            routines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) { co.done = true; LogException(e); return; }
            var y = co.routine.Current;
            co.wait = y;
            if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            else if (y is IEnumerator inner) co.wait = StartCoroutine(co.owner, inner);
        }

        static bool Ready(Coroutine co) => co.wait switch
        {
            WaitForSeconds _ => Time.time >= co.resumeAt,
            Coroutine inner => inner.done,
            AsyncOperation op => op.isDone,
            WWW www => www.isDone,
            _ => true,
        };

        static void RunCoroutines()
        {
            foreach (var co in routines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed) co.done = true;
                else if (Ready(co)) Advance(co);
            }
            routines.RemoveAll(co => co.done);
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var co in routines) if (match(co)) co.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));

        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner.destroyed) continue;
                if (!Send(inv.owner, inv.method))
                    Debug.LogError($"Trying to Invoke method: {inv.owner.GetType().Name}.{inv.method} couldn't be called.");
            }
        }

        // ---- destroy and scenes ----

        internal static void ScheduleDestroy(Object obj, float delay) => destroys.Add((obj, Time.time + delay));

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            var list = new List<Component>();
            var gos = new List<GameObject>();
            if (o is GameObject go)
            {
                void Walk(Transform t) { gos.Add(t.gameObject); list.AddRange(t.gameObject.components); foreach (var ch in t.children) Walk(ch); }
                Walk(go.transform);
            }
            else if (o is Component comp) list.Add(comp);
            else { o.destroyed = true; return; }
            foreach (var c in list) if (c.live) { c.live = false; Send(c, "OnDisable"); }
            foreach (var c in list) if (c.awoken && !(c is Transform)) Send(c, "OnDestroy");
            foreach (var c in list) c.destroyed = true;
            if (o is Component one) one.go.components.Remove(one);
            foreach (var g in gos) g.destroyed = true;
            if (o is GameObject gone) gone.transform.parentT?.children.Remove(gone.transform);
            StopCoroutines(co => co.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        // Called by SceneManager: during a frame the load waits for the frame's end (as Unity loads on the next frame).
        internal static void LoadScene(string name, AsyncOperation op)
        {
            if (op != null) sceneOps.Add(op);
            // A synchronous load asked for outside a Step and outside another load runs at once
            // here, so the new scene exists when LoadScene returns; Unity finishes even a
            // synchronous LoadScene only on the next frame.
            if (inFrame || loading || op != null) pendingScene = name;
            else LoadNow(name);
        }

        static void LoadNow(string name)
        {
            foreach (var o in objects.ToArray())
                if (!o.destroyed && o.transform.parentT is null && !o.keep && !o.assetRoot) DestroyNow(o);
            sceneName = name;
            if (!scenes.TryGetValue(name, out var build))
                AddLog($"Warning: scene '{name}' is not registered; loading an empty scene.");
            suspend++;
            loading = true;
            try { build?.Invoke(); }
            catch (Exception e) { LogException(e); }
            finally { suspend--; }
            try { Flush(); }
            finally { loading = false; }
        }
    }
}
