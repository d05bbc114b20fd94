// Stand-in for the card engine's EventEntryNode (smallest form the card pools need): the entry of an event effect's
// graph and the trigger time it answers.
namespace TouhouCardEngine
{
    public class EventEntryNode : EffectEntryNode
    {
        public EventTriggerTime triggerTime;
    }
}
