// Stand-in for the card engine's value input port.
namespace TouhouCardEngine
{
    public class ValueInput : Port
    {
        public ValueInput(Node node, PortDefine define) : base(node, define) { }
    }
}
