// Stand-in for the card engine's Node (smallest form the card pools need): an id, a title and the type it is stored under.
namespace TouhouCardEngine
{
    public abstract class Node
    {
        public int id;
        public string title;
        public virtual string TypeName => GetType().FullName;
    }
}
