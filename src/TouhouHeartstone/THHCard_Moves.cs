using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's rules on cards: moves of several cards at once, copies.</summary>
    public static partial class THHCard
    {
        public static Task<EventArg> moveToField(this Card[] cards, CardEngine game, Player player) => massMove(new MassEnterFieldEventDefine(), cards, game, player, player.getField(), () => -1);
        public static Task<EventArg> returnToHand(this Card[] cards, CardEngine game, Player player) => massMove(new MassReturnHandEventDefine(), cards, game, player, player.getHand(), () => -1);
        /// <param name="top">On top of the deck (its first place), else each card at a random place.</param>
        public static Task<EventArg> moveToDeck(this Card[] cards, CardEngine game, Player player, bool top)
        {
            var deck = player.getDeck();
            return massMove(new MassShuffleToDeckEventDefine(), cards, game, player, deck, () => top ? 0 : game.randomInt(0, deck?.count ?? 0));
        }
        public static Task<EventArg> moveToGrave(this Card[] cards, CardEngine game, Player player) => massMove(new MassMoveCardEventDefine(), cards, game, player, player.getGrave(), () => -1);
        public static Task<EventArg> moveToWarp(this Card[] cards, CardEngine game, Player player) => massMove(new MassMoveCardEventDefine(), cards, game, player, player.getWarp(), () => -1);
        public static Task<EventArg> moveToHead(this Card[] cards, CardEngine game, Player player) => massMove(new MassMoveToHeadEventDefine(), cards, game, player, player.getHead(), () => -1);
        public static Task<EventArg> moveToHead(this Card card, CardEngine game, Player player) => card.moveCardFromPileToPile(game, card.pile, player.getHead(), -1);

        /// <summary>Moves each card from its pile to the target, one move event each; var 移动的卡牌 holds the cards that moved.</summary>
        static Task<EventArg> massMove(EventDefine define, Card[] cards, CardEngine game, Player player, Pile to, Func<int> position)
        {
            var arg = new EventArg(define);
            arg.setVar(MassMoveCardEventDefine.PLAYER, player);
            arg.setVar(MassMoveCardEventDefine.CARDS, cards);
            return game.triggers.doEvent(arg, async a =>
            {
                var moved = new List<Card>();
                foreach (var card in a.getVar<Card[]>(MassMoveCardEventDefine.CARDS) ?? Array.Empty<Card>())
                {
                    if (card != null && (await card.moveCardFromPileToPile(game, card.pile, to, position()).ConfigureAwait(false)).getVar<bool>(MoveCardEventDefine.SUCCESS))
                        moved.Add(card);
                }
                a.setVar(MassMoveCardEventDefine.MOVED, moved.ToArray());
            });
        }

        /// <summary>A new card of the same define with the card's properties and buffs, put into the pile (when one is given).</summary>
        public static async Task<Card> cloneCardTo(Card card, CardEngine game, Pile pile, int position)
        {
            var clone = game.createCard(card.define);
            foreach (var name in card.getPropNames())
                await clone.setProp(game, name, card.getProp(name)).ConfigureAwait(false);
            foreach (var buff in card.getBuffs())
                await addBuff(clone, game, buff.define).ConfigureAwait(false);
            if (pile != null)
                await clone.moveCardFromPileToPile(game, null, pile, position).ConfigureAwait(false);
            return clone;
        }
    }
}
