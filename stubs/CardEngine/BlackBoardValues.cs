// Stand-in for the card engine's BlackBoardValues: a named value on a define's blackboard.
namespace TouhouCardEngine
{
    public class BlackBoardValues
    {
        public string key;
        public object value;
    }
}
