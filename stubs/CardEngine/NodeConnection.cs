// Stand-in for the card engine's link between an output port and an input port.
namespace TouhouCardEngine
{
    public class NodeConnection
    {
        public NodeConnection(Port source, Port destination)
        {
            this.source = source;
            this.destination = destination;
        }

        public Port source { get; }
        public Port destination { get; }
    }
}
