// Stand-in for the card engine's GraphTypes: finds a node type by its full name in the loaded assemblies, and lists the port types.
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace TouhouCardEngine
{
    public static class GraphTypes
    {
        static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type>();
        static readonly GraphTypeInfo[] portTypeInfos = new[] { typeof(object), typeof(int), typeof(float), typeof(bool), typeof(string), typeof(Card), typeof(Player), typeof(Pile), typeof(Buff) }
            .Select(t => new GraphTypeInfo { type = t }).ToArray();

        /// <summary>The value types a port can be given in the editor.</summary>
        public static GraphTypeInfo[] getAllPortTypeInfos() => portTypeInfos;

        public static Type getTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName)) return null;
            if (types.TryGetValue(typeName, out var cached)) return cached;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var type = assembly.GetType(typeName, false);
                if (type != null) return types[typeName] = type;
            }
            return null;
        }
    }
}

namespace TouhouCardEngine
{
    public class GraphTypeInfo
    {
        public Type type;
    }
}
