// Stand-in for the Unity engine's player loop: the one scene's objects, message methods found by
// name (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy...), coroutines, Invoke
// timers and destruction at the end of a frame. The host program (the Player, or a test) calls
// Host.Frame once per frame; each frame advances Time by a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Seconds that one frame advances Time.time.</summary>
        public static float FrameStep = 1f / 60f;

        /// <summary>The Assets folder (Application.dataPath). Default: the nearest "Assets" folder above the working directory.</summary>
        public static string DataPath = FindAssets();

        /// <summary>Where PlayerPrefs and saved files go (Application.persistentDataPath).</summary>
        public static string PersistentDataPath = Path.GetFullPath("PersistentData");

        /// <summary>What Application.internetReachability answers.</summary>
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Runs after the behaviours' Update and the coroutines of each frame (tweens, agents of other libraries).</summary>
        internal static event Action Tick;

        internal static int assetMode, suspendAwake;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        static string FindAssets()
        {
            for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets"))) return Path.Combine(d.FullName, "Assets");
            return Path.GetFullPath("Assets");
        }

        internal static IEnumerable<GameObject> SceneObjects { get { return objects.Where(o => !o.destroyed).ToArray(); } }

        /// <summary>The scene's root objects, in creation order.</summary>
        public static GameObject[] Roots { get { return objects.Where(o => !o.destroyed && o.transform.parent == null).ToArray(); } }

        /// <summary>The host presses a key: Input.GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        /// <summary>Runs frames until the given seconds of game time have passed.</summary>
        public static void Wait(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-5f) Frame();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Runs one frame: Start, Update, Invoke timers, coroutines, Tick, LateUpdate, then the frame's destructions.</summary>
        public static void Frame()
        {
            // Time moves by the fixed FrameStep each frame, not by real elapsed time as in Unity.
            // Frame never sends FixedUpdate or OnGUI, both of which Unity's player loop calls.
            Time.Advance(FrameStep);
            keysDown.Clear();
            keysDown.UnionWith(pressed);
            Input.BeginFrame();
            pressed.Clear();

            Behaviour[] snapshot = behaviours.ToArray();
            foreach (Behaviour b in snapshot)
            {
                if (b.destroyed || b.started || !b.awoken || !b.isActiveAndEnabled) continue;
                b.started = true;
                Call(b, "Start", new object[0]);
            }
            foreach (Behaviour b in snapshot)
                if (!b.destroyed && b.started && b.isActiveAndEnabled) Call(b, "Update", new object[0]);

            RunInvokes();
            RunCoroutines(false);
            Tick?.Invoke();
            foreach (Behaviour b in snapshot)
                if (!b.destroyed && b.started && b.isActiveAndEnabled) Call(b, "LateUpdate", new object[0]);
            // Coroutines waiting on WaitForEndOfFrame resume here, right after LateUpdate. Unity
            // resumes them after the frame is rendered, but nothing is rendered in this stub.
            RunCoroutines(true);
            RunDestroys();
        }

        /// <summary>Sends a message to every behaviour of the scene (OnApplicationPause, OnApplicationQuit).</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.destroyed && b.isActiveAndEnabled) Call(b, message, args);
        }

        /// <summary>The player quits: OnApplicationQuit is sent to every behaviour and PlayerPrefs are written.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Destroys every object and timer and sets the clock to zero (a fresh player, for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) g.destroyed = true;
            foreach (Behaviour b in behaviours) b.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            pressed.Clear();
            keysDown.Clear();
            Purchasing.BillingStore.approved = 0;
            Tick = null;
            ResetHooks?.Invoke();
            Time.Reset();
        }

        /// <summary>Other stand-in libraries clear their own state here on Reset.</summary>
        internal static event Action ResetHooks;

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Added(Component c)
        {
            var b = c as Behaviour;
            if (b != null) behaviours.Add(b);
            if (suspendAwake == 0 && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            var b = c as Behaviour;
            if (b == null || b.awoken || b.destroyed) return;
            b.awoken = true;
            Call(b, "Awake", new object[0]);
            if (b.isActiveAndEnabled) Call(b, "OnEnable", new object[0]);
        }

        internal static void AwakeTree(GameObject root)
        {
            if (!root.activeInHierarchy) return;
            foreach (Component c in root.components.ToArray()) Wake(c);
            foreach (Transform child in root.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static List<Behaviour> ActiveBehaviours(GameObject go)
        {
            return go.GetComponentsInChildren<Behaviour>(true).Where(b => b.awoken && b.isActiveAndEnabled).ToList();
        }

        internal static void ActivationChanged(GameObject go, List<Behaviour> before)
        {
            if (go.isAsset) return;
            foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true))
            {
                if (!b.awoken) continue;
                bool now = b.isActiveAndEnabled;
                if (before.Contains(b) && !now)
                {
                    StopCoroutines(b, c => true);
                    Call(b, "OnDisable", new object[0]);
                }
                else if (!before.Contains(b) && now) Call(b, "OnEnable", new object[0]);
            }
            AwakeTree(go);
        }

        internal static void ParentChanged(GameObject go)
        {
            if (go != null && !go.isAsset && suspendAwake == 0) AwakeTree(go);
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount = -1)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && (argCount < 0 || x.GetParameters().Length == argCount));
            methods[key] = m;
            return m;
        }

        /// <summary>Calls a message method by name if the component has one; exceptions are logged as Unity does.</summary>
        internal static bool Call(Component c, string name, object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            if (m == null && args.Length > 0) m = FindMethod(c.GetType(), name, 0);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? new object[0] : ConvertArgs(m, args));
                var routine = result as IEnumerator;
                var mb = c as MonoBehaviour;
                if (routine != null && mb != null && name == "Start") StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        static object[] ConvertArgs(MethodInfo m, object[] args)
        {
            ParameterInfo[] ps = m.GetParameters();
            var result = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                object a = i < args.Length ? args[i] : null;
                Type pt = ps[i].ParameterType;
                if (a is string && pt != typeof(string) && pt != typeof(object))
                    a = pt.IsEnum ? Enum.Parse(pt, (string)a) : Convert.ChangeType(a, pt, System.Globalization.CultureInfo.InvariantCulture);
                result[i] = a;
            }
            return result;
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            var due = destroyQueue.Where(p => p.Value <= Time.time + 1e-5f).ToList();
            destroyQueue.RemoveAll(due.Contains);
            foreach (var p in due) if (Object.Alive(p.Key)) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            var comp = obj as Component;
            if (comp != null) { DestroyComponent(comp); comp.gameObject.components.Remove(comp); return; }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            var b = c as Behaviour;
            if (b != null)
            {
                if (b.awoken && b.isActiveAndEnabled) Call(b, "OnDisable", new object[0]);
                if (b.awoken) Call(b, "OnDestroy", new object[0]);
                StopCoroutines(b, x => true);
                CancelInvoke(b as MonoBehaviour, null);
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            var co = new Coroutine(owner, routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Behaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToArray())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (co.waitEndOfFrame != endOfFrame || !co.Ready()) continue;
                Step(co);
            }
        }

        static void Step(Coroutine co)
        {
            co.ClearWait();
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.stack.Clear();
                    break;
                }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                var nested = y as IEnumerator;
                if (nested != null) { co.stack.Push(nested); continue; }
                co.SetWait(y);
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        // ---- Invoke ----

        class InvokeTimer
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeTimer { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeTimer t in invokes.ToArray())
            {
                if (!invokes.Contains(t) || t.due > Time.time + 1e-5f) continue;
                if (t.owner.destroyed) { invokes.Remove(t); continue; }
                if (t.repeat > 0f) t.due += t.repeat; else invokes.Remove(t);
                if (t.owner.gameObject.activeInHierarchy) Call(t.owner, t.method, new object[0]);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, waitEndOfFrame;
        float wakeTime;
        Coroutine waitFor;
        AsyncOperation waitOp;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void ClearWait() { wakeTime = 0f; waitFor = null; waitOp = null; waitEndOfFrame = false; }

        internal void SetWait(object y)
        {
            var ws = y as WaitForSeconds;
            if (ws != null) wakeTime = Time.time + ws.seconds;
            else if (y is WaitForEndOfFrame) waitEndOfFrame = true;
            else if (y is Coroutine) waitFor = (Coroutine)y;
            else if (y is AsyncOperation) waitOp = (AsyncOperation)y;
            else wakeTime = Time.time + 1e-4f;
        }

        internal bool Ready()
        {
            if (waitFor != null) return waitFor.done;
            if (waitOp != null) return waitOp.isDone;
            return Time.time + 1e-5f >= wakeTime;
        }
    }
}
