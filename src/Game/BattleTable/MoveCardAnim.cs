using UnityEngine;

namespace Game.BattleTable
{
    /// <summary>
    /// Moves a card from a table position onto a new anchor of a hand or a field along the table's move curve; the
    /// card then rests on its anchor.
    /// </summary>
    public abstract class MoveCardAnim : TableAnimation
    {
        public Vector3 startPosition;

        private readonly bool _startVisible;
        private CardTransAnim _move;
        protected TableCard _view;

        protected MoveCardAnim(Vector3 startPosition, bool startVisible)
        {
            this.startPosition = startPosition;
            _startVisible = startVisible;
        }

        /// <summary>The card, on a new anchor of the hand or field it goes to.</summary>
        protected abstract TableCard addCard(BattleTableManager table);

        public override bool update(BattleTableManager table, float deltaTime)
        {
            if (_move == null)
                start(table);
            if (!_move.update(table, deltaTime))
                return false;
            forceFinish(table);
            return true;
        }

        /// <summary>The card lands on its anchor at once.</summary>
        public virtual void forceFinish(BattleTableManager table)
        {
            if (_move == null)
                start(table);
            _view.transform.localPosition = Vector3.zero;
            finish(table);
        }

        private void start(BattleTableManager table)
        {
            _view = addCard(table);
            _view.transform.position = table.TableToWorldPosition(startPosition);
            _view.visible = _startVisible;
            _move = new CardTransAnim(_view, _view.transform.parent, _view.transform.localScale, table.moveCurve);
        }
    }
}
