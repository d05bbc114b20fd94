// Stand-in for the card engine's TypeSerializer: a type's stored name is its full name.
using System;

namespace TouhouCardEngine
{
    public static class TypeSerializer
    {
        public static string Serialize(Type type) => type?.FullName;
        public static string fullTypeNameOf<T>() => typeof(T).FullName;
    }
}
