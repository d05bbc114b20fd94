using System;
using UnityEngine;

namespace Game.BattleTable
{
    /// <summary>Plays one clip of an animator, by name, to its end.</summary>
    public class AnimAnim : TableAnimation
    {
        private readonly Animator _animator;
        private readonly string _animName;
        private readonly Func<AnimationGroup, bool> _onBlockAnim;
        private bool _played;

        public AnimAnim(Animator animator, string animName, Func<AnimationGroup, bool> onBlockAnim)
        {
            _animator = animator;
            _animName = animName;
            _onBlockAnim = onBlockAnim;
        }

        public override bool update(BattleTableManager table, float deltaTime)
        {
            if (!_played)
            {
                _animator.Play(_animName);
                _played = true;
            }
            if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
                return false;
            finish(table);
            return true;
        }

        /// <summary>Asked while this clip holds up the next group: true lets that group start.</summary>
        public override bool continueNextGroup(AnimationGroup nextGroup)
        {
            return _onBlockAnim != null && _onBlockAnim(nextGroup);
        }
    }
}
