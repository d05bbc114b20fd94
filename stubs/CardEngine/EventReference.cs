// Stand-in for the card engine's reference to an event define by card pool and name.
namespace TouhouCardEngine
{
    public class EventReference
    {
        public EventReference(long cardPoolId, string eventName)
        {
            this.cardPoolId = cardPoolId;
            this.eventName = eventName;
        }

        public long cardPoolId { get; }
        public string eventName { get; }
    }
}
