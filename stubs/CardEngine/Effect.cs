// Stand-in for the card engine's effect: what a card or buff does, the define it belongs to, and whom it can target.
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine
{
    public class Effect
    {
        public DefineReference cardDefineRef;
        public DefineReference buffDefineRef;

        /// <summary>The cards the effect can still target: every card in the players' piles that is not selected yet.</summary>
        public virtual Card[] getAvaliableTargets(CardEngine game, Card card, Buff buff, Card[] selectedTargets)
        {
            var selected = selectedTargets ?? new Card[0];
            return game.players.SelectMany(p => p.getPiles()).SelectMany(p => (Card[])p).Where(c => !selected.Contains(c)).ToArray();
        }
    }
}
