// Stand-in for the card engine's PassiveEntryNode (smallest form the card pools need): the entry of a passive effect's graph.
namespace TouhouCardEngine
{
    public class PassiveEntryNode : EffectEntryNode
    {
    }
}
