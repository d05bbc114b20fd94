// Stand-in for the card engine's RoomPlayerData: a player seated in a room.
namespace TouhouCardEngine
{
    public class RoomPlayerData
    {
        public string name { get; }
        public RoomPlayerData(string name)
        {
            this.name = name;
        }
    }
}
