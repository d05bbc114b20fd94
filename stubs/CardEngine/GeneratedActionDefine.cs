// Stand-in for the card engine's GeneratedActionDefine: an action made in the editor, run by its own graph.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    public class GeneratedActionDefine : ActionDefine
    {
        public ActionGraph actionGraph = new ActionGraph();
        /// <summary>Declares the value ports of the action's node (an action also gets enter and exit): its inputs come out of
        /// the graph's entry node, and what reaches the graph's return node comes out on its outputs.</summary>
        public void setPorts(PortDefine[] inputs, PortDefine[] outputs)
        {
            var control = type == NodeDefineType.Action ? new[] { new PortDefine(typeof(ControlInput), MethodActionDefine.ENTER_PORT) } : new PortDefine[0];
            this.inputs = control.Concat(inputs).ToArray();
            this.outputs = control.Select(p => new PortDefine(p.type, MethodActionDefine.EXIT_PORT)).Concat(outputs).ToArray();
            foreach (var node in actionGraph.nodes.OfType<GeneratedActionEntryNode>())
                node.setPorts(inputs);
            foreach (var node in actionGraph.nodes.OfType<GeneratedActionReturnNode>())
                node.setPorts(outputs);
        }

        /// <summary>Runs the graph in a flow of its own, from its entry node to its return node.</summary>
        internal override async Task<Dictionary<ValueOutput, object>> invoke(CardEngine game, Flow flow, ActionNode node, Dictionary<ValueOutput, object> cache)
        {
            var entry = actionGraph.nodes.OfType<GeneratedActionEntryNode>().FirstOrDefault();
            var inner = new Flow() { card = flow.card, buff = flow.buff, eventArg = flow.eventArg };
            foreach (var port in inputs.Where(p => p.type != typeof(ControlInput)))
            {
                var source = node.getInputPort<ValueInput>(port.name).getSource() as ValueOutput;
                var value = source != null ? await game.evaluate(flow, source, cache).ConfigureAwait(false) : node.getInputDefaultValue(port.name, 0);
                if (entry != null)
                    inner.setValue(entry.getOutputPort<ValueOutput>(port.name), CardEngine.convert(value, port.type));
            }
            await game.runActions(inner, entry?.getOutputPort<ControlOutput>(MethodActionDefine.EXIT_PORT)?.target).ConfigureAwait(false);
            var ret = actionGraph.nodes.OfType<GeneratedActionReturnNode>().FirstOrDefault();
            var outputs = new Dictionary<ValueOutput, object>();
            foreach (var port in this.outputs.Where(p => p.type != typeof(ControlInput)))
            {
                var source = ret?.getInputPort<ValueInput>(port.name)?.getSource() as ValueOutput;
                outputs[node.getOutputPort<ValueOutput>(port.name)] = await game.evaluate(inner, source, new Dictionary<ValueOutput, object>()).ConfigureAwait(false);
            }
            return outputs;
        }
    }
}
