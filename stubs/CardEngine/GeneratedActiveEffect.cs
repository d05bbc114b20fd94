// Stand-in for the card engine's GeneratedActiveEffect: an effect the player uses.
namespace TouhouCardEngine
{
    public class GeneratedActiveEffect : GeneratedEffect
    {
    }
}
