// Stand-in for the card engine's EventReference: an event named by its pool id and event name.
namespace TouhouCardEngine
{
    public class EventReference
    {
        public long cardPoolId;
        public string eventName;
        public EventReference() { }
        public EventReference(long cardPoolId, string eventName) { this.cardPoolId = cardPoolId; this.eventName = eventName; }
        public override bool Equals(object obj) => obj is EventReference other && other.cardPoolId == cardPoolId && other.eventName == eventName;
        public override int GetHashCode() => cardPoolId.GetHashCode() * 31 + (eventName?.GetHashCode() ?? 0);
    }
}
