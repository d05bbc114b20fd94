// Stand-in for the card engine's SerializableActionNodeGraph: a graph's nodes and the links between their ports as
// plain data (the node clipboard of the editor), and the graph rebuilt from it through a node definer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine
{
    public class SerializableActionNodeGraph
    {
        public List<SerializableGraphNode> nodes = new List<SerializableGraphNode>();
        public List<SerializableGraphConnection> connections = new List<SerializableGraphConnection>();

        public SerializableActionNodeGraph() { }
        public SerializableActionNodeGraph(ActionGraph graph)
        {
            nodes = graph.nodes.Select(n => new SerializableGraphNode(n)).ToList();
            connections = graph.connections.Select(c => new SerializableGraphConnection
            {
                sourceNodeId = c.source.node.id,
                output = c.source.name,
                destinationNodeId = c.destination.node.id,
                input = c.destination.name
            }).ToList();
        }

        /// <summary>A new graph of new nodes; a link to a port that a node's define no longer has is left out.</summary>
        public ActionGraph toActionGraph(INodeDefiner definer)
        {
            var graph = new ActionGraph();
            foreach (var stored in nodes)
            {
                var node = stored.toNode(definer);
                node.graph = graph;
                graph.addNode(node);
            }
            foreach (var link in connections)
            {
                var output = graph.nodes.FirstOrDefault(n => n.id == link.sourceNodeId)?.getOutputPort<Port>(link.output);
                var input = graph.nodes.FirstOrDefault(n => n.id == link.destinationNodeId)?.getInputPort<Port>(link.input);
                if (output != null && input != null)
                    graph.connections.Add(new NodeConnection(output, input));
            }
            return graph;
        }
    }

    public class SerializableGraphNode
    {
        public string typeName;
        public int id;
        public string title;
        public float posX, posY;
        public DefineReference defineRef;
        public Dictionary<string, object[]> inputValues;

        public SerializableGraphNode() { }
        public SerializableGraphNode(Node node)
        {
            typeName = node.TypeName;
            id = node.id;
            title = node.title;
            posX = node.posX;
            posY = node.posY;
            if (node is ActionNode actionNode)
            {
                defineRef = actionNode.defineRef;
                inputValues = actionNode.inputValues.ToDictionary(p => p.Key, p => p.Value.Select(ObjectProxy.TryProxy).ToArray());
            }
        }

        public Node toNode(INodeDefiner definer)
        {
            var node = (Node)Activator.CreateInstance(GraphTypes.getTypeByName(typeName) ?? typeof(ActionNode));
            if (node is ActionNode actionNode)
            {
                actionNode.defineRef = defineRef;
                var define = definer?.getActionDefine(defineRef, title);
                if (define != null)
                    actionNode.setDefine(define);
                actionNode.inputValues = (inputValues ?? new Dictionary<string, object[]>()).ToDictionary(p => p.Key, p => p.Value.Select(ObjectProxy.TryConvertBack).ToArray());
            }
            node.id = id;
            node.title = title;
            node.posX = posX;
            node.posY = posY;
            return node;
        }
    }

    public class SerializableGraphConnection
    {
        public int sourceNodeId;
        public string output;
        public int destinationNodeId;
        public string input;
    }
}
