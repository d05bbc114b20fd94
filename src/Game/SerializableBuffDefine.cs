/*
 * Stores a buff define and rebuilds it. Every buff keeps its id, name and exist limits. Modifiers
 * and effects are copied only from a GeneratedBuffDefine, so any other buff kind is saved with
 * those two lists empty. toBuffDefine always produces a GeneratedBuffDefine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// The stored form of a buff define made in the editor.
    /// </summary>
    [Serializable]
    [MessagePackObject]
    public class SerializableBuffDefine
    {
        [Key(0)]
        public int id;
        [Key(1)]
        public string name;
        [Key(2)]
        public List<SerializablePropModifier> modifiers = new List<SerializablePropModifier>();
        [Key(3)]
        public List<SerializableEffect> effects = new List<SerializableEffect>();
        [Key(4)]
        public List<SerializableBuffExistLimitDefine> existLimits = new List<SerializableBuffExistLimitDefine>();

        public SerializableBuffDefine() { }
        public SerializableBuffDefine(BuffDefine define)
        {
            id = define.id;
            name = define.name;
            existLimits = define.existLimitList.Select(l => new SerializableBuffExistLimitDefine(l)).ToList();
            // For a buff that is not generated, modifiers and effects keep their empty defaults.
            if (define is GeneratedBuffDefine generated)
            {
                modifiers = generated.propModifierList.Select(SerializeHelper.ToSerializable).ToList();
                effects = generated.getGeneratedEffects().Select(SerializeHelper.ToSerializable).ToList();
            }
        }
        public GeneratedBuffDefine toBuffDefine(INodeDefiner definer)
        {
            var define = new GeneratedBuffDefine() { id = id, name = name };
            // Items are appended to the new define's own lists, and any stored list that is null
            // counts as empty.
            define.propModifierList.AddRange((modifiers ?? new List<SerializablePropModifier>()).Select(m => m.toModifier()));
            // Effects are rebuilt with the definer so the action nodes in their graphs can look up
            // their defines.
            define.effectList.AddRange((effects ?? new List<SerializableEffect>()).Select(e => e.toEffect(definer)));
            define.existLimitList.AddRange((existLimits ?? new List<SerializableBuffExistLimitDefine>()).Select(l => l.toDefine()));
            return define;
        }
    }
}
