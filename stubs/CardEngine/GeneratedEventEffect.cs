// Stand-in for the card engine's GeneratedEventEffect: an effect that answers an event.
namespace TouhouCardEngine
{
    public class GeneratedEventEffect : GeneratedEffect
    {
        public EventTriggerTime triggerTime;
    }
}
