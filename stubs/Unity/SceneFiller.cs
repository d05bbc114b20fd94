// What a scene file would fill: each null field that Unity serializes gets a value before Awake runs,
// and Object.Instantiate's deep copy of a GameObject tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityStandIn
{
    /// <summary>A component that knows the shape of its missing prefab: it builds it when the filling creates it, before its fields are filled.</summary>
    interface IPrefabShape
    {
        void buildShape();
    }

    static class SceneFiller
    {
        static int depth;
        static readonly List<Component> batch = new List<Component>();
        /// <summary>Scene data: the path, under its owner's object, of the object a field names (see Scenes.place).</summary>
        internal static readonly Dictionary<(Type, string), string> places = new Dictionary<(Type, string), string>();
        internal static readonly Dictionary<(Type, string), Type[]> placedComponents = new Dictionary<(Type, string), Type[]>();
        internal static readonly HashSet<(Type, string)> hidden = new HashSet<(Type, string)>();

        internal static bool isSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
            && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        /// <summary>Serialized fields of the type and its bases, stopping at Unity's own types.</summary>
        internal static IEnumerable<FieldInfo> fields(Type type, bool includeUnity)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (!includeUnity && t.Namespace != null && t.Namespace.StartsWith("UnityEngine")) yield break;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (isSerialized(f)) yield return f;
            }
        }

        /// <summary>Fills the component, then wakes it and every component the filling created.</summary>
        internal static void fillAndWake(Component c)
        {
            depth++;
            batch.Add(c);
            try
            {
                (c as IPrefabShape)?.buildShape();
                fillObject(c, c.GetType(), c.gameObject, 0);
            }
            finally { depth--; }
            if (depth > 0) return;
            var list = batch.ToArray();
            batch.Clear();
            foreach (var created in list) Lifecycle.created(created);
        }

        static void fillObject(object target, Type type, GameObject owner, int level)
        {
            if (level > 8) return;
            foreach (var f in fields(type, false))
            {
                if (f.GetValue(target) != null && !(f.FieldType.IsValueType)) continue;
                if (f.FieldType.IsValueType) continue;
                var value = places.TryGetValue((f.DeclaringType, f.Name), out var path)
                    ? placed(f.FieldType, at(owner, path), placedComponents.TryGetValue((f.DeclaringType, f.Name), out var extra) ? extra : null)
                    : create(f.FieldType, f.Name, target as Component, owner, level);
                if (value != null) f.SetValue(target, value);
                if (hidden.Contains((f.DeclaringType, f.Name))) at(owner, path).setActiveRaw(false);
            }
        }

        static object create(Type type, string fieldName, Component self, GameObject owner, int level)
        {
            bool template = isTemplate(fieldName);
            if (type == typeof(string)) return "";
            if (type == typeof(GameObject)) return child(owner, fieldName, template);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (!template)
                {
                    foreach (var c in owner.GetComponentsInParent<Component>(true))
                        if (type.IsInstanceOfType(c) && !ReferenceEquals(c, self)) return c;
                }
                if (type.IsAbstract || type.IsGenericTypeDefinition) return null;
                var go = child(owner, fieldName, template);
                return typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
            }
            if (type.IsArray) return type.GetArrayRank() == 1 ? Array.CreateInstance(type.GetElementType(), 0) : null;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type.IsAbstract || type.IsInterface || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
                asset.name = fieldName;
                return asset;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericType)
            {
                var value = Activator.CreateInstance(type, true);
                fillObject(value, type, owner, level + 1);
                return value;
            }
            return null;
        }

        static object placed(Type type, GameObject go, Type[] components)
        {
            foreach (var c in components ?? Type.EmptyTypes)
                if (go.GetComponent(c) == null) go.AddComponent(c);
            return type == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(type) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
        }

        /// <summary>The object at the path under the owner ("." is the owner), made where missing.</summary>
        internal static GameObject at(GameObject owner, string path)
        {
            var target = owner.transform;
            foreach (var name in path.Split('/'))
                if (name != "" && name != ".")
                    target = target.Find(name) ?? child(target.gameObject, name, isTemplate(name)).transform;
            return target.gameObject;
        }

        /// <summary>A name ending in Prefab or Template names an object kept inactive, to be copied.</summary>
        internal static bool isTemplate(string name) => name.EndsWith("Prefab", StringComparison.OrdinalIgnoreCase) || name.EndsWith("Template", StringComparison.OrdinalIgnoreCase);

        internal static GameObject child(GameObject owner, string name, bool inactive)
        {
            var go = new GameObject(name);
            if (inactive) go.setActiveRaw(false);
            go.transform.SetParent(owner.transform);
            return go;
        }
    }

    static class Cloner
    {
        internal static UnityEngine.Object instantiate(UnityEngine.Object original, Transform parent)
        {
            var source = original is Component c ? c.gameObject : original as GameObject;
            // Only a GameObject or a component is copied; any other object, such as a
            // ScriptableObject, comes back as the original itself, whereas Unity's Instantiate
            // returns a new copy.
            if (source == null) return original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = cloneTree(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from) copyFields(from, pair.Value, from.GetType(), map);
            copy.transform.SetParent(parent);
            wakeTree(copy);
            return original is Component ? (UnityEngine.Object)map[original] : copy;
        }

        static GameObject cloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name + (map.Count == 0 ? "(Clone)" : ""));
            go.setActiveRaw(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.addComponentRaw(c.GetType());
            foreach (var child in source.transform.children)
            {
                var childCopy = cloneTree(child.gameObject, map);
                childCopy.transform.parent = go.transform;
            }
            return go;
        }

        static void wakeTree(GameObject go)
        {
            foreach (var c in go.GetComponentsInChildren<Component>(true)) Lifecycle.created(c);
        }

        static void copyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            foreach (var f in SceneFiller.fields(type, true))
                f.SetValue(to, copyValue(f.GetValue(from), map));
        }

        static object copyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case UnityEngine.Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(copyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(copyValue(item, map));
                    return newList;
            }
            var type = value.GetType();
            if (!type.IsValueType && type.IsDefined(typeof(SerializableAttribute), false))
            {
                var copy = Activator.CreateInstance(type, true);
                copyFields(value, copy, type, map);
                return copy;
            }
            return value;
        }
    }
}
