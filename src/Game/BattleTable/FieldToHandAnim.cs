/*
 * Moves a card from the field back to a hand. It finds the card's servant view on the table, takes
 * that view's position as the start, and removes the view. It then runs a MoveToHandAnim between
 * the two piles each frame until that animation reports done.
 */
using System.Collections;
using UnityEngine;
using TouhouCardEngine;
using Collections.Pooled;
using System;
using GameCore;

namespace Game.BattleTable
{
    [Serializable]
    class FieldToHandAnim : TableAnimation
    {
        [SerializeField]
        private Transform _target;

        private int _cardId;
        private Pile _fromPile;
        private Pile _toPile;
        private int _position;

        public FieldToHandAnim(int cardId, Pile fromPile, Pile toPile, int position)
        {
            _cardId = cardId;
            _fromPile = fromPile;
            _toPile = toPile;
            _position = position;
        }

        public override IEnumerator update(BattleTableManager table)
        {
            Vector3 startPosition = Vector3.zero;
            // Without a servant view the move starts at the table origin. Positions passed on are
            // in table units, which is why the world position is converted.
            if (table.tryGetServant(_cardId, out var servantView))
            {
                startPosition = table.WorldToTablePosition(servantView.transform.position);

                table.removeServant(_cardId);
            }

            var anim = new MoveToHandAnim(table.getCardDescriptor(_cardId), startPosition, _fromPile, _toPile, _position, table.canSeeCard(_cardId));
            // _deltaTime holds the latest value given to the frame update. Whether the card is
            // shown face up comes from table.canSeeCard.
            while (!anim.update(table, _deltaTime))
            {
                yield return null;
            }
        }
    }
}
