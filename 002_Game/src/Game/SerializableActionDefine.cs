using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// The stored form of an action define made in the editor: its id, name, kind, ports (name and type name)
    /// and graph.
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
            inputs = define.inputs.Select(p => new[] { p.name, TypeSerializer.Serialize(p.type) }).ToList();
            outputs = define.outputs.Select(p => new[] { p.name, TypeSerializer.Serialize(p.type) }).ToList();
            nodes = define.actionGraph.nodes.Select(SerializeHelper.ToSerializable).ToList();
        }

        public GeneratedActionDefine toActionDefine(long cardPoolId, INodeDefiner definer, TypeFinder typeFinder)
        {
            return new GeneratedActionDefine()
            {
                defineId = id,
                cardPoolId = cardPoolId,
                name = name,
                type = (NodeDefineType)type,
                inputs = (inputs ?? new List<string[]>()).Select(p => new PortDefine(typeFinder(p[1]), p[0])).ToArray(),
                outputs = (outputs ?? new List<string[]>()).Select(p => new PortDefine(typeFinder(p[1]), p[0])).ToArray(),
                actionGraph = SerializableNode.toGraph(nodes, definer),
            };
        }
    }
}
