// The Unity stand-in's lifecycle calls: Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
// OnDestroy and OnTransformParentChanged, found by name (private too) and called as Unity calls them; and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityStandIn
{
    static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) break;
            }
            return methods[(type, name)] = m;
        }

        internal static object call(Component c, string name)
        {
            if (!(c is MonoBehaviour)) return null;
            var m = find(c.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static bool isStarted(Component c) => c.started;
        internal static void start(MonoBehaviour b)
        {
            b.started = true;
            if (call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
        }

        internal static void created(Component c)
        {
            if (c is MonoBehaviour b) Runtime.behaviours.Add(b);
            if (c.gameObject.activeInHierarchy) wake(c);
        }

        static void wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed) call(c, "OnEnable");
        }

        static void sleep(Component c)
        {
            if (c.awoken && c is Behaviour b && b.enabled) call(c, "OnDisable");
            if (c is MonoBehaviour mb) Coroutines.stopAll(mb);
        }

        internal static void activeChanged(GameObject go, bool nowActive)
        {
            foreach (var c in go.components.ToArray())
            {
                if (nowActive) wake(c); else sleep(c);
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) activeChanged(child.gameObject, nowActive);
        }

        /// <summary>OnTransformParentChanged on the moved object and its children, active and awake ones.</summary>
        internal static void parentChanged(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c.awoken) call(c, "OnTransformParentChanged");
            foreach (var child in go.transform.children.ToArray()) parentChanged(child.gameObject);
        }

        internal static void enabledChanged(Behaviour b)
        {
            if (b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken) { wake(b); return; }
            call(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void destroyNow(UnityEngine.Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) destroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) destroyComponent(c, go.activeInHierarchy);
                go.transform.parent?.children.Remove(go.transform);
                Runtime.roots.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { destroyNow(comp.gameObject); return; }
                destroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void destroyComponent(Component c, bool active)
        {
            if (active) sleep(c);
            if (c.awoken) call(c, "OnDestroy");
            if (c is MonoBehaviour b) { Coroutines.stopAll(b); Runtime.behaviours.Remove(b); }
            c.destroyed = true;
        }
    }

    static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        internal static void clear() => running.Clear();

        internal static Coroutine start(MonoBehaviour owner, IEnumerator routine)
        {
            // The routine starts whatever the owner's state; Unity instead logs an error and
            // starts nothing when the owner's GameObject is inactive.
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            running.Add(co);
            advance(co);
            return co;
        }

        internal static void stop(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            running.Remove(co);
        }
        internal static void stopAll(MonoBehaviour owner)
        {
            foreach (var co in running.Where(c => ReferenceEquals(c.owner, owner)).ToArray()) stop(co);
        }

        internal static void step()
        {
            foreach (var co in running.ToArray())
            {
                if (co.done) continue;
                if (co.waitUntil != null && !co.waitUntil()) continue;
                advance(co);
            }
        }

        static void advance(Coroutine co)
        {
            co.waitUntil = null;
            while (co.stack.Count > 0 && !co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); stop(co); return; }
                if (!moved) { co.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case IEnumerator nested when !(top.Current is CustomYieldInstruction):
                        co.stack.Push(nested);
                        continue;
                    case CustomYieldInstruction custom:
                        co.waitUntil = () => !custom.keepWaiting;
                        return;
                    case Coroutine other:
                        co.waitUntil = () => other.done;
                        return;
                    case AsyncOperation op:
                        co.waitUntil = () => op.isDone;
                        return;
                    default:
                        co.waitUntil = () => true;
                        return;
                }
            }
            if (co.stack.Count == 0) stop(co);
        }
    }
}

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> waitUntil;
        internal bool done;
    }
    public class YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
}
