// Stand-in for the card engine's EventTriggerTimeFinder: looks up the event that a trigger time names.
namespace TouhouCardEngine
{
    public delegate EventDefine EventTriggerTimeFinder(EventReference eventRef);
}
