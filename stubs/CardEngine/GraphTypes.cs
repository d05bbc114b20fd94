// Stand-in for the card engine's GraphTypes: finds a node type by its full name in the loaded assemblies.
using System;
using System.Collections.Concurrent;

namespace TouhouCardEngine
{
    public static class GraphTypes
    {
        static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type>();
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
