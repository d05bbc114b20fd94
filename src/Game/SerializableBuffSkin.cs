/*
 * A serializable copy of a BuffSkin. The constructor copies the name, description and image keys,
 * and wraps the persistent animation ref and each animation ref in serializable types. toSkin
 * rebuilds a BuffSkin from them, and toRef converts each wrapped ref back.
 */
using System;
using System.Collections.Generic;
using UI;

using MessagePack;
using MongoDB.Bson.Serialization.Attributes;
using TouhouCardEngine;

namespace Game
{
    [Serializable]
    [MessagePackObject]
    public class SerializableBuffSkin
    {
        [Key(0)]
        public int buffId;
        /// <summary>
        /// Neither the constructor nor toSkin uses language; it only keeps key 1 occupied for
        /// MessagePack.
        /// </summary>
        [Obsolete]
        [Key(1)]
        public string language;
        
        [Key(2)]
        public string name;
        [Key(3)]
        public string desc;
        [Key(4)]
        public string imagePath;
        [Key(5)]
        public List<SerializableSkinAnimationRef> _animationRefs = new List<SerializableSkinAnimationRef>();

        [Obsolete]
        [Key(6)]
        public DefineReference persistentAnimRef;

        /// <summary>
        /// This is the field that the constructor fills. It is null when the source skin has no
        /// persistent animation ref.
        /// </summary>
        [Key(7)]
        public SerializablePersistentAnimationRef persAnimRef;

        public SerializableBuffSkin() { }

        public SerializableBuffSkin(BuffSkin skin)
        {
            this.buffId = skin.buffId;
            this.name = skin.nameKey;
            this.desc = skin.descKey;
            this.imagePath = skin.imagePathKey;
            this.persAnimRef = skin.persistentAnimRef != null ? new SerializablePersistentAnimationRef(skin.persistentAnimRef) : null;

            foreach (var animRef in skin.getAllAnimRefs())
            {
                _animationRefs.Add(new SerializableSkinAnimationRef(animRef));
            }
        }
        public BuffSkin toSkin()
        {
            // When persAnimRef is null, the skin gets a PersistentAnimationRef built from the
            // legacy persistentAnimRef, even if that is null too. A round trip of a skin with no
            // persistent ref therefore yields a non-null ref.
            var skin = new BuffSkin()
            {
                buffId = buffId,
                nameKey = name,
                descKey = this.desc,
                imagePathKey = imagePath,
                persistentAnimRef = this.persAnimRef != null ? this.persAnimRef.toRef() : new PersistentAnimationRef(this.persistentAnimRef)
            };

            // An instance built by a constructor always has a list, but deserialized data can
            // leave _animationRefs null, and this check skips it then.
            if (this._animationRefs != null)
            {
                foreach (var animRef in _animationRefs)
                {
                    skin.addAnimRef(animRef.toRef());
                }
            }
            return skin;
        }
    }
}
