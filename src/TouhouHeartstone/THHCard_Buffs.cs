/*
 * Puts buffs on cards and takes them off, each change wrapped in a trigger event so rules can act
 * around it and rewrite its variables. addBuffs raises one mass event whose action raises a
 * separate add event per card and collects the buff each reports; removeBuff reports whether the
 * buff came off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's rules on cards: buffs.</summary>
    public static partial class THHCard
    {
        /// <summary>Puts a buff of the define on each card; var 增益 holds the new buffs.</summary>
        public static Task<EventArg> addBuffs(this Card[] cards, CardEngine game, BuffDefine buffDefine)
        {
            var arg = new EventArg(new MassAddBuffEventDefine());
            arg.setVar(MassAddBuffEventDefine.CARDS, cards);
            arg.setVar(MassAddBuffEventDefine.BUFF_DEFINE, buffDefine);
            // The action reads the cards and the define back from the event, not from the
            // arguments, so changes made by triggers take effect.
            return game.triggers.doEvent(arg, async a =>
            {
                var buffs = new List<Buff>();
                // A null list acts as empty and null cards are skipped; each add event is awaited
                // before the next, so three cards with one null give two buffs in card order.
                foreach (var card in (a.getVar<Card[]>(MassAddBuffEventDefine.CARDS) ?? Array.Empty<Card>()).Where(c => c != null))
                    buffs.Add((await addBuff(card, game, a.getVar<BuffDefine>(MassAddBuffEventDefine.BUFF_DEFINE)).ConfigureAwait(false)).getVar<Buff>(AddBuffEventDefine.BUFF));
                a.setVar(MassAddBuffEventDefine.BUFFS, buffs.ToArray());
            });
        }

        static Task<EventArg> addBuff(Card card, CardEngine game, BuffDefine buffDefine)
        {
            var arg = new EventArg(new AddBuffEventDefine());
            arg.setVar(AddBuffEventDefine.CARD, card);
            arg.setVar(AddBuffEventDefine.BUFF_DEFINE, buffDefine);
            return game.triggers.doEvent(arg, a =>
            {
                // The buff the card makes is stored on the event so addBuffs can collect it.
                a.setVar(AddBuffEventDefine.BUFF, card.addBuff(a.getVar<BuffDefine>(AddBuffEventDefine.BUFF_DEFINE)));
                return Task.CompletedTask;
            });
        }

        /// <summary>Takes the buff off the card; var 是否成功 tells whether it was on it.</summary>
        public static Task<EventArg> removeBuff(Card card, CardEngine game, Buff buff)
        {
            var arg = new EventArg(new RemoveBuffEventDefine());
            arg.setVar(RemoveBuffEventDefine.CARD, card);
            arg.setVar(RemoveBuffEventDefine.BUFF, buff);
            return game.triggers.doEvent(arg, a =>
            {
                // The buff is reread from the event, so a trigger may swap which one is removed.
                a.setVar(RemoveBuffEventDefine.SUCCESS, card.removeBuff(a.getVar<Buff>(RemoveBuffEventDefine.BUFF)));
                return Task.CompletedTask;
            });
        }
    }
}
