/*
 * A define that has only identity, timing and properties. createEffect and getColorTargetGroups
 * both throw NotSupportedException. The two-argument constructor uses card pool 0.
 */
using Game.Animations;

namespace Game.Animations
{
    public class GeneratedAnimationDefine : AnimationDefine
    {
        public GeneratedAnimationDefine(long cardPoolId, int id, string name) : base(cardPoolId, id, name)
        {
        }

        public GeneratedAnimationDefine(int id, string name) : this(0, id, name)
        {
        }

        public override TableEffect createEffect(UnityEngine.Transform parent)
        {
            throw new System.NotSupportedException();
        }

        public override ColorTargetGroup[] getColorTargetGroups()
        {
            throw new System.NotSupportedException();
        }
    }
}
