/*
 * Stores a pool's rule with its id, name and graph nodes, and rebuilds it. MessagePack union
 * subclasses cover the game-rule and event-rule kinds. Each subclass passes its extra field, a
 * game rule type or an event trigger time, to the matching logic's constructor and hands the new
 * logic to fill, which restores the id, name and graph. The pool id is not stored;
 * SerializableCardPool sets it after deserialize.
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
    /// The stored form of a pool's rule: its id, name and graph, and when it runs.
    /// </summary>
    [Union(0, typeof(SerializableGeneratedRuleGameLogic))]
    [Union(1, typeof(SerializableGeneratedRuleEventLogic))]
    [MessagePackObject]
    public abstract class SerializableGeneratedRuleLogic
    {
        [Key(0)]
        public int id;
        [Key(1)]
        public string name;
        [Key(2)]
        public List<SerializableNode> nodes = new List<SerializableNode>();

        protected SerializableGeneratedRuleLogic() { }
        protected SerializableGeneratedRuleLogic(GeneratedRuleLogic logic)
        {
            id = logic.id;
            name = logic.name;
            // The rule's graph is read without a null check, so the rule must have a graph when it
            // is saved.
            nodes = logic.graph.nodes.Select(SerializeHelper.ToSerializable).ToList();
        }
        public abstract GeneratedRuleLogic deserialize(INodeDefiner definer);
        protected T fill<T>(T logic, INodeDefiner definer) where T : GeneratedRuleLogic
        {
            logic.id = id;
            logic.name = name;
            logic.graph = SerializableNode.toGraph(nodes, definer);
            return logic;
        }
    }

    [MessagePackObject]
    public class SerializableGeneratedRuleGameLogic : SerializableGeneratedRuleLogic
    {
        /// <summary>
        /// Key 3 follows the base class's keys 0 to 2. Both subclasses use key 3 for their own
        /// field, and each record is read as only one of them by its union tag.
        /// </summary>
        [Key(3)]
        public GameRuleLogicType type;
        public SerializableGeneratedRuleGameLogic() { }
        public SerializableGeneratedRuleGameLogic(GeneratedRuleGameLogic logic) : base(logic) { type = logic.type; }
        /// <summary>
        /// The stored type goes into the constructor; fill then sets the id, name and graph.
        /// </summary>
        public override GeneratedRuleLogic deserialize(INodeDefiner definer) => fill(new GeneratedRuleGameLogic(type), definer);
    }

    [MessagePackObject]
    public class SerializableGeneratedRuleEventLogic : SerializableGeneratedRuleLogic
    {
        [Key(3)]
        public EventTriggerTime triggerTime;
        public SerializableGeneratedRuleEventLogic() { }
        public SerializableGeneratedRuleEventLogic(GeneratedRuleEventLogic logic) : base(logic) { triggerTime = logic.triggerTime; }
        /// <summary>
        /// The trigger time goes into the constructor, in the same way as the game-rule type.
        /// </summary>
        public override GeneratedRuleLogic deserialize(INodeDefiner definer) => fill(new GeneratedRuleEventLogic(triggerTime), definer);
    }
}
