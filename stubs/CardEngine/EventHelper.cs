// Stand-in for the card engine's names of an event's trigger moments.
namespace TouhouCardEngine
{
    public static class EventHelper
    {
        public static string getNameBefore(string eventName) => "Before" + eventName;
        public static string getNameAfter(string eventName) => "After" + eventName;
    }
}
