// Stand-in for the card engine's value input port and its parameter index (-1 for a port that is not one of a params list).
namespace TouhouCardEngine
{
    public class ValueInput : Port
    {
        public ValueInput(Node node, PortDefine define) : base(node, define) { }

        public int paramIndex = -1;
    }
}
