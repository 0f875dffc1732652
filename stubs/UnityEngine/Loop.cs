// Stand-in for the Unity engine's player loop (UnityEngine: Time, coroutines and yield
// instructions, messages such as Awake, Start, Update and FixedUpdate, Invoke, Destroy, scene
// switches) and, as Engine, the few calls through which a host program stands in for the editor:
// registering scene builders, making prefabs and running frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixedStep;
        internal static float frameDelta = 1f / 60f;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;
        /// <summary>
        /// Time.time, like frameCount above, is a plain field that any code may write, whereas
        /// Unity exposes both as read-only properties. Frame adds one step to each per frame, and
        /// Engine.Reset sets both back to zero.
        /// </summary>
        public static float time;
        /// <summary>1/60 s times timeScale; inside FixedUpdate, the fixed step.</summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int yieldFrame;
        internal float resumeTime;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        bool allowActivation = true;
        internal Action onActivate;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get { return allowActivation; } set { allowActivation = value; } }
    }

    /// <summary>What the host program uses to run the game as the engine would.</summary>
    public static class Engine
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Exceptions thrown by the game's scripts, which the loop logs and survives.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>Turns a built object into a prefab: it stays out of the scene and is only copied.</summary>
        public static GameObject Prefab(GameObject go) { go.isAsset = true; return go; }

        /// <summary>Loads a scene at once: the old one goes, the builder runs, then the deferred Awakes.</summary>
        public static void LoadScene(string name) { Loop.SwitchScene(name); }

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) Loop.Frame(); }

        /// <summary>Destroys every object and sets the clock, input and scenes back to a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in new List<GameObject>(Loop.allObjects))
                if (go.transform.parent == null) Loop.DestroyNow(go);
            Loop.Clear();
            scenes.Clear();
            Exceptions.Clear();
            SceneManager.active = new Scene();
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.frameCount = 0;
            Time.time = 0;
            Input.Clear();
        }
    }

    static class Loop
    {
        internal static readonly List<GameObject> allObjects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Component> deferredAwake = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Action>> scheduled = new List<KeyValuePair<float, Action>>();
        internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static float fixedAccumulator;

        internal static void Clear()
        {
            allObjects.Clear(); pendingDestroy.Clear(); deferredAwake.Clear(); coroutines.Clear();
            scheduled.Clear(); pendingLoads.Clear(); building = false; fixedAccumulator = 0;
            Physics.touching.Clear();
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in allObjects.ToArray()) if (go.inScene) yield return go;
        }

        static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (GameObject go in allObjects.ToArray())
            {
                if (!go.inScene || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) if (c is T && !c.destroyed) yield return (T)c;
            }
        }
        internal static List<T> LiveList<T>() where T : Component { return new List<T>(Live<T>()); }

        static MethodInfo Method(Type type, string name)
        {
            var key = (type, name);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == name && !candidate.IsAbstract) { m = candidate; break; }
                methods[key] = m;
            }
            return m;
        }

        /// <summary>Calls a script's message method, if it has one; a throw is logged and survived.</summary>
        internal static void Send(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
        }

        internal static void Fail(Exception e)
        {
            Engine.Exceptions.Add(e);
            Debug.LogException(e);
        }

        static void Awaken(Component c)
        {
            if (c.awoken || c.destroyed) return;
            if (building) { if (!deferredAwake.Contains(c)) deferredAwake.Add(c); return; }
            c.awoken = true;
            Send(c, "Awake");
            if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed) Send(c, "OnEnable");
        }

        internal static void Activate(Component c)
        {
            if (c.owner.inScene && c.owner.activeInHierarchy) Awaken(c);
        }

        static void ActivateTree(GameObject go)
        {
            if (!go.activeSelf) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!c.awoken) Awaken(c);
                else if (c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToArray()) ActivateTree(child.gameObject);
        }

        static void DeactivateTree(GameObject go, bool alsoSelf)
        {
            if (!go.activeSelf && !alsoSelf) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken && c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
                if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
            }
            foreach (Transform child in go.transform.children.ToArray()) DeactivateTree(child.gameObject, false);
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (!go.inScene) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) ActivateTree(go);
            else if (wasActive && !now) DeactivateTree(go, true);
        }

        internal static void Instantiated(GameObject root)
        {
            if (root.inScene && root.activeInHierarchy) ActivateTree(root);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) DeactivateTree(go, true);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                return;
            }
            Component c = (Component)obj;
            // Destroying a Transform quietly does nothing and logs nothing here, while Unity
            // refuses it with an error message.
            if (c is Transform) return;
            if (c.awoken && c is Behaviour && ((Behaviour)c).enabled && c.owner.activeInHierarchy) Send(c, "OnDisable");
            if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
            c.destroyed = true;
            c.owner.components.Remove(c);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components) { if (c.awoken) Send(c, "OnDestroy"); c.destroyed = true; }
            go.destroyed = true;
            allObjects.Remove(go);
        }

        // ---- coroutines, Invoke and timed destroys ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Fail(e); more = false; }
            if (!more) { co.done = true; return; }
            object y = co.routine.Current;
            co.yieldFrame = Time.frameCount;
            co.wait = y;
            if (y is WaitForSeconds) co.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
            else if (y is IEnumerator) co.wait = StartCoroutine(co.owner, (IEnumerator)y);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeTime;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return Time.frameCount > co.yieldFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Schedule(float delay, Action action)
        {
            scheduled.Add(new KeyValuePair<float, Action>(Time.time + delay, action));
        }

        static void RunScheduled()
        {
            foreach (KeyValuePair<float, Action> item in scheduled.ToArray())
            {
                if (Time.time < item.Key) continue;
                scheduled.Remove(item);
                try { item.Value(); } catch (Exception e) { Fail(e); }
            }
        }

        // ---- the frame ----
        static void Each(string message, bool onlyStarted)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (!b.enabled || !b.awoken || (onlyStarted && !b.started) || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                Send(b, message);
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.started || !b.awoken || !b.enabled || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Send(b, "Start");
            }
        }

        internal static void Frame()
        {
            Time.frameCount++;
            // Each frame lasts exactly 1/60 s times timeScale, whatever the real elapsed time,
            // unlike Unity, whose frame time follows the clock. With timeScale 0.5, for example,
            // Time.time grows by about 0.00833 per frame.
            Time.frameDelta = (1f / 60f) * Time.timeScale;
            Time.time += Time.frameDelta;
            Input.NextFrame();

            RunStarts();
            fixedAccumulator += Time.frameDelta;
            int steps = 0;
            // Unity bounds this catch-up through Time.maximumDeltaTime; here at most 200 fixed
            // steps run in one frame, and when that limit is hit the rest of the backlog is thrown
            // away. With the defaults (1/60 s per frame against 0.02 s per step), about five steps
            // run every six frames, so roughly one frame in six runs no FixedUpdate at all.
            while (fixedAccumulator >= Time.fixedDeltaTime && steps < 200)
            {
                float step = Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Each("FixedUpdate", true);
                Physics.Step(step);
                Time.inFixedStep = false;
                fixedAccumulator -= step;
                steps++;
            }
            if (steps == 200) fixedAccumulator = 0;
            RunStarts();
            Each("Update", true);
            RunScheduled();
            RunCoroutines(false);
            foreach (Animation a in Live<Animation>()) a.Advance(Time.frameDelta);
            Each("LateUpdate", true);
            RunCoroutines(true);

            foreach (Object obj in pendingDestroy.ToArray()) DestroyNow(obj);
            pendingDestroy.Clear();
            foreach (AsyncOperation op in pendingLoads.ToArray())
            {
                if (!op.allowSceneActivation) continue;
                pendingLoads.Remove(op);
                op.onActivate();
                // Progress stays wherever it was until activation is allowed and then jumps to 1.
                // In Unity, a load held back by allowSceneActivation reports 0.9 while it waits,
                // so code polling for 0.9 never sees it here.
                op.progress = 1f;
                op.isDone = true;
            }
        }

        internal static void SwitchScene(string name)
        {
            Action builder;
            if (!Engine.scenes.TryGetValue(name, out builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in allObjects.ToArray())
                if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            SceneManager.active = new Scene(name);
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (Component c in deferredAwake.ToArray())
                if (c.owner.inScene && c.owner.activeInHierarchy) Awaken(c);
            deferredAwake.Clear();
        }
    }
}
