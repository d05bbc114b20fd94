/*
 * Base for table animations that run as Unity coroutines on the table. A caller polls the bool
 * update each frame. The first poll starts a coroutine that runs the subclass's IEnumerator update
 * and then calls finish, and the next poll returns true. A subclass can instead override the bool
 * update and report completion itself. Grouping hooks let an animation block others in its group,
 * pull following animations into its group, or carry on into the next group; by default none of
 * them does anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BJSYGameCore;
using UnityEngine;

namespace Game.BattleTable
{
    [Serializable]
    public abstract class TableAnimation : UIAnimation
    {
        [NonSerialized]
        protected float _deltaTime;

        [NonSerialized]
        protected float _duration = 0;

        private bool _started = false;
        private bool _finished = false;

        private Coroutine _coroutine = null;
        public AnimationGroup group { get; set; }
        public virtual bool forceQueueAnimations => false;
        public virtual void init(BattleTableManager table)
        {

        }
        /// <summary>
        /// Call this every frame; it returns true only after finish. The first unfinished call
        /// starts the coroutine on the table, so the table must be active. _duration adds up every
        /// deltaTime passed in.
        /// </summary>
        public virtual bool update(BattleTableManager table, float deltaTime)
        {
            _started = true;
            _deltaTime = deltaTime;
            _duration += _deltaTime;

            // finish is only seen on the next poll, so true comes at least one poll after the
            // coroutine ends. _duration keeps growing on every poll, finished or not.
            if (_finished)
            {
                if (_coroutine != null)
                {
                    table.StopCoroutine(_coroutine);
                    _coroutine = null;
                }
                return true;
            }
            else
            {
                if (_coroutine == null)
                {
                    _coroutine = table.StartCoroutine(updateCoroutine(table));
                }
            }

            return false;
        }

        public virtual IEnumerator update(BattleTableManager table)
        {
            yield break;
        }

        public bool isStarted()
        {
            return _started;
        }

        public bool isFinished()
        {
            return _finished;
        }

        /// <summary>
        /// Can be called from outside to cut an animation short. The coroutine stops and the next
        /// poll returns true.
        /// </summary>
        public void finish(BattleTableManager table)
        {
            _finished = true;
            if (_coroutine != null)
            {
                table.StopCoroutine(_coroutine);
                _coroutine = null;
            }
        }

        /// <summary>
        /// Yielding the IEnumerator makes Unity run it as a nested coroutine, so finish runs only
        /// after all of the subclass's steps are done.
        /// </summary>
        private IEnumerator updateCoroutine(BattleTableManager table)
        {
            yield return update(table);
            finish(table);
        }

        public List<AnimationGroup> insertedAnims { get; } = new List<AnimationGroup>();

        public virtual bool blockAnimInGroup(TableAnimation other)
        {
            return false;
        }

        public virtual IEnumerable<TableAnimation> getGroupedAnimations(IEnumerable<TableAnimation> following)
        {
            yield break;
        }

        public virtual bool continueNextGroup(AnimationGroup nextGroup)
        {
            return false;
        }
    }
}
