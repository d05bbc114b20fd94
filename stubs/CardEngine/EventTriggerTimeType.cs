// Stand-in for the card engine's trigger moments of an event.
namespace TouhouCardEngine
{
    public enum EventTriggerTimeType
    {
        before,
        after
    }
}
