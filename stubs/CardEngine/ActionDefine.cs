// Stand-in for the card engine's action define (smallest form the card pools need; the graph runtime is issue 7's): an action of a pool.
namespace TouhouCardEngine
{
    public class ActionDefine
    {
        public int defineId { get; set; }
        public long cardPoolId { get; set; }
        public NodeDefineType type { get; set; }
        public string name { get; set; }
    }
}
