// Stand-in for the card engine's ActionNode (smallest form the card pools need): a node that calls a define, with its input values.
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class ActionNode : Node
    {
        public DefineReference defineRef;
        public List<Port> inputPorts = new List<Port>();
        /// <summary>Constant input values by port name; a params port keeps one per index.</summary>
        public Dictionary<string, object[]> inputValues = new Dictionary<string, object[]>();
        public object getInputDefaultValue(string portName, int paramIndex)
        {
            if (!inputValues.TryGetValue(portName, out var values) || values.Length == 0) return null;
            int index = paramIndex < 0 ? 0 : paramIndex;
            return index < values.Length ? values[index] : null;
        }
    }
}
