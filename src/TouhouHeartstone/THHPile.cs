using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's rules on piles: putting a card into one, as a move event.</summary>
    public static class THHPile
    {
        /// <summary>Puts the card at the end of the pile.</summary>
        public static Task<EventArg> add(Pile pile, CardEngine game, Card card) => insert(pile, game, card, -1);
        public static Task<EventArg> insert(Pile pile, CardEngine game, Card card, int position) => card.moveCardFromPileToPile(game, card.pile, pile, position);
    }
}
