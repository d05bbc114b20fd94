// Stand-in for the card engine's AuraEntryNode (smallest form the card pools need): the entry of an aura's graph.
namespace TouhouCardEngine
{
    public class AuraEntryNode : EffectEntryNode
    {
    }
}
