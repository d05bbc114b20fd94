// Stand-in for the card engine's GraphRenderParser: a stored node is already its typed running node.
namespace TouhouCardEngine
{
    public class GraphRenderParser
    {
        public GraphRenderInfo AutoRender(Node node) => new GraphRenderInfo { runningNode = node };
    }
}
