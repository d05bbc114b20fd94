// Stand-in for the card engine's GeneratedPassiveEffect: an effect that holds while the card is out.
namespace TouhouCardEngine
{
    public class GeneratedPassiveEffect : GeneratedEffect
    {
    }
}
