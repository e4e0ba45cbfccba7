// Stand-in for the Unity engine's player loop. A host program calls EngineHost.Tick once a frame: it runs Start, Update,
// LateUpdate, coroutines, delayed calls and end-of-frame work, as Unity does. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class EngineHost {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly List<Coroutine> running = new List<Coroutine>();
        private static readonly List<(float at, Action action)> timers = new List<(float, Action)>();
        private static List<Action> endOfFrame = new List<Action>();
        /// <summary>The project's script execution order (a Unity project setting, set by the host): a script type's order,
        /// 0 when not listed; within a frame, Start, Update and the other messages reach lower orders first.</summary>
        public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

        /// <summary>Calls a message method (Awake, Update, OnApplicationPause, ...) on a component if it declares one.</summary>
        public static bool Send(Component c, string message, object arg = null) {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m)) {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
                methods[(type, message)] = m;
            }
            if (m == null) return false;
            object result;
            // As in Unity, an exception in one behaviour's message is logged and the frame goes on.
            try { result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
            if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            return true;
        }

        internal static void Awaken(Component c) {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Send(c, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        internal static void Start(Coroutine c) { if (c.MoveNext()) running.Add(c); }
        internal static void After(float seconds, Action action) { timers.Add((Time.time + seconds, action)); }
        internal static void EndOfFrame(Action action) { endOfFrame.Add(action); }
        /// <summary>Polls a pending operation (a download, a file read) at the start of each frame until it reports done.</summary>
        internal static void Poll(Func<bool> done) { pending.Add(done); }
        private static readonly List<Func<bool>> pending = new List<Func<bool>>();

        /// <summary>One frame: advances Time by deltaTime, then Start, Update, coroutines, LateUpdate, end of frame.</summary>
        public static void Tick(float deltaTime) {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            foreach (Func<bool> p in pending.ToList()) if (p()) pending.Remove(p);
            List<MonoBehaviour> live = GameObject.All.ToList().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken)
                .OrderBy(b => ExecutionOrder.TryGetValue(b.GetType(), out int order) ? order : 0).ToList();
            foreach (MonoBehaviour b in live) if (!b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in live) if (!b.destroyed && b.started) Send(b, "FixedUpdate");
            foreach (MonoBehaviour b in live) if (!b.destroyed && b.started) Send(b, "Update");
            foreach ((float at, Action action) in timers.Where(t => t.at <= Time.time).ToList()) { timers.Remove((at, action)); action(); }
            foreach (Coroutine c in running.ToList()) {
                if (c.done || c.owner.destroyed) { running.Remove(c); continue; }
                if (!c.owner.gameObject.activeInHierarchy || c.waitsForEndOfFrame) continue;
                if (!c.MoveNext()) running.Remove(c);
            }
            foreach (MonoBehaviour b in live) if (!b.destroyed && b.started) Send(b, "LateUpdate");
            foreach (Coroutine c in running.Where(c => c.waitsForEndOfFrame).ToList()) { c.waitsForEndOfFrame = false; if (!c.MoveNext()) running.Remove(c); }
            List<Action> work = endOfFrame; endOfFrame = new List<Action>();
            foreach (Action a in work) a();
        }

        /// <summary>Sends a message to every live MonoBehaviour (OnApplicationPause, OnApplicationFocus, OnApplicationQuit).</summary>
        public static void Broadcast(string message, object arg = null) {
            foreach (MonoBehaviour b in GameObject.All.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList())
                if (!b.destroyed) Send(b, message, arg);
            // As Unity does, the prefs reach the disk when the app pauses and when it quits.
            if (message == "OnApplicationQuit" || message == "OnApplicationPause" && Equals(arg, true)) PlayerPrefs.Save();
        }

        /// <summary>Runs frames until the condition holds or the frame budget is spent; true when it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 10000, float deltaTime = 1f / 30f) {
            // While downloads are pending each frame also waits a millisecond of real time, so they can finish.
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Tick(deltaTime); if (pending.Count > 0) System.Threading.Thread.Sleep(1); }
            return condition();
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : CustomYieldInstruction {
        private readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
    public abstract class CustomYieldInstruction : IEnumerator {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction { private readonly Func<bool> p; public WaitUntil(Func<bool> predicate) { p = predicate; } public override bool keepWaiting { get { return !p(); } } }
    public sealed class WaitWhile : CustomYieldInstruction { private readonly Func<bool> p; public WaitWhile(Func<bool> predicate) { p = predicate; } public override bool keepWaiting { get { return p(); } } }

    public class AsyncOperation : YieldInstruction {
        public bool isDone { get; internal set; } = true;
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; completed?.Invoke(this); }
    }

    /// <summary>A running coroutine: a stack of enumerators, resumed once a frame (or when what it yielded is done).</summary>
    public sealed class Coroutine : YieldInstruction {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private float waitUntil;
        private object waitingOn;
        internal bool done, waitsForEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; stack.Push(routine); }
        internal void Stop() { done = true; }

        internal bool MoveNext() {
            if (done) return false;
            if (Time.time < waitUntil) return true;
            if (waitingOn is Coroutine inner && !inner.done) return true;
            if (waitingOn is AsyncOperation op && !op.isDone) return true;
            waitingOn = null;
            while (stack.Count > 0) {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return false; }
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                switch (y) {
                    case WaitForSeconds w: waitUntil = Time.time + w.seconds; return true;
                    case WaitForEndOfFrame _: waitsForEndOfFrame = true; return true;
                    case Coroutine c: waitingOn = c; return true;
                    case AsyncOperation a: waitingOn = a; return true;
                    case IEnumerator e: stack.Push(e); if (e is CustomYieldInstruction) return true; continue;
                    default: return true;
                }
            }
            done = true;
            return false;
        }
    }
}
