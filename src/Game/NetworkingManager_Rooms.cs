using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// The lobby's side of the connection: the room list, creating and joining rooms (by ID, or on
    /// LAN by address), and this machine's addresses and ports for LAN rooms.
    /// </summary>
    public partial class NetworkingManager
    {
        /// <summary>
        /// The ports a LAN room is hosted on; the first is also the port of a typed address that
        /// gives none.
        /// </summary>
        [SerializeField] private int[] _ports = new int[] { 32900, 32901, 32902, 32903 };

        public event Action<LobbyRoomDataList> onRoomListChanged;

        public int[] getPorts() => _ports;

        public string[] getAddresses() => new string[] { NitoriNetwork.Common.ClientLogic.LocalAddress };

        /// <summary>The rule is the room's "RoomMode", read back by RoomDataPropName.getGameRuleMode.</summary>
        public Task createRoom(string name, string password, int rule) => logic.CreateRoom(name, password, rule, _ports);

        public Task joinRoom(string roomID, string password) => logic.JoinRoom(roomID, password);

        public Task joinRoom(string host, int port, string password) => logic.JoinRoom(host, port, password);

        /// <summary>Reads "host" or "host:port"; a malformed address throws UriFormatException.</summary>
        public void parseAddress(string address, int defaultPort, out string host, out int port)
        {
            var uri = new Uri("tcp://" + address.Trim());
            if (uri.Host == "" || uri.UserInfo != "" || uri.PathAndQuery != "/" || uri.Fragment != "") throw new UriFormatException(address);
            host = uri.Host;
            port = uri.IsDefaultPort ? defaultPort : uri.Port;
        }
    }
}
