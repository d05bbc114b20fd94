// Stand-in for the card engine's flow: one run of a graph, with its scopes, port values, flow variables and context.
using System;
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class Flow
    {
        readonly Dictionary<string, object> flowVariables = new Dictionary<string, object>();

        public Flow()
        {
            currentScope = new FlowScope(null);
        }

        /// <summary>The card, buff and event the graph runs for; nodes get them injected.</summary>
        public Card card { get; set; }
        public Buff buff { get; set; }
        public EventArg eventArg { get; set; }
        /// <summary>The game that runs the flow's actions.</summary>
        internal CardEngine game { get; set; }

        public FlowScope currentScope { get; private set; }

        public FlowScope EnterScope()
        {
            currentScope = new FlowScope(currentScope);
            return currentScope;
        }

        public void ExitScope()
        {
            currentScope = currentScope.parentScope ?? throw new InvalidOperationException("The root scope of a flow can't be exited.");
        }

        /// <summary>Sets a port's value in the current scope; the scopes inside it see it too.</summary>
        public void setValue(ValueOutput port, object value) => currentScope.values[port] = value;

        internal bool tryGetValue(ValueOutput port, out object value)
        {
            for (var scope = currentScope; scope != null; scope = scope.parentScope)
                if (scope.values.TryGetValue(port, out value)) return true;
            value = null;
            return false;
        }

        /// <summary>True when the current scope or one around it was terminated.</summary>
        internal bool isTerminated
        {
            get
            {
                for (var scope = currentScope; scope != null; scope = scope.parentScope)
                    if (scope.isTerminated) return true;
                return false;
            }
        }

        public void setFlowVariable(string name, object value) => flowVariables[name] = value;
        public object getFlowVariable(string name) => flowVariables.TryGetValue(name, out var value) ? value : null;
    }
}
