// Stand-in for the card engine's reference to an event define by card pool and name.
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
    }
}
