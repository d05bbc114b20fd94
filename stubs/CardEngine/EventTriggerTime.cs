// Stand-in for the card engine's EventTriggerTime: the moment of an event that something waits for, by name.
namespace TouhouCardEngine
{
    public class EventTriggerTime
    {
        public long cardPoolId;
        public string timeName;
        public static EventTriggerTime fromName(long cardPoolId, string timeName)
        {
            return timeName == null ? null : new EventTriggerTime { cardPoolId = cardPoolId, timeName = timeName };
        }
        public override bool Equals(object obj) => obj is EventTriggerTime other && other.cardPoolId == cardPoolId && other.timeName == timeName;
        public override int GetHashCode() => cardPoolId.GetHashCode() * 31 + (timeName?.GetHashCode() ?? 0);
    }
}
