// Stand-in for the card engine's value output port; its value lives in a Flow.
namespace TouhouCardEngine
{
    public class ValueOutput : Port
    {
        public ValueOutput(Node node, PortDefine define) : base(node, define) { }
    }
}
