// The Unity stand-in's player loop: one frame loop with a fixed delta time, a single-thread
// SynchronizationContext whose posts run in that loop, end-of-frame destruction and the scene map.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    public static class Runtime
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> toDestroy = new List<Object>();
        public static GameObject[] rootObjects => roots.ToArray();
        public static FrameContext context { get; private set; }
        public static bool quitRequested { get; internal set; }
        public static int frameCount { get; private set; }

        /// <summary>Makes the calling thread Unity's main thread, with a fresh, empty world.</summary>
        public static void install()
        {
            foreach (var root in roots.ToArray()) Lifecycle.destroyNow(root);
            roots.Clear();
            behaviours.Clear();
            toDestroy.Clear();
            Coroutines.clear();
            Scenes.clear();
            PlayerPrefs.reload();
            quitRequested = false;
            frameCount = 0;
            Time.time = 0;
            context = new FrameContext();
            SynchronizationContext.SetSynchronizationContext(context);
        }

        public static void runFrame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            Scenes.runPendingLoads();
            context.runPosted();
            foreach (var b in behaviours.ToArray())
            {
                if (b.destroyed || !b.isActiveAndEnabled) continue;
                if (!Lifecycle.isStarted(b)) Lifecycle.start(b);
            }
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.isActiveAndEnabled && Lifecycle.isStarted(b)) Lifecycle.call(b, "Update");
            Coroutines.step();
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.isActiveAndEnabled && Lifecycle.isStarted(b)) Lifecycle.call(b, "LateUpdate");
            context.runPosted();
            flushDestroyed();
        }

        /// <summary>Runs frames until the condition holds; false when maxFrames pass first.</summary>
        public static bool runUntil(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                runFrame();
            }
            return condition();
        }

        public static void runFrames(int count)
        {
            for (int i = 0; i < count && !quitRequested; i++) runFrame();
        }

        internal static void destroyLater(Object obj)
        {
            if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void flushDestroyed()
        {
            var list = toDestroy.ToArray();
            toDestroy.Clear();
            foreach (var obj in list) Lifecycle.destroyNow(obj);
        }
    }

    /// <summary>Posts queue up and run on the frame loop's thread, as Unity's context does.</summary>
    public class FrameContext : SynchronizationContext
    {
        readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
        readonly int mainThread = Environment.CurrentManagedThreadId;
        public bool hasPending { get { lock (queue) return queue.Count > 0; } }
        public override void Post(SendOrPostCallback d, object state)
        {
            lock (queue) queue.Enqueue((d, state));
        }
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Environment.CurrentManagedThreadId == mainThread) d(state);
            else
            {
                using var done = new ManualResetEventSlim();
                Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
        }
        public override SynchronizationContext CreateCopy() => this;
        internal void runPosted()
        {
            for (int i = 0; i < 10000; i++)
            {
                (SendOrPostCallback d, object state) item;
                lock (queue)
                {
                    if (queue.Count == 0) return;
                    item = queue.Dequeue();
                }
                try { item.d(item.state); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    /// <summary>What a scene file would hold: a scene name mapped to the root component Unity would find in it.</summary>
    public static class Scenes
    {
        static readonly Dictionary<string, (Type root, Action<Component> setup)> map = new Dictionary<string, (Type, Action<Component>)>();
        static readonly List<(string name, bool single, AsyncOperation op)> pending = new List<(string, bool, AsyncOperation)>();
        internal static readonly List<GameObject> loaded = new List<GameObject>();

        public static void register(string name, Type root, Action<Component> setup = null) => map[name] = (root, setup);
        /// <summary>
        /// Scene data the filling can't guess: the object of the owner type's field is at the path under the
        /// owner's object, reused if there, made where missing.
        /// </summary>
        public static void place(Type owner, string field, string path) => SceneFiller.places[(owner, field)] = path;
        /// <summary>As place, and the object there carries these components too (a prefab's scripts the field's type doesn't name).</summary>
        public static void place(Type owner, string field, string path, params Type[] components)
        {
            place(owner, field, path);
            SceneFiller.placedComponents[(owner, field)] = components;
        }
        /// <summary>As place, and the object there starts hidden, as the scene saved it.</summary>
        public static void placeHidden(Type owner, string field, string path)
        {
            place(owner, field, path);
            SceneFiller.hidden.Add((owner, field));
        }
        internal static void clear() { map.Clear(); pending.Clear(); loaded.Clear(); }

        internal static AsyncOperation loadAsync(string name, bool single)
        {
            if (!map.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not in the scene map.");
            var op = new AsyncOperation();
            pending.Add((name, single, op));
            return op;
        }

        internal static void runPendingLoads()
        {
            var list = pending.ToArray();
            pending.Clear();
            foreach (var (name, single, op) in list)
            {
                load(name, single);
                op.progress = 1;
                op.isDone = true;
            }
        }

        /// <summary>Loads a scene: the old scene's objects go, then the root is created, filled and woken.</summary>
        public static Component load(string name, bool single)
        {
            var (rootType, setup) = map[name];
            if (single)
            {
                foreach (var go in loaded.ToArray()) Lifecycle.destroyNow(go);
                loaded.Clear();
            }
            var root = new GameObject(rootType.Name);
            loaded.Add(root);
            var c = root.addComponentRaw(rootType);
            setup?.Invoke(c);
            SceneFiller.fillAndWake(c);
            return c;
        }
    }
}
