using TouhouCardEngine;
using UnityEngine;

namespace Game.BattleTable
{
    /// <summary>A card goes onto a field as a servant, at the index among the servants there; it lands face up.</summary>
    public class MoveToFieldAnim : MoveCardAnim
    {
        private readonly CardDescriptor _card;
        private readonly Pile _toPile;
        private readonly int _index;

        /// <param name="fromPosition">The card's place in the pile it leaves; -1 when not known. The move starts from startPosition either way.</param>
        public MoveToFieldAnim(CardDescriptor card, Vector3 startPosition, Pile fromPile, Pile toPile, int index, int fromPosition, bool startVisible) : base(startPosition, startVisible)
        {
            _card = card;
            _toPile = toPile;
            _index = index;
        }

        protected override TableCard addCard(BattleTableManager table)
        {
            return table.addServant(_card, _toPile, _index);
        }

        public override void forceFinish(BattleTableManager table)
        {
            base.forceFinish(table);
            _view.visible = true;
        }
    }
}
