/*
 * A serializable snapshot of an animation definition for MessagePack and BSON. The constructor
 * copies the fields and passes each prop through ObjectProxy.TryProxy. toAnimDefine reverses this
 * into a GeneratedAnimationDefine, converting each prop back with ObjectProxy.TryConvertBack.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using MongoDB.Bson.Serialization.Attributes;
using TouhouCardEngine;
using Game.Animations;

namespace Game
{

    [Serializable]
    [MessagePackObject]
    public class SerializableAnimationDefine
    {
        [Key(0)]
        public int id;
        [Key(1)]
        public string name;
        [Key(2)]
        public float duration;
        [Key(3)]
        public float blockTime;
        /// <summary>
        /// The type is kept as the numeric value of AnimationType, so changing the enum's member
        /// values changes how stored data is read.
        /// </summary>
        [Key(4)]
        public int type;

        [Key(5)]
        public Dictionary<string, object> propDict = new Dictionary<string, object>();

        public SerializableAnimationDefine() { }

        public SerializableAnimationDefine(AnimationDefine animDef)
        {
            id = animDef.id;
            name = animDef.name;
            duration = animDef.duration;
            blockTime = animDef.blockTime;
            type = (int)animDef.type;

            foreach (var key in animDef.getPropNames())
            {
                // Dictionary.Add throws if getPropNames yields the same name twice.
                propDict.Add(key, ObjectProxy.TryProxy(animDef.getProp<object>(key)));
            }
        }

        public GeneratedAnimationDefine toAnimDefine()
        {
            var animDef = new GeneratedAnimationDefine(id, name);
            animDef.duration = duration;
            animDef.blockTime = blockTime;
            animDef.type = (AnimationType)type;

            foreach (var item in propDict)
            {
                animDef.setProp<object>(item.Key, ObjectProxy.TryConvertBack(item.Value));
            }

            return animDef;
        }
    }
}
