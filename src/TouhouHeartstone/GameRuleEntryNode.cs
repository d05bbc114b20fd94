using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// The entry of a game rule's graph.
    /// </summary>
    public class GameRuleEntryNode : Node
    {
    }
}
