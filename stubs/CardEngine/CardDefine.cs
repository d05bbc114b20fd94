// Stand-in for the card engine's card define. Smallest version for the game state; the data model owns the rest.
namespace TouhouCardEngine
{
    public class CardDefine
    {
    }
}
