// Stand-in for the card engine's GeneratedActionReturnNode (smallest form the card pools need): the return of an editor-made action's graph.
namespace TouhouCardEngine
{
    public class GeneratedActionReturnNode : Node
    {
    }
}
