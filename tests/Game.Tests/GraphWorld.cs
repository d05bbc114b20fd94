/*
 * Builds action graphs node by node from the definitions loaded out of EffectEditorLibrary, and
 * runs them in a CardEngine game between two players. A subclass creates nodes with node, links
 * control with then and values with wire, starts a run with run, and reads results with variable.
 * All of these act on the one graph and the one Flow held by the instance.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace Game.Tests
{
    /// <summary>Graphs built as the editor builds them (nodes by the library's attribute ids), run through the engine
    /// of a game between two players.</summary>
    public abstract class GraphWorld
    {
        /// <summary>
        /// Static, so the definitions are loaded once per process and keyed by node id; node throws
        /// KeyNotFoundException for an id that isn't in the library.
        /// </summary>
        protected static readonly Dictionary<int, MethodActionDefine> defines = MethodActionDefine.loadFrom(typeof(EffectEditorLibrary));
        protected readonly ActionGraph graph = new ActionGraph();
        protected readonly Player first = new Player(), second = new Player();
        protected readonly CardEngine game;
        protected readonly Flow flow = new Flow();

        protected GraphWorld()
        {
            game = new CardEngine(7, first, second);
        }

        /// <summary>
        /// Each constant becomes the default value of the input port with that name; for example,
        /// ("damage", 2) sets the node's damage input to 2.
        /// </summary>
        protected ActionNode node(int id, params (string name, object value)[] constants)
        {
            var node = graph.createActionNode(defines[id]);
            foreach (var (name, value) in constants)
                node.setInputDefaultValue(name, value);
            return node;
        }

        /// <summary>
        /// The control output named by port is connected to the target's "enter" input, the same
        /// port that run starts from.
        /// </summary>
        protected void then(ActionNode from, string port, ActionNode to) => graph.connect(from.getOutputPort<ControlOutput>(port), to.getInputPort<ControlInput>("enter"));
        protected void wire(ActionNode from, string output, ActionNode to, string input) => graph.connect(from.getOutputPort<ValueOutput>(output), to.getInputPort<Port>(input));
        /// <summary>
        /// Execution enters start's "enter" port under the shared flow, so any variables it records
        /// can be read back with variable afterwards.
        /// </summary>
        protected Task run(ActionNode start) => game.runActions(flow, start.getInputPort<ControlInput>("enter"));
        protected object variable(string name) => flow.getFlowVariable(name);
    }
}
