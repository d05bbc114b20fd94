// Stand-in for the game server's room list and the LAN rooms hosted on this machine: one list in rooms.json
// beside server.json, read and written under a file lock on each request, so programs started on this
// machine share it. A room lives as long as the program that created it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using TouhouCardEngine;

namespace NitoriNetwork.Common
{
    public partial class GameServer
    {
        internal class Room
        {
            public string id, name, password, ip;
            public bool lan;
            public int port, mode, maxPlayerCount, hostProcess;
            public List<string> players = new List<string>();
            /// <summary>The room's props as every member gets them; read back from the file they are JsonElements.</summary>
            public Dictionary<string, object> props = new Dictionary<string, object>();

            internal LobbyRoomData lobby() => new LobbyRoomData
            {
                RoomID = id,
                IP = lan ? ip + ":" + port : null,
                RoomName = name,
                IsLocked = !string.IsNullOrEmpty(password),
                PlayerCount = players.Count,
                MaxPlayerCount = maxPlayerCount,
                Mode = mode,
            };

            internal RoomData data()
            {
                var room = new RoomData(id) { maxPlayerCount = maxPlayerCount };
                foreach (var player in players) room.playerDataList.Add(new RoomPlayerData(player));
                foreach (var prop in props) room.setProp(prop.Key, prop.Value);
                return room;
            }
        }

        string roomsFile => Path.Combine(Path.GetDirectoryName(file), "rooms.json");

        static bool running(int process)
        {
            try
            {
                using (var p = Process.GetProcessById(process)) return !p.HasExited;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>Runs the change on the live rooms of the shared list and writes the list back, unless the change refuses.</summary>
        T rooms<T>(Func<List<Room>, T> change)
        {
            using (var stream = locked(roomsFile))
            {
                var list = stream.Length == 0 ? new List<Room>() : JsonSerializer.Deserialize<List<Room>>(stream, json);
                list.RemoveAll(r => !running(r.hostProcess));
                var result = change(list);
                stream.SetLength(0);
                stream.Position = 0;
                JsonSerializer.Serialize(stream, list, json);
                return result;
            }
        }

        /// <summary>The file opened for this program alone, once the program holding it lets go.</summary>
        static FileStream locked(string path)
        {
            for (int tries = 0; ; tries++)
            {
                try
                {
                    return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException) when (tries < 100)
                {
                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>Online rooms are for logged-in players only; LAN rooms need no session.</summary>
        void checkAccess(string session, bool lan)
        {
            if (!lan) bySession(session);
        }

        internal List<Room> listRooms(string session, bool lan)
        {
            checkAccess(session, lan);
            return rooms(list => list.Where(r => r.lan == lan).ToList());
        }

        /// <summary>A LAN room takes the first of the ports that no other room at its address holds.</summary>
        internal Room createRoom(string session, bool lan, string ip, int[] ports, string player, string name, string password, int mode)
        {
            checkAccess(session, lan);
            return rooms(list =>
            {
                var room = new Room
                {
                    id = Guid.NewGuid().ToString("N"), lan = lan, name = name, password = password, mode = mode,
                    maxPlayerCount = 2, hostProcess = Environment.ProcessId,
                };
                if (lan)
                {
                    room.ip = ip;
                    room.port = ports.Where(p => !list.Any(r => r.lan && r.ip == ip && r.port == p)).DefaultIfEmpty(-1).First();
                    if (room.port < 0) throw refuse("no free port");
                }
                room.players.Add(player);
                room.props["RoomName"] = name;
                room.props["RoomMode"] = mode;
                list.Add(room);
                return room;
            });
        }

        internal Room joinRoom(string session, bool lan, Func<Room, bool> which, string password, string player)
        {
            checkAccess(session, lan);
            return rooms(list =>
            {
                var room = list.FirstOrDefault(r => r.lan == lan && which(r)) ?? throw refuse("room not found");
                if (!string.IsNullOrEmpty(room.password) && room.password != password) throw refuse("wrong password");
                if (room.players.Count >= room.maxPlayerCount) throw refuse("room is full");
                room.players.Add(player);
                return room;
            });
        }
    }
}
