// Stand-in for the card engine's reference to an event define by card pool and name, equal by value.
namespace TouhouCardEngine
{
    public class EventReference
    {
        /// <summary>Stands for any event.</summary>
        public static readonly EventReference ANY = new EventReference(0, null);

        public EventReference(long cardPoolId, string eventName)
        {
            this.cardPoolId = cardPoolId;
            this.eventName = eventName;
        }

        public long cardPoolId { get; }
        public string eventName { get; }

        public override bool Equals(object obj) => obj is EventReference other && other.cardPoolId == cardPoolId && other.eventName == eventName;
        public override int GetHashCode() => (cardPoolId, eventName).GetHashCode();
        public static bool operator ==(EventReference a, EventReference b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(EventReference a, EventReference b) => !(a == b);
    }
}
