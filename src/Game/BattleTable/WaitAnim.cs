using BJSYGameCore;
using TouhouCardEngine.Interfaces.Requests;
using UnityEngine;
using GameCore;

namespace Game.BattleTable
{
    class WaitAnim : TableAnimation
    {
        Timer _timer;

        public WaitAnim(float time)
        {
            _timer = new Timer() { duration = time };
        }

        /// <summary>
        /// The deltaTime argument is ignored. The timer starts on the first update, so the wait counts
        /// from when the animation is reached.
        /// </summary>
        public override bool update(BattleTableManager table, float deltaTime)
        {
            if (!_timer.isStarted)
                _timer.start();

            if (!_timer.isExpired())
                return false;
            return true;
        }
    }
}
