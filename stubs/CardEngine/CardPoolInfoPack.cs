// Stand-in for the card engine's CardPoolInfoPack: the card pools a room plays with (only carried as an array yet).
namespace TouhouCardEngine
{
    public class CardPoolInfoPack
    {
    }
}
