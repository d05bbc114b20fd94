// Stand-in for the card engine's ActiveEntryNode (smallest form the card pools need): the entry of an active effect's graph.
namespace TouhouCardEngine
{
    public class ActiveEntryNode : EffectEntryNode
    {
    }
}
