// Stand-in for the card engine's trigger time: before or after an event, equal by value.
namespace TouhouCardEngine
{
    public class EventTriggerTime
    {
        public EventTriggerTime() { }
        public EventTriggerTime(EventDefine define, EventTriggerTimeType type)
        {
            cardPoolId = define.cardPoolId;
            eventName = define.eventName;
            this.type = type;
        }

        public long cardPoolId { get; set; }
        public string eventName { get; set; }
        public EventTriggerTimeType type { get; set; }

        public string getTimeName() => type == EventTriggerTimeType.before ? EventHelper.getNameBefore(eventName) : EventHelper.getNameAfter(eventName);

        /// <summary>The trigger time that a time name (see getTimeName) stands for; null for no name.</summary>
        public static EventTriggerTime fromName(long cardPoolId, string timeName)
        {
            if (timeName == null) return null;
            string before = EventHelper.getNameBefore(""), after = EventHelper.getNameAfter("");
            bool isBefore = timeName.StartsWith(before);
            var prefix = isBefore ? before : timeName.StartsWith(after) ? after : "";
            return new EventTriggerTime { cardPoolId = cardPoolId, eventName = timeName.Substring(prefix.Length), type = isBefore ? EventTriggerTimeType.before : EventTriggerTimeType.after };
        }

        public override bool Equals(object obj) => obj is EventTriggerTime other && other.cardPoolId == cardPoolId && other.eventName == eventName && other.type == type;
        public override int GetHashCode() => (cardPoolId, eventName, type).GetHashCode();
        public static bool operator ==(EventTriggerTime a, EventTriggerTime b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(EventTriggerTime a, EventTriggerTime b) => !(a == b);
    }
}
