// Stand-in for the card engine's card description used by event logs; the game's files name it only as a type.
namespace TouhouCardEngine
{
    public class DescribableCard { }
}
