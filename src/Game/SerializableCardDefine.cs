/*
 * Stores a card define and rebuilds it. Props pass through the helper's proxying so MessagePack
 * can write their values, and are unproxied on the way back. Effects are stored as their
 * serializable kinds and rebuilt with the node definer. The pool id and each effect's card
 * reference are not stored here; SerializableCardPool sets both after toCardDefine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// The stored form of a card define.
    /// </summary>
    [Serializable]
    [MessagePackObject]
    public class SerializableCardDefine
    {
        [Key(0)]
        public int id;
        [Key(1)]
        public string type;
        [Key(2)]
        public string name;
        [Key(3)]
        public Dictionary<string, object> props = new Dictionary<string, object>();
        [Key(4)]
        public List<SerializableEffect> effects = new List<SerializableEffect>();
        [Key(5)]
        public List<BlackBoardValues> defVar = new List<BlackBoardValues>();

        public SerializableCardDefine() { }
        public SerializableCardDefine(CardDefine define)
        {
            id = define.id;
            type = define.type;
            name = define.name;
            props = SerializeHelper.ProxyPropDict(define.propDict);
            effects = define.getGeneratedEffects().Select(SerializeHelper.ToSerializable).ToList();
            // The list is copied, so adding to or removing from the define's list later doesn't
            // change the record.
            defVar = define.defVar.ToList();
        }
        public CardDefine toCardDefine(INodeDefiner definer)
        {
            // If unproxying gives null, the rebuilt define gets an empty prop dictionary instead.
            // A null defVar likewise becomes an empty list.
            var define = new CardDefine(id, type)
            {
                name = name,
                propDict = SerializeHelper.UnproxyPropDict(props) ?? new Dictionary<string, object>(),
                defVar = defVar?.ToList() ?? new List<BlackBoardValues>(),
            };
            // A null effect list adds no effects.
            define.effectList.AddRange((effects ?? new List<SerializableEffect>()).Select(e => e.toEffect(definer)));
            return define;
        }
    }
}
