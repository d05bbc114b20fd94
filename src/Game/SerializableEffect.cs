/*
 * Stores an effect's props and graph nodes. Each effect kind has its own MessagePack union
 * subclass, so the kind survives a round trip, and the union numbers are what the stored data is
 * read by. The base constructor takes the shared parts. Each subclass's toEffect creates the
 * matching empty GeneratedEffect, sets what its kind adds (only the event kind adds a trigger
 * time), and passes it to fill for the props and the graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// The stored form of an effect made in the editor: its properties and the nodes of its graph.
    /// </summary>
    [Union(0, typeof(SerializableActiveEffect))]
    [Union(1, typeof(SerializableEventEffect))]
    [Union(2, typeof(SerializableAuraEffect))]
    [Union(3, typeof(SerializablePassiveEffect))]
    [MessagePackObject]
    public abstract class SerializableEffect
    {
        /// <summary>
        /// Keys 0 and 1 belong to the base class; a subclass's own fields start at 2, as the event
        /// effect's trigger time does.
        /// </summary>
        [Key(0)]
        public Dictionary<string, object> props = new Dictionary<string, object>();
        [Key(1)]
        public List<SerializableNode> nodes = new List<SerializableNode>();

        protected SerializableEffect() { }
        protected SerializableEffect(GeneratedEffect effect)
        {
            props = SerializeHelper.ProxyPropDict(effect.propDict);
            // An effect without a graph stores no nodes.
            nodes = (effect.graph?.nodes ?? Enumerable.Empty<Node>()).Select(SerializeHelper.ToSerializable).ToList();
        }
        public abstract GeneratedEffect toEffect(INodeDefiner definer);
        protected T fill<T>(T effect, INodeDefiner definer) where T : GeneratedEffect
        {
            // Null props become an empty dictionary. The graph is built without a givePorts
            // callback.
            effect.propDict = SerializeHelper.UnproxyPropDict(props) ?? new Dictionary<string, object>();
            effect.graph = SerializableNode.toGraph(nodes, definer);
            return effect;
        }
    }

    [MessagePackObject]
    public class SerializableActiveEffect : SerializableEffect
    {
        public SerializableActiveEffect() { }
        public SerializableActiveEffect(GeneratedActiveEffect effect) : base(effect) { }
        public override GeneratedEffect toEffect(INodeDefiner definer) => fill(new GeneratedActiveEffect(), definer);
    }

    [MessagePackObject]
    public class SerializableEventEffect : SerializableEffect
    {
        /// <summary>
        /// Key 2 follows the base class's keys 0 and 1.
        /// </summary>
        [Key(2)]
        public EventTriggerTime triggerTime;
        public SerializableEventEffect() { }
        public SerializableEventEffect(GeneratedEventEffect effect) : base(effect) { triggerTime = effect.triggerTime; }
        /// <summary>
        /// The trigger time is set on the new effect before fill adds the props and the graph.
        /// </summary>
        public override GeneratedEffect toEffect(INodeDefiner definer) => fill(new GeneratedEventEffect() { triggerTime = triggerTime }, definer);
    }

    [MessagePackObject]
    public class SerializableAuraEffect : SerializableEffect
    {
        public SerializableAuraEffect() { }
        public SerializableAuraEffect(GeneratedAura effect) : base(effect) { }
        public override GeneratedEffect toEffect(INodeDefiner definer) => fill(new GeneratedAura(), definer);
    }

    [MessagePackObject]
    public class SerializablePassiveEffect : SerializableEffect
    {
        public SerializablePassiveEffect() { }
        public SerializablePassiveEffect(GeneratedPassiveEffect effect) : base(effect) { }
        public override GeneratedEffect toEffect(INodeDefiner definer) => fill(new GeneratedPassiveEffect(), definer);
    }
}
