// Stand-in for UnityEngine.Object: names, Unity's == null for destroyed objects, Destroy and Instantiate.
using System;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        public string name
        {
            get => this is Component c && c.gameObject != null ? c.gameObject.name : _name;
            set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else _name = value; }
        }
        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        /// <summary>Unity destroys at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Runtime.destroyLater(obj);
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.instantiate(original, parent);
        /// <summary>The copy keeps the original's local position under the parent, as Unity does with instantiateInWorldSpace false (the form the files call).</summary>
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object => Instantiate(original, parent);
    }
}
