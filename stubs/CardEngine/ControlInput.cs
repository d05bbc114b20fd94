// Stand-in for the card engine's control input port: the entry of an action node, or a condition input read as a value.
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    public class ControlInput : Port
    {
        public ControlInput(Node node, PortDefine define) : base(node, define) { }

        Port source;

        /// <summary>The port wired into this one, or null.</summary>
        public Port srcPort => source ?? getSource();

        /// <summary>A condition or body wired in from the source port: a head whose node is the source's node (the one
        /// that runs first and whose first value is the condition's result) and whose source is that port; null for none.</summary>
        internal static ControlInput headAt(Port source)
        {
            return source == null ? null : new ControlInput(source.node, source.define) { source = source };
        }

        /// <summary>Evaluates the value output wired into this condition input.</summary>
        public Task<T> getAsValue<T>(CardEngine game, Flow flow)
        {
            return game.getValue<T>(flow, srcPort as ValueOutput);
        }

        /// <summary>The same, waited for, by the game that runs the flow.</summary>
        public T getValue<T>(Flow flow) => getAsValue<T>(flow.game, flow).Result;

        /// <summary>The value output of this port's node that has the name, or null.</summary>
        public ValueOutput getPort(string name) => node.getOutputPort<ValueOutput>(name);
    }
}
