/*
 * Holds a reference to an animation definition together with a list of color modifications. It can
 * be copied shallowly through the copy constructor or deeply through Clone.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;

namespace UI
{

    [Serializable]
    public class PersistentAnimationRef : Game.IAnimationRef, ICloneable
    {
        public DefineReference animRef;
        /// <summary>
        /// Chains to the other constructor with DefineReference(0, 0), so animRef is not null after
        /// this constructor.
        /// </summary>
        public PersistentAnimationRef() : this(new DefineReference(0, 0))
        {
        }
        public List<Game.Animations.ColorModifyData> colorModifies = new List<Game.Animations.ColorModifyData>();
        public PersistentAnimationRef(DefineReference animRef)
        {
            this.animRef = animRef;
        }
        public PersistentAnimationRef(PersistentAnimationRef other)
        {
            this.animRef = other.animRef;
            // ToList gives a new list of the same elements, unlike Clone, which clones each one; a
            // null list stays null.
            this.colorModifies = other.colorModifies?.ToList();
        }
        public Game.Animations.ColorModifyData[] getColorModifies()
        {
            return colorModifies.ToArray();
        }
        public Game.Animations.ColorModifyData getColorModify(int index)
        {
            return colorModifies[index];
        }
        public void clearColorModify(DefineReference animRef)
        {
            // Removes every entry whose animationRef equals the given one by ==; entries for other
            // animations are kept.
            colorModifies.RemoveAll(m => m.animationRef == animRef);
        }
        public void addColorModify(Game.Animations.ColorModifyData modify)
        {
            colorModifies.Add(modify);
        }
        public PersistentAnimationRef Clone()
        {
            // The reference set by the parameterless constructor is replaced on the next line, and
            // becomes null if animRef is null.
            PersistentAnimationRef animationRef = new PersistentAnimationRef();
            animationRef.animRef = animRef?.Clone();
            if (colorModifies != null && colorModifies.Count > 0)
            {
                foreach (var modify in colorModifies)
                {
                    animationRef.colorModifies.Add(modify.Clone());
                }
            }
            return animationRef;
        }
        object ICloneable.Clone()
        {
            return Clone();
        }

        DefineReference Game.IAnimationRef.animRef { get => animRef; set => animRef = value; }
    }
}
