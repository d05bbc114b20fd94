// Stand-in for the card engine's action node: a node made from an ActionDefine, with constants typed into its unwired inputs.
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class ActionNode : Node
    {
        readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>();

        public ActionNode(int id, ActionDefine define)
        {
            this.id = id;
            this.define = define;
            foreach (var port in define.inputs)
                inputList.Add(port.type == typeof(ControlInput) ? new ControlInput(this, port) : new ValueInput(this, port));
            foreach (var port in define.outputs)
                outputList.Add(port.type == typeof(ControlInput) ? new ControlOutput(this, port) : new ValueOutput(this, port));
        }

        public ActionDefine define { get; }

        /// <summary>Sets the constant an unwired input takes.</summary>
        public void setInputDefaultValue(string name, object value) => defaultValues[name] = value;
        public object getInputDefaultValue(string name) => defaultValues.TryGetValue(name, out var value) ? value : null;
        public bool hasInputDefaultValue(string name) => defaultValues.ContainsKey(name);
    }
}
