// Stand-in for BJSYGameCore's InstanceFinder: finds the live instance of a component type for a caller.
using System.Linq;
using UnityEngine;
using UnityStandIn;

namespace BJSYGameCore
{
    public static class InstanceFinder
    {
        /// <summary>The one above the caller, else the first active one in the world; null when there is none.</summary>
        public static T findInstance<T>(Component from) where T : Component =>
            from.GetComponentInParent<T>() ?? Runtime.rootObjects.Select(root => root.GetComponentInChildren<T>()).FirstOrDefault(t => t != null);
    }
}
