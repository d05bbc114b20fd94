// Stand-in for the card engine's control input port: the entry of an action node, or a condition input read as a value.
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    public class ControlInput : Port
    {
        public ControlInput(Node node, PortDefine define) : base(node, define) { }

        /// <summary>The port wired into this one, or null.</summary>
        public Port srcPort => getSource();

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
