// Stand-in for the card engine's GeneratedAura: an effect that gives its buff to the cards around it.
namespace TouhouCardEngine
{
    public class GeneratedAura : GeneratedEffect
    {
    }
}
