// Stand-in for the card engine's Pair: a key and a value held in a graph's constant.
namespace TouhouCardEngine
{
    public class Pair
    {
        public object key;
        public object value;
    }
}
