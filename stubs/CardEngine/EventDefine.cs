// Stand-in for the card engine's event define: an event's name in its card pool (built-in events are in pool 0).
namespace TouhouCardEngine
{
    public class EventDefine
    {
        public EventDefine(long cardPoolId, string eventName, params string[] obsoleteNames)
        {
            this.cardPoolId = cardPoolId;
            this.eventName = eventName;
            this.obsoleteNames = obsoleteNames;
        }

        public long cardPoolId { get; }
        public string eventName { get; }
        public string[] obsoleteNames { get; }
        public EventReference getReference() => new EventReference(cardPoolId, eventName);
    }
}
