using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's rules on cards: moves and properties.</summary>
    public static class THHCard
    {
        /// <summary>Card property: the spell damage the card adds to its owner's spells.</summary>
        public const string SPELL_DAMAGE = "spellDamage";

        /// <summary>Moves the card when it is in the source pile (or in no pile) and the target has room.</summary>
        internal static bool move(Card card, Pile from, Pile to, int position)
        {
            if (to == null || from != card.pile || to.isFull)
                return false;
            from?.remove(card);
            return to.insert(card, position);
        }

        /// <param name="from">The pile the card is taken from; null means the pile it is in.</param>
        public static Task<EventArg> moveCardFromPileToPile(this Card card, CardEngine game, Pile from, Pile to, int position)
        {
            from = from ?? card.pile;
            var arg = new EventArg(new MoveCardEventDefine());
            arg.setVar(MoveCardEventDefine.CARD, card);
            arg.setVar(MoveCardEventDefine.FROM_PILE, from);
            arg.setVar(MoveCardEventDefine.TO_PILE, to);
            arg.setVar(MoveCardEventDefine.SUCCESS, move(card, from, to, position));
            return Task.FromResult(arg);
        }

        public static Task<EventArg> setProp(this Card card, CardEngine game, string propName, object value)
        {
            var arg = new EventArg(new SetCardPropEventDefine());
            arg.setVar(SetCardPropEventDefine.CARD, card);
            arg.setVar(SetCardPropEventDefine.PROP_NAME, propName);
            arg.setVar(SetCardPropEventDefine.VALUE, value);
            card.setProp(propName, value);
            return Task.FromResult(arg);
        }

        public static bool isUsed(this Card card, CardEngine game) => card.getProp(CARD.IS_USED) is true;
        public static Task<EventArg> setUsed(this Card card, CardEngine game, bool value) => card.setProp(game, CARD.IS_USED, value);
        /// <summary>Marks the card dead.</summary>
        public static Task<EventArg> kill(this Card card, CardEngine game) => card.setProp(game, CARD.ISDEAD, true);
    }
}
