// Stand-in for BJSYGameCore's Transform extensions: paths to and from child objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class TransformExtensions
    {
        /// <summary>"./" is the transform itself, "./A/B" a descendant, hidden ones included; null when missing.</summary>
        public static Transform findByPath(this Transform transform, string path) => transform.Find(path);

        /// <summary>The path from the transform down to a descendant, as Transform.Find reads it back; "" for itself.</summary>
        public static string getChildPath(this Transform transform, Transform child)
        {
            var names = new List<string>();
            for (var t = child; t != transform; t = t.parent)
            {
                if (t == null) throw new ArgumentException(child.name + " is not under " + transform.name);
                names.Insert(0, t.name);
            }
            return string.Join("/", names);
        }
    }
}
