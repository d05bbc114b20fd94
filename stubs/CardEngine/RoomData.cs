// Stand-in for the card engine's RoomData: a room's players, size and named options, read back as the asked type.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace TouhouCardEngine
{
    public class RoomData
    {
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public string ID { get; }
        public int maxPlayerCount { get; set; }
        public List<RoomPlayerData> playerDataList { get; } = new List<RoomPlayerData>();
        public RoomData(string id)
        {
            ID = id;
        }
        public void setProp(string name, object value) => props[name] = value;
        /// <summary>A value that came back from the network (JSON, or a number of another width) is converted; one that can't be is not found.</summary>
        public bool tryGetProp<T>(string name, out T value)
        {
            value = default;
            if (!props.TryGetValue(name, out var stored) || stored == null) return false;
            try
            {
                value = stored is T same ? same
                    : stored is JsonElement element ? element.Deserialize<T>(json)
                    : (T)Convert.ChangeType(stored, typeof(T));
                return true;
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is JsonException)
            {
                return false;
            }
        }
    }
}
