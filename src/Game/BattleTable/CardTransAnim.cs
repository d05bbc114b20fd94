/*
 * Moves and scales a table card toward a destination over the length of an animation curve. The
 * three constructors differ only in the destination. It can be a fixed world position that keeps
 * the card's scale, a fixed position with a target scale, or a Transform whose position is read
 * again each frame. Each constructor records the card's current world position and scale as the
 * start and starts the timer at once, so time counts from construction, not from the first update.
 */
using System;
using System.Linq;
using BJSYGameCore;
using UnityEngine;

namespace Game.BattleTable
{
    [Serializable]
    class CardTransAnim : TableAnimation
    {
        [SerializeField]
        private TableCard _card;

        [SerializeField]
        private Vector3 _startPosition;

        [SerializeField]
        private Vector3 _startScale;

        [SerializeField]
        private Vector3 _targetPosition;

        [SerializeField]
        private Transform _target;

        [SerializeField]
        private Vector3 _scale;

        [SerializeField]
        private AnimationCurve _curve;

        [SerializeField]
        private Timer _timer;

        public CardTransAnim(TableCard card, Vector3 targetPosition, AnimationCurve curve)
        {
            _card = card;
            _startPosition = card.transform.position;
            _startScale = card.transform.localScale;
            _targetPosition = targetPosition;
            _scale = _startScale;

            _curve = curve;

            // The duration is the time of the curve's last key. Linq's Last throws on a curve with
            // no keys.
            _timer = new Timer() { duration = curve.keys.Last().time };
            _timer.start();
        }

        public CardTransAnim(TableCard card, Vector3 targetPosition, Vector3 scale, AnimationCurve curve)
        {
            _card = card;
            _startPosition = card.transform.position;
            _startScale = card.transform.localScale;
            _targetPosition = targetPosition;
            _scale = scale;

            _curve = curve;

            _timer = new Timer() { duration = curve.keys.Last().time };
            _timer.start();
        }

        public CardTransAnim(TableCard card, Transform target, Vector3 scale, AnimationCurve curve)
        {
            _card = card;
            _startPosition = card.transform.position;
            _startScale = card.transform.localScale;
            _target = target;
            _scale = scale;

            _curve = curve;

            _timer = new Timer() { duration = curve.keys.Last().time };
            _timer.start();
        }

        /// <summary>
        /// Replaces the base coroutine-driven update, so the base started and finished flags,
        /// _duration and deltaTime go unused. Completion is reported only through the return value.
        /// </summary>
        public override bool update(BattleTableManager table, float deltaTime)
        {
            // A missing or destroyed card counts as done.
            if (_card == null)
            {
                return true;
            }

            Vector3 target = _target != null ? _target.position : _targetPosition;

            bool expired = _timer.isExpired();
            // Once the timer expires, value is forced to 1, so the card lands exactly on the
            // target position and end scale whatever the curve's last value. Vector3.Lerp clamps
            // t, so curve values outside 0 to 1 do not overshoot.
            float value = expired ? 1 : _curve.Evaluate(_timer.time);

            _card.transform.position = Vector3.Lerp(_startPosition, target, value);
            _card.transform.localScale = Vector3.Lerp(_startScale, _scale, value);

            return expired;
        }
    }
}
