// Stand-in for the card engine's EventDefine: an event of a pool, by name.
namespace TouhouCardEngine
{
    public class EventDefine
    {
        public long cardPoolId;
        public string eventName;
        public string[] obsoleteNames;
    }
}
