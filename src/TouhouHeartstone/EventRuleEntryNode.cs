using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// The entry of an event rule's graph.
    /// </summary>
    public class EventRuleEntryNode : Node
    {
    }
}
