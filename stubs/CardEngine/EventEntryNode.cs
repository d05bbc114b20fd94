// Stand-in for the card engine's EventEntryNode (smallest form the card pools need): the entry of an event effect's graph.
namespace TouhouCardEngine
{
    public class EventEntryNode : Node
    {
    }
}
