// Stand-in for the card engine's RoomData: a room's players, size and named options.
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class RoomData
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public string ID { get; }
        public int maxPlayerCount { get; set; }
        public List<RoomPlayerData> playerDataList { get; } = new List<RoomPlayerData>();
        public RoomData(string id)
        {
            ID = id;
        }
        public void setProp(string name, object value) => props[name] = value;
        public bool tryGetProp<T>(string name, out T value)
        {
            bool found = props.TryGetValue(name, out var stored) && stored is T;
            value = found ? (T)stored : default;
            return found;
        }
    }
}
