// Stand-in for the card engine's action define: what a node is made from (its kind and ports) and how it runs.
// Smallest version for the graph runtime; the card-pool side of action defines belongs with the data model.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    public abstract class ActionDefine
    {
        public int defineId { get; protected set; }
        public NodeDefineType type { get; protected set; }
        public PortDefine[] inputs { get; protected set; }
        public PortDefine[] outputs { get; protected set; }

        /// <summary>Runs the node once and gives the values of the outputs the runtime writes (return value, C# out parameters).</summary>
        internal abstract Task<Dictionary<ValueOutput, object>> invoke(CardEngine game, Flow flow, ActionNode node, Dictionary<ValueOutput, object> cache);
    }
}
