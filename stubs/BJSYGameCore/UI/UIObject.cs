// Stand-in for BJSYGameCore's UIObject and AutoCompo attribute: a panel that shows and hides itself, and the
// child paths that its generated code binds, built here since the prefab is missing.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

namespace BJSYGameCore.AutoCompo
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public sealed class AutoCompoAttribute : Attribute
    {
        public int id { get; }
        public string path { get; }
        public AutoCompoAttribute(int id) { this.id = id; }
        public AutoCompoAttribute(int id, string path) { this.id = id; this.path = path; }
    }
}

namespace BJSYGameCore.UI
{
    public class UIObject : MonoBehaviour, IPrefabShape
    {
        protected virtual void Awake() { }
        public void display() => gameObject.SetActive(true);
        public void hide() => gameObject.SetActive(false);

        /// <summary>
        /// What the prefab holds: each field with an AutoCompo path is bound to the component of its type at that
        /// path ("./" is this object), made where missing. A made button gets a "Text" label child, as Unity's
        /// default button has; an object named ...Template starts inactive.
        /// </summary>
        void IPrefabShape.buildShape()
        {
            for (var type = GetType(); type != typeof(UIObject); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var path = field.GetCustomAttribute<AutoCompo.AutoCompoAttribute>()?.path;
                    if (path == null || field.GetValue(this) != null) continue;
                    var target = SceneFiller.at(gameObject, path);
                    field.SetValue(this, target.GetComponent(field.FieldType) ?? add(target, field.FieldType));
                }
            }
        }

        static Component add(GameObject go, Type type)
        {
            var component = go.AddComponent(type);
            if (component is Button) SceneFiller.child(go, "Text", false).AddComponent<Text>();
            return component;
        }
    }
}
