// Stand-in for the card engine's GeneratedEventEffect: an effect that answers an event at its entry's trigger time.
namespace TouhouCardEngine
{
    public class GeneratedEventEffect : GeneratedEffect
    {
        readonly EventEntryNode entry = new EventEntryNode();

        /// <summary>The entry node of the effect's graph, which holds the trigger time.</summary>
        public EventEntryNode eventEntry => entry;
        public EventTriggerTime triggerTime
        {
            get => entry.triggerTime;
            set => entry.triggerTime = value;
        }
    }
}
