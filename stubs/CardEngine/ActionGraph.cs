// Stand-in for the card engine's action graph: nodes and the connections between their ports.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine
{
    public class ActionGraph
    {
        /// <summary>Set before graphs are copied; the stand-in's copies take the definer they are given, so nothing here reads it.</summary>
        public static INodeDefiner defaultNodeDefiner { get; set; }
        public Node[] nodeList = Array.Empty<Node>();
        public IEnumerable<Node> nodes => nodeList;
        public List<NodeConnection> connections { get; } = new List<NodeConnection>();

        public void addNode(Node node) => nodeList = nodeList.Append(node).ToArray();
        public int getUniqueNodeId() => nodeList.Length == 0 ? 1 : nodeList.Max(n => n.id) + 1;

        public ActionNode createActionNode(ActionDefine define)
        {
            var node = new ActionNode(getUniqueNodeId(), define) { graph = this };
            addNode(node);
            return node;
        }

        /// <summary>Links an output port to an input port. A value input has one source and a control output one target,
        /// so a new link replaces the old one there.</summary>
        public NodeConnection connect(Port output, Port input)
        {
            bool chainMerge = input is ControlInput && output is ControlOutput;
            connections.RemoveAll(c => (c.destination == input && !chainMerge) || (c.source == output && output is ControlOutput));
            var connection = new NodeConnection(output, input);
            connections.Add(connection);
            return connection;
        }
    }
}
