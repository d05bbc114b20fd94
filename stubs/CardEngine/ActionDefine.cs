// Stand-in for the card engine's action define: an action of a pool (built-in actions are in pool 0),
// what a node made from it looks like (its kind and ports) and how the node runs.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    public class ActionDefine
    {
        public int defineId { get; set; }
        public long cardPoolId { get; set; }
        public NodeDefineType type { get; set; }
        public string name { get; set; }
        public PortDefine[] inputs { get; protected set; } = Array.Empty<PortDefine>();
        public PortDefine[] outputs { get; protected set; } = Array.Empty<PortDefine>();
        public string editorName => name;

        /// <summary>Runs the node once and gives the values of the outputs the runtime writes (return value, C# out parameters).</summary>
        internal virtual Task<Dictionary<ValueOutput, object>> invoke(CardEngine game, Flow flow, ActionNode node, Dictionary<ValueOutput, object> cache)
        {
            throw new NotSupportedException($"The action \"{name}\" of card pool {cardPoolId} can't run.");
        }
    }
}
