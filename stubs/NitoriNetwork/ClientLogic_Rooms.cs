// Stand-in for NitoriNetwork's client room calls: the LAN or online room list of the GameServer stand-in,
// creating and joining rooms there. LAN rooms hosted here are reached at the GAME_LAN_ADDRESS setting
// (default: this machine's host name).
using System;
using System.Net;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace NitoriNetwork.Common
{
    public partial class ClientLogic
    {
        public static string LocalAddress
        {
            get
            {
                string address = Environment.GetEnvironmentVariable("GAME_LAN_ADDRESS");
                return string.IsNullOrEmpty(address) ? Dns.GetHostName() : address;
            }
        }

        /// <summary>Whether the room calls go to the LAN rooms, else to the server's online rooms.</summary>
        public bool isLan { get; private set; } = true;
        public bool RoomIsValid => CurrentRoom != null;
        /// <summary>Raised with the list that each ReloadRoomList brings back.</summary>
        public event Action<LobbyRoomDataList> RoomListChanged;

        public void SwitchMode(bool isLan)
        {
            this.isLan = isLan;
        }

        /// <summary>The player as rooms seat it: the logged-in name, else this machine's user.</summary>
        public RoomPlayerData GetSelfInfo() => new RoomPlayerData(UserInfo?.Name ?? Environment.UserName);

        public async Task ReloadRoomList()
        {
            var rooms = await request(() => server.listRooms(session, isLan));
            var list = new LobbyRoomDataList();
            foreach (var room in rooms)
                list.Add(room.id, room.lobby());
            RoomListChanged?.Invoke(list);
        }

        public async Task CreateRoom(string name, string password, int rule, int[] ports)
        {
            CurrentRoom = (await request(() => server.createRoom(session, isLan, LocalAddress, ports, GetSelfInfo().name, name, password, rule))).data();
        }

        public async Task JoinRoom(string roomID, string password)
        {
            CurrentRoom = (await request(() => server.joinRoom(session, isLan, r => r.id == roomID, password, GetSelfInfo().name))).data();
        }

        public async Task JoinRoom(string host, int port, string password)
        {
            CurrentRoom = (await request(() => server.joinRoom(session, isLan,
                r => string.Equals(r.ip, host, StringComparison.OrdinalIgnoreCase) && r.port == port, password, GetSelfInfo().name))).data();
        }
    }
}
