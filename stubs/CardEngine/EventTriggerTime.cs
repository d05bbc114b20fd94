// Stand-in for the card engine's trigger time: before or after an event, equal by value.
namespace TouhouCardEngine
{
    public class EventTriggerTime
    {
        public EventTriggerTime(EventDefine define, EventTriggerTimeType type)
        {
            cardPoolId = define.cardPoolId;
            eventName = define.eventName;
            this.type = type;
        }

        public long cardPoolId { get; }
        public string eventName { get; }
        public EventTriggerTimeType type { get; }

        public string getTimeName() => type == EventTriggerTimeType.before ? EventHelper.getNameBefore(eventName) : EventHelper.getNameAfter(eventName);

        public override bool Equals(object obj) => obj is EventTriggerTime other && other.cardPoolId == cardPoolId && other.eventName == eventName && other.type == type;
        public override int GetHashCode() => (cardPoolId, eventName, type).GetHashCode();
        public static bool operator ==(EventTriggerTime a, EventTriggerTime b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(EventTriggerTime a, EventTriggerTime b) => !(a == b);
    }
}
