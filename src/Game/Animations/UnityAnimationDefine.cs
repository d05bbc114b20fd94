/*
 * A define backed by a TableEffect prefab. createEffect instantiates it under parent with local
 * values kept, returning null when no prefab is set. Color groups are the stored colorTargets
 * array, which may be null.
 */
using UnityEngine;

namespace Game.Animations
{
    public class UnityAnimationDefine : AnimationDefine
    {
        public TableEffect prefab;

        public ColorTargetGroup[] colorTargets;

        public UnityAnimationDefine(long cardPoolId, int id, string name) : base(cardPoolId, id, name)
        {
        }

        public UnityAnimationDefine(int id, string name) : this(0, id, name)
        {
        }

        public override TableEffect createEffect(Transform parent)
        {
            if (!prefab) return null;

            return GameObject.Instantiate(prefab, parent, false);
        }

        public override ColorTargetGroup[] getColorTargetGroups()
        {
            return colorTargets;
        }
    }
}
