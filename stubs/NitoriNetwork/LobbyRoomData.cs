// Stand-in for the network library's lobby list (declared in the card engine's namespace): what the room list
// tells about each room, by room ID.
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class LobbyRoomData
    {
        public string RoomID { get; set; }
        /// <summary>A LAN room's address as host:port; null for an online room.</summary>
        public string IP { get; set; }
        public string RoomName { get; set; }
        public bool IsLocked { get; set; }
        public int PlayerCount { get; set; }
        public int MaxPlayerCount { get; set; }
        /// <summary>The room's rule, as the room's "RoomMode" prop holds it.</summary>
        public int Mode { get; set; }
    }

    public class LobbyRoomDataList : Dictionary<string, LobbyRoomData>
    {
    }
}
