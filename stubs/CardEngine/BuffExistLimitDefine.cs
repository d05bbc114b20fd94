// Stand-in for the card engine's BuffExistLimitDefine: a buff ends after its trigger time has come count times.
namespace TouhouCardEngine
{
    public class BuffExistLimitDefine
    {
        public EventTriggerTime triggerTime;
        public int count;
    }
}
