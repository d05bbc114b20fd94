// Stand-in for UnityEngine.Events: the UnityAction delegates and UnityEvent listener lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners added at run time. As in Unity they are not serialized, so a copied object starts with none.</summary>
    [Serializable]
    public abstract class UnityEventBase<TAction> where TAction : Delegate
    {
        readonly List<TAction> listeners = new List<TAction>();
        public void AddListener(TAction call) => listeners.Add(call);
        public void RemoveListener(TAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        /// <summary>A copy, so a listener may add or remove listeners while the event runs.</summary>
        protected TAction[] calls => listeners.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke()
        {
            foreach (var call in calls) call();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0)
        {
            foreach (var call in calls) call(arg0);
        }
    }
}
