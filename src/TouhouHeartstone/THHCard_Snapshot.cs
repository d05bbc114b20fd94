/*
 * Card snapshot rules split two ways: type checks and effect checks read the snapshot's define,
 * while stats, keywords, tags and charge read its saved state with the game passed on. So the
 * define decides what a card is and which effects it has, and the state decides its numbers.
 */
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's rules read on a card snapshot: the same as on the card as it was then.</summary>
    public static partial class THHCard
    {
        public static bool isSpell(this CardSnapshot card) => card.define.isSpell();
        public static bool isServant(this CardSnapshot card) => card.define.isServant();
        public static bool isMaster(this CardSnapshot card) => card.define.isMaster();
        public static bool isSkill(this CardSnapshot card) => card.define.isSkill();
        public static bool isItem(this CardSnapshot card) => card.define.isItem();
        /// <summary>
        /// Keyword and tag checks go to the state, so a keyword the card held only through a buff
        /// when the snapshot was taken still counts.
        /// </summary>
        public static bool hasKeyword(this CardSnapshot card, CardEngine game, string keyword) => card.state.hasKeyword(game, keyword);
        public static bool hasTag(this CardSnapshot card, CardEngine game, string tag) => card.state.hasTag(game, tag);
        /// <summary>
        /// This one is declared without this, so it is called as THHCard.getTags(card, game) and
        /// not as an extension.
        /// </summary>
        public static string[] getTags(CardSnapshot card, CardEngine game) => card.state.getTags(game);
        public static int getCost(this CardSnapshot card, CardEngine game) => card.state.getCost(game);
        public static int getAttack(this CardSnapshot card, CardEngine game) => card.state.getAttack(game);
        public static int getLife(this CardSnapshot card, CardEngine game) => card.state.getLife(game);
        public static int getCurrentLife(this CardSnapshot card, CardEngine game) => card.state.getCurrentLife(game);
        /// <summary>
        /// Armor has no getter of its own on the state, so the raw ARMOR property is read and
        /// passed through toInt.
        /// </summary>
        public static int getArmor(this CardSnapshot card, CardEngine game) => toInt(card.state.getProp(game, CARD.ARMOR));
        /// <summary>
        /// The state is handed to the Card overloads, so a snapshot is charged exactly when its
        /// saved charge level is above zero.
        /// </summary>
        public static bool isCharged(this CardSnapshot card, CardEngine game) => isCharged(card.state, game);
        public static int getChargedLevel(this CardSnapshot card, CardEngine game) => getChargedLevel(card.state, game);
        /// <summary>
        /// These three read the define's effect list rather than the state, so they answer the same
        /// for every snapshot of one define.
        /// </summary>
        public static bool hasBattlecry(this CardSnapshot card, CardEngine game) => EffectHelper.hasBattlecry(card.define.getEffects());
        public static bool hasDeathRattle(this CardSnapshot card, CardEngine game) => EffectHelper.hasDeathRattles(card.define.getEffects());
        public static bool isTrap(this CardSnapshot card, CardEngine game) => EffectHelper.hasTrap(card.define.getEffects());
    }
}
