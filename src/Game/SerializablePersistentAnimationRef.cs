/*
 * Converts a buff's lasting animation reference to and from a form MessagePack can store. The
 * constructor copies the animation reference and a snapshot list of its colour modifies. toRef
 * builds a new PersistentAnimationRef and adds each stored modify back in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using TouhouCardEngine;
using Game.Animations;
using UI;

namespace Game
{
    /// <summary>
    /// The stored form of a buff's lasting animation and its colour changes.
    /// </summary>
    [Serializable]
    [MessagePackObject]
    public class SerializablePersistentAnimationRef
    {
        [Key(0)]
        public DefineReference animRef;
        [Key(1)]
        public List<ColorModifyData> colorModifies = new List<ColorModifyData>();
        public SerializablePersistentAnimationRef() { }
        public SerializablePersistentAnimationRef(PersistentAnimationRef animationRef)
        {
            animRef = animationRef.animRef;
            colorModifies = animationRef.getColorModifies().ToList();
        }
        public PersistentAnimationRef toRef()
        {
            var animationRef = new PersistentAnimationRef(animRef);
            // A null colorModifies gives a ref with no colour modifies instead of a null-reference
            // exception.
            foreach (var modify in colorModifies ?? new List<ColorModifyData>())
                animationRef.addColorModify(modify);
            return animationRef;
        }
    }
}
