// Stand-in for the Unity engine's player loop: the frame loop, messages, coroutines, the main-thread
// SynchronizationContext and [RuntimeInitializeOnLoadMethod]. Not Unity: a host program drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameSeconds = 1f / 60f;

        /// <summary>Raised at the very start of every frame, before Start and Update.</summary>
        public static event Action EarlyUpdate;

        /// <summary>Raised by Reset, so that the stand-ins can clear their own global state.</summary>
        public static event Action Resetting;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        static readonly MainThreadContext context = new MainThreadContext();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool initialized;

        public static void Initialize()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            if (initialized) { return; }
            initialized = true;
            Assembly.Load("Assembly-CSharp");
            var stubs = typeof(EngineLoop).Assembly;
            var methods = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == stubs || a.GetReferencedAssemblies().Any(n => n.Name == stubs.GetName().Name))
                .SelectMany(a => a.GetTypes())
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null);
            // Every RuntimeInitializeOnLoadMethod method runs here once, on the first Initialize
            // call, whatever load type its attribute names; Unity instead runs each at the stage
            // its RuntimeInitializeLoadType picks, such as before or after the first scene loads.
            foreach (var m in methods) { m.Invoke(null, null); }
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) { Step(); }
        }

        public static void Step()
        {
            Initialize();
            Time.Advance();
            Guard(() => EarlyUpdate?.Invoke());
            foreach (var mb in behaviours.ToArray())
            {
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Invoke(mb, "Start");
                }
            }
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            DestroyPending();
            context.Drain();
        }

        public static void Reset()
        {
            Guard(() => Resetting?.Invoke());
            foreach (var g in scene.ToArray()) { MarkDestroyed(g); }
            scene.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            Resources.registry.Clear();
            context.Clear();
            Time.Restart();
        }

        static void Broadcast(string message)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.started && mb.isActiveAndEnabled) { Invoke(mb, message); }
            }
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Invoke(MonoBehaviour target, string message)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == 0);
                }
                messages[key] = method;
            }
            if (method == null) { return; }
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Invoke(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed) { Invoke(mb, "OnEnable"); }
        }

        internal static void PropagateActivation(GameObject root, bool active)
        {
            foreach (var mb in root.components.OfType<MonoBehaviour>().ToArray())
            {
                if (active) { Activate(mb); }
                else
                {
                    coroutines.RemoveAll(c => c.owner == mb);
                    if (mb.enabled && mb.awoken) { Invoke(mb, "OnDisable"); }
                }
            }
            foreach (var child in root.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) { PropagateActivation(child.gameObject, active); }
            }
        }

        static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                var g = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (g.destroyed) { continue; }
                foreach (var t in g.transform.SelfAndDescendants())
                {
                    foreach (var c in t.gameObject.components.OfType<MonoBehaviour>().ToArray()) { Retire(c); }
                }
                g.transform.parent?.children.Remove(g.transform);
                MarkDestroyed(g);
            }
        }

        static void Retire(MonoBehaviour mb)
        {
            coroutines.RemoveAll(c => c.owner == mb);
            if (mb.isActiveAndEnabled && mb.awoken) { Invoke(mb, "OnDisable"); }
            if (mb.awoken) { Invoke(mb, "OnDestroy"); }
        }

        static void MarkDestroyed(GameObject g)
        {
            foreach (var t in g.transform.SelfAndDescendants().ToArray())
            {
                scene.Remove(t.gameObject);
                foreach (var c in t.gameObject.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) { behaviours.Remove(mb); }
                }
                t.gameObject.destroyed = true;
            }
        }

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (!coroutines.Contains(co)) { continue; }
                if (co.IsWaiting()) { continue; }
                Advance(co);
            }
        }

        // Runs the coroutine up to its next yield.
        static void Advance(Coroutine co)
        {
            try
            {
                if (co.routine.MoveNext())
                {
                    co.Wait(co.routine.Current);
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            co.finished = true;
            coroutines.Remove(co);
            co.onFinished?.Invoke();
        }
        #endregion

        /// <summary>Runs async continuations inside the frame loop, on the main thread.</summary>
        sealed class MainThreadContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) { queue.Enqueue((d, state)); }

            public override SynchronizationContext CreateCopy() { return this; }

            public void Drain()
            {
                for (int n = queue.Count; n > 0 && queue.TryDequeue(out var item); n--)
                {
                    Guard(() => item.Item1(item.Item2));
                }
            }

            public void Clear() { queue.Clear(); }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool finished;
        internal Action onFinished;
        object waitingFor;
        float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Wait(object instruction)
        {
            waitingFor = instruction;
            if (instruction is WaitForSeconds w) { resumeTime = Time.time + w.seconds; }
        }

        internal bool IsWaiting()
        {
            switch (waitingFor)
            {
                // Only a WaitForSeconds or an AsyncOperation holds a coroutine back; any other
                // yielded value, a nested Coroutine included, lets it go on at the next frame,
                // whereas Unity waits for a yielded Coroutine to finish.
                case WaitForSeconds _: return Time.time < resumeTime;
                case AsyncOperation op: return !op.isDone;
                default: return false;
            }
        }
    }

    public static class CoroutineAwaitExtensions
    {
        /// <summary>Awaiting an IEnumerator runs it as a coroutine; the await goes on when it ends.</summary>
        public static TaskAwaiter GetAwaiter(this IEnumerator routine)
        {
            var done = new TaskCompletionSource<bool>();
            var co = EngineLoop.StartCoroutine(null, routine);
            if (co.finished) { done.SetResult(true); }
            else { co.onFinished = () => done.SetResult(true); }
            return ((Task)done.Task).GetAwaiter();
        }
    }
}
