/*
 * Stores graph nodes and rebuilds a whole ActionGraph from them. Each node keeps its id, title,
 * position and the links that end at its own input ports; a link holds the input name, the source
 * node's id and the source's output name. Union subclasses tag each node kind. Entry and return
 * nodes store nothing more, while an action node also keeps its runtime type name, the define it
 * calls and its input constants. toGraph rebuilds the nodes, attaches them to the graph, lets the
 * owner add ports, and only then reconnects the links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using TouhouCardEngine;
using TouhouHeartstone;

namespace Game
{
    /// <summary>
    /// The stored form of a graph node: its id, title, position and the links into its inputs, and what its kind adds.
    /// </summary>
    [Union(0, typeof(SerializableGeneratedEntryNode))]
    [Union(1, typeof(SerializableActionNode))]
    [Union(2, typeof(SerializableGeneratedReturnNode))]
    [Union(3, typeof(SerializableGameRuleEntryNode))]
    [Union(4, typeof(SerializableActiveEntryNode))]
    [Union(5, typeof(SerializableEventRuleEntryNode))]
    [Union(6, typeof(SerializableAuraEntryNode))]
    [Union(7, typeof(SerializableEventEntryNode))]
    [Union(8, typeof(SerializablePassiveEntryNode))]
    [MessagePackObject]
    public abstract class SerializableNode
    {
        /// <summary>
        /// Keys 2 to 4 are left free in the base class, and SerializableActionNode uses exactly
        /// those for its own fields.
        /// </summary>
        [Key(0)]
        public int id;
        [Key(1)]
        public string title;
        [Key(5)]
        public float posX;
        [Key(6)]
        public float posY;
        [Key(7)]
        public List<SerializableConnection> links = new List<SerializableConnection>();

        protected SerializableNode() { }
        protected SerializableNode(Node node)
        {
            id = node.id;
            title = node.title;
            posX = node.posX;
            posY = node.posY;
            // Only connections whose destination is this node are kept, so each link is stored
            // once, on the node it enters. A node with no graph stores no links.
            links = (node.graph?.connections ?? new List<NodeConnection>()).Where(c => c.destination.node == node)
                .Select(c => new SerializableConnection { input = c.destination.name, sourceNodeId = c.source.node.id, output = c.source.name }).ToList();
        }
        public abstract Node toNode(INodeDefiner definer);
        protected T fill<T>(T node) where T : Node
        {
            node.id = id;
            node.title = title;
            node.posX = posX;
            node.posY = posY;
            return node;
        }
        /// <summary>The graph of the nodes, each rebuilt from its define, with the links between their ports; givePorts
        /// gives the nodes whose ports their graph's owner declares (an action's entry and return) those ports first.</summary>
        public static ActionGraph toGraph(IEnumerable<SerializableNode> nodes, INodeDefiner definer, Action<ActionGraph> givePorts = null)
        {
            // The stored nodes are read into an array once, so index i of stored matches index i
            // of nodeList below.
            var stored = (nodes ?? Enumerable.Empty<SerializableNode>()).ToArray();
            var graph = new ActionGraph() { nodeList = stored.Select(n => n.toNode(definer)).ToArray() };
            // Every node is attached to the graph before givePorts runs and before any port is
            // looked up.
            foreach (var node in graph.nodeList)
                node.graph = graph;
            // Ports declared by the owner must exist before the links are connected, or links into
            // them would be dropped.
            givePorts?.Invoke(graph);
            for (int i = 0; i < stored.Length; i++)
            {
                foreach (var link in stored[i].links ?? new List<SerializableConnection>())
                {
                    // A link to a port that the node's define no longer has (or a define not found) is dropped.
                    var output = graph.nodeList.FirstOrDefault(n => n.id == link.sourceNodeId)?.getOutputPort<Port>(link.output);
                    var input = graph.nodeList[i].getInputPort<Port>(link.input);
                    if (output != null && input != null)
                        graph.connect(output, input);
                }
            }
            return graph;
        }
    }

    /// <summary>
    /// A link into an input port of the node that stores it, from an output port of another node of the graph.
    /// </summary>
    [MessagePackObject]
    public class SerializableConnection
    {
        /// <summary>
        /// Name of the input port on the node that stores this link.
        /// </summary>
        [Key(0)]
        public string input;
        /// <summary>
        /// Matched against Node.id, not a position in the node list.
        /// </summary>
        [Key(1)]
        public int sourceNodeId;
        [Key(2)]
        public string output;
    }

    /// <summary>
    /// An action node keeps the type it was made as, the action it calls and the constants of its inputs.
    /// </summary>
    [MessagePackObject]
    public class SerializableActionNode : SerializableNode
    {
        /// <summary>
        /// Keys 2 to 4 are the ones the base class leaves free.
        /// </summary>
        [Key(2)]
        public string typeName;
        [Key(3)]
        public DefineReference defineRef;
        [Key(4)]
        public Dictionary<string, object[]> inputValues = new Dictionary<string, object[]>();
        public SerializableActionNode() { }
        public SerializableActionNode(ActionNode node) : base(node)
        {
            // The concrete type name is kept so toNode can recreate the same ActionNode subclass.
            typeName = node.TypeName;
            defineRef = node.defineRef;
            // Each input's constants are proxied so MessagePack can write them, and toNode
            // reverses this with TryConvertBack.
            inputValues = node.inputValues.ToDictionary(p => p.Key, p => p.Value.Select(ObjectProxy.TryProxy).ToArray());
        }
        public override Node toNode(INodeDefiner definer)
        {
            var type = GraphTypes.getTypeByName(typeName);
            // If the type name isn't found or isn't an ActionNode, a plain ActionNode is made, so
            // the stored node is still rebuilt.
            var node = type != null && typeof(ActionNode).IsAssignableFrom(type) ? (ActionNode)Activator.CreateInstance(type) : new ActionNode();
            node.defineRef = defineRef;
            // The lookup uses both the reference and the title. With a null definer or no define
            // found, the node keeps its defineRef but gets no define, and toGraph drops any link
            // to a port it lacks.
            var define = definer?.getActionDefine(defineRef, title);
            if (define != null)
                node.setDefine(define);
            // A null inputValues reads as an empty dictionary.
            node.inputValues = (inputValues ?? new Dictionary<string, object[]>()).ToDictionary(p => p.Key, p => p.Value.Select(ObjectProxy.TryConvertBack).ToArray());
            return fill(node);
        }
    }

    [MessagePackObject]
    public class SerializableGeneratedEntryNode : SerializableNode
    {
        public SerializableGeneratedEntryNode() { }
        public SerializableGeneratedEntryNode(GeneratedActionEntryNode node) : base(node) { }
        /// <summary>
        /// Entry and return nodes are made without the definer; their ports come from the givePorts
        /// callback in toGraph.
        /// </summary>
        public override Node toNode(INodeDefiner definer) => fill(new GeneratedActionEntryNode());
    }

    [MessagePackObject]
    public class SerializableGeneratedReturnNode : SerializableNode
    {
        public SerializableGeneratedReturnNode() { }
        public SerializableGeneratedReturnNode(GeneratedActionReturnNode node) : base(node) { }
        public override Node toNode(INodeDefiner definer) => fill(new GeneratedActionReturnNode());
    }

    [MessagePackObject]
    public class SerializableGameRuleEntryNode : SerializableNode
    {
        public SerializableGameRuleEntryNode() { }
        public SerializableGameRuleEntryNode(GameRuleEntryNode node) : base(node) { }
        public override Node toNode(INodeDefiner definer) => fill(new GameRuleEntryNode());
    }

    [MessagePackObject]
    public class SerializableActiveEntryNode : SerializableNode
    {
        public SerializableActiveEntryNode() { }
        public SerializableActiveEntryNode(ActiveEntryNode node) : base(node) { }
        public override Node toNode(INodeDefiner definer) => fill(new ActiveEntryNode());
    }

    [MessagePackObject]
    public class SerializableEventRuleEntryNode : SerializableNode
    {
        public SerializableEventRuleEntryNode() { }
        public SerializableEventRuleEntryNode(EventRuleEntryNode node) : base(node) { }
        public override Node toNode(INodeDefiner definer) => fill(new EventRuleEntryNode());
    }

    [MessagePackObject]
    public class SerializableAuraEntryNode : SerializableNode
    {
        public SerializableAuraEntryNode() { }
        public SerializableAuraEntryNode(AuraEntryNode node) : base(node) { }
        public override Node toNode(INodeDefiner definer) => fill(new AuraEntryNode());
    }

    [MessagePackObject]
    public class SerializableEventEntryNode : SerializableNode
    {
        public SerializableEventEntryNode() { }
        public SerializableEventEntryNode(EventEntryNode node) : base(node) { }
        public override Node toNode(INodeDefiner definer) => fill(new EventEntryNode());
    }

    [MessagePackObject]
    public class SerializablePassiveEntryNode : SerializableNode
    {
        public SerializablePassiveEntryNode() { }
        public SerializablePassiveEntryNode(PassiveEntryNode node) : base(node) { }
        public override Node toNode(INodeDefiner definer) => fill(new PassiveEntryNode());
    }
}
