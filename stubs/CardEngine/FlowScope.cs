// Stand-in for the card engine's flow scope: port values and scope variables of one block, and whether it was stopped.
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class FlowScope
    {
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        internal readonly Dictionary<ValueOutput, object> values = new Dictionary<ValueOutput, object>();

        internal FlowScope(FlowScope parentScope)
        {
            this.parentScope = parentScope;
        }

        public FlowScope parentScope { get; }
        internal bool isTerminated { get; private set; }

        /// <summary>Scope variables belong to this scope alone; parents are not searched.</summary>
        public void setScopeVariable(string name, object value) => variables[name] = value;
        public bool tryGetScopeVariable(string name, out object value) => variables.TryGetValue(name, out value);

        /// <summary>Stops the rest of this scope and of the scopes inside it.</summary>
        public void terminate() => isTerminated = true;
    }
}
