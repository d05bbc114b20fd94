using TouhouCardEngine;
using UnityEngine;

namespace Game.BattleTable
{
    /// <summary>A card goes into a hand at the position, its face shown when the table's player may see it.</summary>
    public class MoveToHandAnim : MoveCardAnim
    {
        private readonly CardDescriptor _card;
        private readonly Pile _toPile;
        private readonly int _position;

        public MoveToHandAnim(CardDescriptor card, Vector3 startPosition, Pile fromPile, Pile toPile, int position, bool visible) : base(startPosition, visible)
        {
            _card = card;
            _toPile = toPile;
            _position = position;
        }

        protected override TableCard addCard(BattleTableManager table)
        {
            return table.addHand(_card, _toPile, _position);
        }
    }
}
