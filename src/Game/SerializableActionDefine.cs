/*
 * Turns an editor-made action define into a MessagePack record and back. The constructor flattens
 * the define: it keeps the value ports as name and type-name pairs and the graph as stored nodes.
 * toActionDefine rebuilds the define for a given pool. It restores the ports from inside the graph
 * build, so the entry and return nodes have them before links are reconnected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// The stored form of an action define made in the editor: its id, name, kind, value ports (name and type
    /// name) and graph.
    /// </summary>
    [Serializable]
    [MessagePackObject]
    public class SerializableActionDefine
    {
        [Key(0)]
        public int id;
        [Key(1)]
        public string name;
        [Key(2)]
        public int type;
        [Key(3)]
        public List<string[]> inputs = new List<string[]>();
        [Key(4)]
        public List<string[]> outputs = new List<string[]>();
        [Key(5)]
        public List<SerializableNode> nodes = new List<SerializableNode>();

        public SerializableActionDefine() { }
        public SerializableActionDefine(GeneratedActionDefine define)
        {
            id = define.defineId;
            name = define.name;
            type = (int)define.type;
            // Control ports are left out. Each value port is stored as a two-item array with the
            // name first and the serialized type second, which is the order toPorts reads back as
            // p[0] and p[1].
            inputs = define.inputs.Where(p => p.type != typeof(ControlInput)).Select(p => new[] { p.name, TypeSerializer.Serialize(p.type) }).ToList();
            outputs = define.outputs.Where(p => p.type != typeof(ControlInput)).Select(p => new[] { p.name, TypeSerializer.Serialize(p.type) }).ToList();
            nodes = define.actionGraph.nodes.Select(SerializeHelper.ToSerializable).ToList();
        }

        public GeneratedActionDefine toActionDefine(long cardPoolId, INodeDefiner definer, TypeFinder typeFinder)
        {
            var define = new GeneratedActionDefine()
            {
                defineId = id,
                cardPoolId = cardPoolId,
                name = name,
                type = (NodeDefineType)type,
            };
            // The callback runs inside toGraph after the nodes exist but before any link is
            // connected. It assigns actionGraph early so setPorts can work on the new graph; the
            // outer assignment then stores the same graph again.
            define.actionGraph = SerializableNode.toGraph(nodes, definer, graph =>
            {
                define.actionGraph = graph;
                define.setPorts(toPorts(inputs, typeFinder), toPorts(outputs, typeFinder));
            });
            return define;
        }

        static PortDefine[] toPorts(List<string[]> ports, TypeFinder typeFinder)
        {
            // A null list yields no ports. typeFinder resolves each stored type name back to a
            // type.
            return (ports ?? new List<string[]>()).Select(p => new PortDefine(typeFinder(p[1]), p[0])).ToArray();
        }
    }
}
