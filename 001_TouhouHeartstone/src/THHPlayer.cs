using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's rules on players: their zones, drawing and spell damage.</summary>
    public static class THHPlayer
    {
        public static Pile getHand(this Player player) => player.getPile(nameof(PileFlag.hand));
        public static Pile getDeck(this Player player) => player.getPile(nameof(PileFlag.deck));
        public static Pile getGrave(this Player player) => player.getPile(nameof(PileFlag.grave));
        public static Pile getHead(this Player player) => player.getPile(nameof(PileFlag.head));
        public static Pile getWarp(this Player player) => player.getPile(nameof(PileFlag.warp));
        public static Card getMaster(this Player player) => first(player.getPile(nameof(PileFlag.master)));
        public static Card getSkill(this Player player) => first(player.getPile(nameof(PileFlag.skill)));
        public static Card getItem(this Player player) => first(player.getPile(nameof(PileFlag.item)));

        static Card first(Pile pile) => pile != null && pile.count > 0 ? pile[0] : null;

        /// <summary>The damage of a spell: the base damage plus the spell damage of the player's master and field cards.</summary>
        public static int getSpellDamage(this Player player, CardEngine game, int baseDamage, Card spell = null)
        {
            return baseDamage + new[] { player.getPile(nameof(PileFlag.master)), player.getPile(nameof(PileFlag.field)) }.SelectMany(p => (Card[])p)
                .Sum(c => c.getProp(THHCard.SPELL_DAMAGE) is int bonus ? bonus : 0);
        }

        /// <summary>Draws the card into the hand; when the hand is full, the card is burnt to the grave instead.</summary>
        public static Task draw(this Player player, CardEngine game, Card card, out EventArg drawEvent, out EventArg burnEvent)
        {
            var hand = player.getHand();
            bool burn = hand == null || hand.isFull;
            var arg = burn ? new EventArg(new BurnEventDefine()) : new EventArg(new DrawEventDefine());
            arg.setVar(DrawEventDefine.CARD, card);
            THHCard.move(card, card.pile, burn ? player.getGrave() : hand, -1);
            drawEvent = burn ? null : arg;
            burnEvent = burn ? arg : null;
            return Task.CompletedTask;
        }
    }
}
