// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: components on a GameObject, enabled state and coroutines.
using System;
using System.Collections;
using UnityStandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject _gameObject;
        internal bool awoken, started;
        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject?.transform;
        internal virtual void attach(GameObject go) => _gameObject = go;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);
        /// <summary>Calls the method of that name taking the value on every script of the object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (var c in gameObject.GetComponents<MonoBehaviour>())
            {
                var m = c.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                // Only methods taking exactly one parameter are called here; Unity also calls a
                // method of that name that takes no parameters, dropping the value.
                if (m == null || m.GetParameters().Length != 1) continue;
                m.Invoke(c, new[] { value });
            }
        }

        /// <summary>Fills the list (cleared first) with the components, as Unity's list form does.</summary>
        public void GetComponentsInParent<T>(bool includeInactive, System.Collections.Generic.List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInParent<T>(includeInactive));
        }
    }

    public enum SendMessageOptions { DontRequireReceiver }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Lifecycle.enabledChanged(this);
            }
        }
        public bool isActiveAndEnabled => m_Enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.start(this, routine);
        public void StopCoroutine(Coroutine routine) => Coroutines.stop(routine);
    }
}
