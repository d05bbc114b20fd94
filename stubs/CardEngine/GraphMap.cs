// Stand-in for the card engine's GraphMap: a map that graphs build and read, its keys matched by the graph comparer.
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine
{
    public class GraphMap
    {
        readonly Dictionary<object, object> map = new Dictionary<object, object>(GraphTypeHelper.graphEqualityComparer);

        public void SetMap(object key, object value) => map[key] = value;
        public bool RemoveMap(object key) => map.Remove(key);
        public bool HasMap(object key) => map.ContainsKey(key);
        public object GetMapValue(object key) => map.TryGetValue(key, out var value) ? value : null;
        public object[] GetMapKeys() => map.Keys.ToArray();
        public object[] GetMapValues() => map.Values.ToArray();
    }
}
