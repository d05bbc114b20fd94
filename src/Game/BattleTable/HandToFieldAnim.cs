/*
 * Plays a card from a hand onto the field by wrapping a MoveToFieldAnim built in the constructor.
 * When it runs, it takes the start from the card's current hand item if one exists, removes the
 * hand entry, and drives the inner animation each frame.
 */
using System.Collections;
using SBoxApi;
using UnityEngine;
using TouhouCardEngine;
using GameCore;

namespace Game.BattleTable
{
    class HandToFieldAnim : TableAnimation
    {
        private CardDescriptor _cardDesc;
        private MoveToFieldAnim _anim;

        public HandToFieldAnim(CardDescriptor servantDesc, Vector3 startPosition, Pile fromPile, Pile toPile, int index, bool startVisible)
        {
            _cardDesc = servantDesc;

            _anim = new MoveToFieldAnim(servantDesc, startPosition, fromPile, toPile, index, -1, startVisible);
        }

        public override IEnumerator update(BattleTableManager table)
        {
            if (table.tryGetHand(_cardDesc.id, out var handItem))
            {
                // Replaces the constructor's start position only when a hand item is found.
                // removeHand is called either way.
                _anim.startPosition = table.WorldToTablePosition(handItem.transform.position);
            }

            table.removeHand(_cardDesc.id);

            while (!_anim.update(table, _deltaTime))
                yield return null;
        }

        /// <summary>
        /// Ends the inner move first, then marks this animation finished and stops its coroutine.
        /// </summary>
        public void forceFinish(BattleTableManager table)
        {
            _anim.forceFinish(table);
            finish(table);
        }
    }
}
