// Stand-in for the card engine's render result: the running node built from a stored node.
namespace TouhouCardEngine
{
    public class GraphRenderInfo
    {
        public Node runningNode;
    }
}
