using System;
using MessagePack;
using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// The stored form of an animation a skin plays at a named moment.
    /// </summary>
    [Serializable]
    [MessagePackObject]
    public class SerializableSkinAnimationRef
    {
        [Key(0)]
        public string key;
        [Key(1)]
        public DefineReference animRef;
        public SerializableSkinAnimationRef() { }
        public SerializableSkinAnimationRef(SkinAnimationRef animRef)
        {
            key = animRef.key;
            this.animRef = animRef.animRef;
        }
        public SkinAnimationRef toRef() => new SkinAnimationRef() { key = key, animRef = animRef };
    }
}
