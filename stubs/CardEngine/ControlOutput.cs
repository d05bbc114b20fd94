// Stand-in for the card engine's control output port: where a chain goes on (a node's exit, a branch or loop body).
namespace TouhouCardEngine
{
    public class ControlOutput : Port
    {
        public ControlOutput(Node node, PortDefine define) : base(node, define) { }

        /// <summary>The head of the chain wired to this output, or null.</summary>
        public ControlInput target => getDestination() as ControlInput;
    }
}
