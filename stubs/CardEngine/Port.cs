// Stand-in for the card engine's node port: belongs to one node and is described by a PortDefine.
using System.Linq;

namespace TouhouCardEngine
{
    public interface IPort
    {
        Node node { get; }
        PortDefine define { get; }
    }

    public abstract class Port : IPort
    {
        protected Port(Node node, PortDefine define)
        {
            this.node = node;
            this.define = define;
        }

        public Node node { get; }
        public PortDefine define { get; }
        public string name => define.name;

        /// <summary>The output port wired into this input port, or null.</summary>
        internal Port getSource() => node.graph?.connections.FirstOrDefault(c => c.destination == this)?.source;
        /// <summary>The input port this output port is wired to, or null.</summary>
        internal Port getDestination() => node.graph?.connections.FirstOrDefault(c => c.source == this)?.destination;
    }
}
