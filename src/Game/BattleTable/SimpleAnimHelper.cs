/*
 * Plays an Animator clip described by a SimpleAnim one frame at a time, through an AnimAnim
 * reference that the caller keeps between calls. The two overloads act the same and differ only in
 * the type of that reference.
 */
using System;
using UnityEngine;
using UI;
using TouhouCardEngine;

namespace Game.BattleTable
{
    static class SimpleAnimHelper
    {
        /// <summary>
        /// Returns true when done, and a null simpleAnim counts as done at once. On a call where
        /// anim is null, it runs the before-hook and creates the AnimAnim. Later calls advance it,
        /// and when it ends the after-hook runs and anim is reset to null. Calling again with the
        /// same simpleAnim therefore plays it anew.
        /// </summary>
        public static bool update(BattleTableManager table, ref AnimAnim anim, SimpleAnim simpleAnim, Animator animator, float deltaTime, Func<AnimationGroup, bool> onBlockAnim = null)
        {
            if (simpleAnim != null)
            {
                if (anim == null)
                {
                    simpleAnim.invokeBeforeAnim();

                    anim = new AnimAnim(animator, simpleAnim.animName, onBlockAnim);
                }
                if (!anim.update(table, deltaTime))
                    return false;

                simpleAnim.invokeAfterAnim();
                anim = null;
            }

            return true;
        }

        public static bool update(BattleTableManager table, ref TableAnimation anim, SimpleAnim simpleAnim, Animator animator, float deltaTime, Func<AnimationGroup, bool> onBlockAnim = null)
        {
            if (simpleAnim != null)
            {
                if (anim == null)
                {
                    simpleAnim.invokeBeforeAnim();

                    anim = new AnimAnim(animator, simpleAnim.animName, onBlockAnim);
                }
                if (!anim.update(table, deltaTime))
                    return false;

                simpleAnim.invokeAfterAnim();
                anim = null;
            }

            return true;
        }
    }
}
