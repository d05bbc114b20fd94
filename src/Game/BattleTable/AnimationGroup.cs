using System.Collections.Generic;
using System.Linq;

namespace Game.BattleTable
{
    /// <summary>Table animations that play together; the group is done when each of them has reported done.</summary>
    public class AnimationGroup
    {
        private readonly List<TableAnimation> _animations = new List<TableAnimation>();
        private readonly HashSet<TableAnimation> _done = new HashSet<TableAnimation>();

        public AnimationGroup(IEnumerable<TableAnimation> animations)
        {
            foreach (var anim in animations)
            {
                anim.group = this;
                _animations.Add(anim);
            }
        }

        /// <summary>Steps each animation not yet done; true once all are.</summary>
        public bool update(BattleTableManager table, float deltaTime)
        {
            foreach (var anim in _animations)
            {
                if (!_done.Contains(anim) && anim.update(table, deltaTime))
                    _done.Add(anim);
            }
            return _done.Count == _animations.Count;
        }

        /// <summary>The next group may start while this one plays when each animation still playing lets it.</summary>
        public bool continueNextGroup(AnimationGroup nextGroup)
        {
            return _animations.Where(anim => !_done.Contains(anim)).All(anim => anim.continueNextGroup(nextGroup));
        }
    }
}
