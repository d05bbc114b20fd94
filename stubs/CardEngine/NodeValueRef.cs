// Stand-in for the card engine's lazy node input: the node reads the wired value when it wants, as often as it wants.
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    public class NodeValueRef<T>
    {
        readonly CardEngine game;
        readonly T constValue;

        public NodeValueRef(CardEngine game, ValueOutput outputPort, T constValue)
        {
            this.game = game;
            this.outputPort = outputPort;
            this.constValue = constValue;
        }

        /// <summary>The wired source, or null when the input is unwired.</summary>
        public ValueOutput outputPort { get; }

        /// <summary>Evaluates the source again in the flow's current scope; an unwired input gives its constant.</summary>
        public Task<T> getValue(Flow flow)
        {
            return outputPort == null ? Task.FromResult(constValue) : game.getValue<T>(flow, outputPort);
        }

        /// <summary>As <see cref="getValue(Flow)"/>, with the value an unwired input without a constant gives.</summary>
        public Task<T> getValue(Flow flow, T defaultValue)
        {
            return outputPort == null && constValue == null ? Task.FromResult(defaultValue) : getValue(flow);
        }
    }
}
