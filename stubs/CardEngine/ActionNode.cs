// Stand-in for the card engine's action node: a node that calls a define, with the constants typed into its unwired inputs.
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class ActionNode : Node
    {
        public DefineReference defineRef;
        /// <summary>Constant input values by port name; a params port keeps one per index.</summary>
        public Dictionary<string, object[]> inputValues = new Dictionary<string, object[]>();

        public ActionNode() { }

        /// <summary>A node made from the define, with the define's ports.</summary>
        public ActionNode(int id, ActionDefine define)
        {
            this.id = id;
            defineRef = new DefineReference(define.cardPoolId, define.defineId);
            setDefine(define);
        }

        /// <summary>Takes the define and its ports; a loaded node gets them from the define its reference names.</summary>
        public void setDefine(ActionDefine define)
        {
            this.define = define;
            foreach (var port in define.inputs)
                inputList.Add(port.type == typeof(ControlInput) ? new ControlInput(this, port) : new ValueInput(this, port));
            foreach (var port in define.outputs)
                outputList.Add(port.type == typeof(ControlInput) ? new ControlOutput(this, port) : new ValueOutput(this, port));
        }

        public ActionDefine define { get; private set; }
        public List<Port> inputPorts => inputList;

        public object getInputDefaultValue(string portName, int paramIndex)
        {
            if (!inputValues.TryGetValue(portName, out var values) || values.Length == 0) return null;
            int index = paramIndex < 0 ? 0 : paramIndex;
            return index < values.Length ? values[index] : null;
        }
        /// <summary>Sets the constant an unwired input takes.</summary>
        public void setInputDefaultValue(string portName, object value) => inputValues[portName] = new[] { value };
        public bool hasInputDefaultValue(string portName) => inputValues.ContainsKey(portName);
    }
}
