/*
 * Card visibility is kept as Player arrays stored in card properties: one property for the whole
 * card and one for each property name, under INVISIBLE_TO plus that name. Each change is raised as
 * an engine event through game.triggers.doEvent, and the change itself reads its flag back from
 * the event arg. The isXxx readers look at the stored arrays directly without raising an event.
 * Charge level is stored the same way, as a card property set through its own event.
 */
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's rules on cards: who sees them, charge, control.</summary>
    public static partial class THHCard
    {
        /// <summary>Card property: the players the card is hidden from (a card is seen by all until hidden).</summary>
        public const string HIDDEN_FROM = "hiddenFrom";

        public static Task<EventArg> setPropInvisibleTo(this Card card, CardEngine game, string propName, Player player, bool invisible)
        {
            var arg = new EventArg(new ChangeCardPropVisibilityEventDefine());
            arg.setVar(ChangeCardPropVisibilityEventDefine.CARD, card);
            arg.setVar(ChangeCardPropVisibilityEventDefine.PROP_NAME, propName);
            arg.setVar(ChangeCardPropVisibilityEventDefine.PLAYER, player);
            arg.setVar(ChangeCardPropVisibilityEventDefine.INVISIBLE, invisible);
            // The invisible flag comes from the event arg, but the card, the prop name and the
            // player come from the parameters, so only a change to the flag alters what is stored.
            return game.triggers.doEvent(arg, a =>
            {
                card.setProp(THHBuff.INVISIBLE_TO + propName, THHBuff.hide(card.getProp(THHBuff.INVISIBLE_TO + propName), player, a.getVar<bool>(ChangeCardPropVisibilityEventDefine.INVISIBLE)));
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// A missing property, or one that is not a Player[], counts as visible, because the null
        /// from the as-cast makes == true false.
        /// </summary>
        public static bool isPropInvisibleTo(this Card card, string propName, Player player) => (card.getProp(THHBuff.INVISIBLE_TO + propName) as Player[])?.Contains(player) == true;

        public static Task<EventArg> setCardVisibleTo(this Card card, CardEngine game, Player player, bool visible)
        {
            var arg = new EventArg(new ChangeCardVisibilityEventDefine());
            arg.setVar(ChangeCardVisibilityEventDefine.CARD, card);
            arg.setVar(ChangeCardVisibilityEventDefine.PLAYER, player);
            arg.setVar(ChangeCardVisibilityEventDefine.VISIBLE, visible);
            return game.triggers.doEvent(arg, a =>
            {
                // The hidden flag is the negation of VISIBLE, so setting visible to true passes
                // false to hide for this player.
                card.setProp(HIDDEN_FROM, THHBuff.hide(card.getProp(HIDDEN_FROM), player, !a.getVar<bool>(ChangeCardVisibilityEventDefine.VISIBLE)));
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// A card with no HIDDEN_FROM array is visible to everyone; != true turns the null from the
        /// cast into true.
        /// </summary>
        public static bool isCardVisibleTo(this Card card, Player player) => (card.getProp(HIDDEN_FROM) as Player[])?.Contains(player) != true;

        /// <summary>
        /// Charged means a level above zero, so a level of 0 or a negative level is not charged.
        /// </summary>
        public static bool isCharged(Card card, CardEngine game) => getChargedLevel(card, game) > 0;
        public static int getChargedLevel(Card card, CardEngine game) => toInt(card.getProp(game, CARD.CHARGED_LEVEL));

        public static Task<EventArg> setChargeLevel(Card card, CardEngine game, int level)
        {
            var arg = new EventArg(new BeChargedEventDefine());
            arg.setVar(BeChargedEventDefine.CARD, card);
            arg.setVar(BeChargedEventDefine.VALUE, level);
            return game.triggers.doEvent(arg, a =>
            {
                // The level stored is the one on the event arg when the change runs, not
                // necessarily the level argument.
                card.setProp(CARD.CHARGED_LEVEL, a.getVar<int>(BeChargedEventDefine.VALUE));
                return Task.CompletedTask;
            });
        }

        /// <summary>The card moves to the player's pile of the same name as the one it is in (the field when it is in none).</summary>
        public static Task<EventArg> takeControl(Card card, CardEngine game, Player player, int position) => card.moveCardFromPileToPile(game, card.pile, player.getPile(card.pile?.name ?? nameof(PileFlag.field)), position);
    }
}
