using System;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's rules on players: their zones, gems, fatigue, drawing and spell damage.</summary>
    public static class THHPlayer
    {
        public static Pile getHand(this Player player) => player.getPile(nameof(PileFlag.hand));
        public static Pile getDeck(this Player player) => player.getPile(nameof(PileFlag.deck));
        public static Pile getGrave(this Player player) => player.getPile(nameof(PileFlag.grave));
        public static Pile getHead(this Player player) => player.getPile(nameof(PileFlag.head));
        public static Pile getWarp(this Player player) => player.getPile(nameof(PileFlag.warp));
        public static Pile getField(this Player player) => player.getPile(nameof(PileFlag.field));
        public static Card getMaster(this Player player) => first(player.getPile(nameof(PileFlag.master)));
        public static Card getSkill(this Player player) => first(player.getPile(nameof(PileFlag.skill)));
        public static Card getItem(this Player player) => first(player.getPile(nameof(PileFlag.item)));

        static Card first(Pile pile) => pile != null && pile.count > 0 ? pile[0] : null;

        /// <summary>The damage of a spell: the base damage plus the spell damage of the player's master and field cards.</summary>
        public static int getSpellDamage(this Player player, CardEngine game, int baseDamage, Card spell = null)
        {
            return baseDamage + new[] { player.getPile(nameof(PileFlag.master)), player.getPile(nameof(PileFlag.field)) }.SelectMany(p => (Card[])p)
                .Sum(c => c.getSpellDamage(game));
        }

        public static int getGem(Player player) => THHCard.toInt(player.getProp(PLAYER.GEM));
        public static int getMaxGem(Player player) => THHCard.toInt(player.getProp(PLAYER.MAXGEM));
        public static int getTurnCount(Player player) => THHCard.toInt(player.getProp(PLAYER.TURNCOUNT));
        public static int getFatigue(Player player) => THHCard.toInt(player.getProp(PLAYER.FATIGUE));
        public static void setFatigue(Player player, CardEngine game, int value) => player.setProp(game, PLAYER.FATIGUE, value);

        public static Task<EventArg> setGem(Player player, CardEngine game, int value) => setProp(new SetGemEventDefine(), player, game, PLAYER.GEM, value);
        public static Task<EventArg> setMaxGem(Player player, CardEngine game, int value) => setProp(new SetMaxGemEventDefine(), player, game, PLAYER.MAXGEM, value);

        /// <summary>Sets the property to the event's var 值 (a before trigger may change it).</summary>
        static Task<EventArg> setProp(EventDefine define, Player player, CardEngine game, string propName, int value)
        {
            var arg = new EventArg(define);
            arg.setVar(SetGemEventDefine.PLAYER, player);
            arg.setVar(SetGemEventDefine.VALUE, value);
            return game.triggers.doEvent(arg, a =>
            {
                player.setProp(game, propName, a.getVar<int>(SetGemEventDefine.VALUE));
                return Task.CompletedTask;
            });
        }

        /// <summary>The player's fatigue grows by one, then the master takes that much damage.</summary>
        public static Task<EventArg> fatigue(Player player, CardEngine game)
        {
            var arg = new EventArg(new FatigueEventDefine());
            arg.setVar(FatigueEventDefine.PLAYER, player);
            return game.triggers.doEvent(arg, a =>
            {
                int fatigue = getFatigue(player) + 1;
                setFatigue(player, game, fatigue);
                a.setVar(FatigueEventDefine.VALUE, fatigue);
                return new[] { player.getMaster() }.damageObsolete(game, null, fatigue);
            });
        }

        /// <summary>Each player reveals a random card of the deck that passes the filter; the player wins with the higher cost.</summary>
        public static Task<EventArg> revealDuel(Player player, CardEngine game, Func<Card, bool> filter)
        {
            var arg = new EventArg(new RevealDuelEventDefine());
            arg.setVar(RevealDuelEventDefine.PLAYER, player);
            return game.triggers.doEvent(arg, a =>
            {
                Card reveal(Player p) => p == null ? null : ((Card[])p.getDeck()).Where(filter).ToArray().random(game);
                Card self = reveal(player), opponent = reveal(game.getOpponent(player));
                a.setVar(RevealDuelEventDefine.SELF_CARD, self);
                a.setVar(RevealDuelEventDefine.OPPONENT_CARD, opponent);
                a.setVar(RevealDuelEventDefine.WIN, self != null && (opponent == null || self.getCost(game) > opponent.getCost(game)));
                return Task.CompletedTask;
            });
        }

        /// <summary>Draws the top card of the deck (its first); nothing happens when the deck is empty.</summary>
        public static Task draw(Player player, CardEngine game, out EventArg drawEvent, out EventArg burnEvent)
        {
            var top = first(player.getDeck());
            if (top != null)
                return player.draw(game, top, out drawEvent, out burnEvent);
            drawEvent = burnEvent = null;
            return Task.CompletedTask;
        }

        /// <summary>Draws the card into the hand; when the hand is full, the card is burnt to the grave instead.</summary>
        public static Task draw(this Player player, CardEngine game, Card card, out EventArg drawEvent, out EventArg burnEvent)
        {
            var hand = player.getHand();
            bool burn = hand == null || hand.isFull;
            var arg = burn ? new EventArg(new BurnEventDefine()) : new EventArg(new DrawEventDefine());
            arg.setVar(DrawEventDefine.CARD, card);
            drawEvent = burn ? null : arg;
            burnEvent = burn ? arg : null;
            return game.triggers.doEvent(arg, a => card.moveCardFromPileToPile(game, card.pile, burn ? player.getGrave() : hand, -1));
        }

        /// <summary>Equips the card from the pile; the item equipped before goes to the grave.</summary>
        public static Task<EventArg> equip(Player player, CardEngine game, Pile from, Card card)
        {
            var arg = new EventArg(new EquipItemEventDefine());
            arg.setVar(EquipItemEventDefine.PLAYER, player);
            arg.setVar(EquipItemEventDefine.CARD, card);
            return game.triggers.doEvent(arg, async a =>
            {
                var old = player.getItem();
                if (old != null)
                    await old.moveCardFromPileToPile(game, old.pile, player.getGrave(), -1).ConfigureAwait(false);
                await card.moveCardFromPileToPile(game, from, player.getPile(nameof(PileFlag.item)), -1).ConfigureAwait(false);
            });
        }

        /// <summary>A new card of the define enters the player's field; var 卡牌 holds it.</summary>
        public static Task<EventArg> createToken(Player player, CardEngine game, CardDefine define)
        {
            var card = game.createCard(define);
            var arg = new EventArg(new EnterFieldEventDefine());
            arg.setVar(EnterFieldEventDefine.PLAYER, player);
            arg.setVar(EnterFieldEventDefine.CARD, card);
            return game.triggers.doEvent(arg, a => card.moveCardFromPileToPile(game, null, player.getField(), -1));
        }
    }
}
