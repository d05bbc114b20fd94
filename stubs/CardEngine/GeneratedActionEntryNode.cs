// Stand-in for the card engine's GeneratedActionEntryNode (smallest form the card pools need): the entry of an editor-made action's graph.
namespace TouhouCardEngine
{
    public class GeneratedActionEntryNode : Node
    {
    }
}
