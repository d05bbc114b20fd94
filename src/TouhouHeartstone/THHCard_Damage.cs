/*
 * Deals damage, changes armor and discards cards, each step raised as a trigger event whose action
 * rereads the event's variables so triggers may change them. Mass variants raise one outer event
 * whose action raises one inner event per card through the Obsolete helpers, which return those
 * inner events; the other variants return the outer event. Armor absorbs damage before current
 * life.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's rules on cards: damage, armor and discards.</summary>
    public static partial class THHCard
    {
        /// <summary>The card takes the damage: its armor takes what it can, its life the rest.</summary>
        static Task<EventArg> damage(Card card, CardEngine game, Card source, int value)
        {
            var arg = new EventArg(new DamageEventDefine());
            arg.setVar(DamageEventDefine.CARD, card);
            arg.setVar(DamageEventDefine.SOURCE, source);
            arg.setVar(DamageEventDefine.VALUE, value);
            return game.triggers.doEvent(arg, a =>
            {
                // The card is reread from the event, so a trigger may redirect the damage.
                card = a.getVar<Card>(DamageEventDefine.CARD);
                int damage = a.getVar<int>(DamageEventDefine.VALUE), armor = toInt(card.getProp(CARD.ARMOR));
                // Armor takes up to the whole damage: armor 3 and damage 5 absorb 3, leaving armor
                // 0 and life down by 2. Negative damage absorbs nothing and raises current life.
                int absorbed = Math.Max(0, Math.Min(armor, damage));
                if (absorbed > 0)
                    card.setProp(CARD.ARMOR, armor - absorbed);
                // An unset current life starts from the card's most life through getCurrentLife;
                // the result is not clamped here.
                card.setProp(CARD.CURRENT_LIFE, card.getCurrentLife(game) - (damage - absorbed));
                return Task.CompletedTask;
            });
        }

        /// <summary>Each card takes the damage, one damage event each.</summary>
        public static async Task<EventArg[]> damageObsolete(this Card[] cards, CardEngine game, Card source, int value)
        {
            var events = new List<EventArg>();
            // Null cards are skipped and each damage event is awaited in turn, so one card's
            // damage and its triggers finish before the next card's.
            foreach (var card in cards.Where(c => c != null))
                events.Add(await damage(card, game, source, value).ConfigureAwait(false));
            return events.ToArray();
        }

        /// <summary>
        /// The per-card damage runs inside the mass event's action, on the card list as triggers
        /// left it.
        /// </summary>
        public static Task<EventArg> damage(this Card[] cards, CardEngine game, Card source, int value) => massDamage(new MassDamageEventDefine(), cards, game, source, value, (targets, a) => targets.damageObsolete(game, a.getVar<Card>(DamageEventDefine.SOURCE), a.getVar<int>(DamageEventDefine.VALUE)));

        /// <summary>The damage is dealt one point at a time, each to a random card; each card hit takes its points in one damage event.</summary>
        public static async Task<EventArg[]> damageByRandomObsolete(this Card[] cards, CardEngine game, Card source, int value)
        {
            var targets = cards.Where(c => c != null).ToArray();
            var hits = new Dictionary<Card, int>();
            // Each point goes to a random target, so one card can take several: value 3 over A and
            // B may give A two and B one, then two damage events. With no targets the loop stops
            // at once and no event is raised.
            for (int i = 0; i < value && targets.Length > 0; i++)
            {
                var target = targets.random(game);
                hits[target] = (hits.TryGetValue(target, out var count) ? count : 0) + 1;
            }
            var events = new List<EventArg>();
            foreach (var hit in hits)
                events.Add(await damage(hit.Key, game, source, hit.Value).ConfigureAwait(false));
            return events.ToArray();
        }

        public static Task<EventArg> damageByRandom(this Card[] cards, CardEngine game, Card source, int value) => massDamage(new SplitDamageEventDefine(), cards, game, source, value, (targets, a) => targets.damageByRandomObsolete(game, a.getVar<Card>(DamageEventDefine.SOURCE), a.getVar<int>(DamageEventDefine.VALUE)));

        /// <summary>Count different random cards take the damage.</summary>
        public static Task<EventArg[]> damageByRandomCountObsolete(this Card[] cards, CardEngine game, Card source, int value, int count) => cards.Where(c => c != null).randomTake(game, count).ToArray().damageObsolete(game, source, value);

        /// <summary>
        /// The random pick of non-null cards happens before the mass event is raised, so triggers
        /// see only the picked cards.
        /// </summary>
        public static Task<EventArg> damageByRandomCount(this Card[] cards, CardEngine game, Card source, int value, int count) => cards.Where(c => c != null).randomTake(game, count).ToArray().damage(game, source, value);

        /// <summary>
        /// Shared by damage and damageByRandom: the define decides which event triggers see, while
        /// the variables always use the MassDamageEventDefine keys.
        /// </summary>
        static Task<EventArg> massDamage(EventDefine define, Card[] cards, CardEngine game, Card source, int value, Func<Card[], EventArg, Task<EventArg[]>> deal)
        {
            var arg = new EventArg(define);
            arg.setVar(MassDamageEventDefine.CARDS, cards);
            arg.setVar(MassDamageEventDefine.SOURCE, source);
            arg.setVar(MassDamageEventDefine.VALUE, value);
            // A card list set to null by a trigger becomes empty, so no per-card event is raised.
            return game.triggers.doEvent(arg, a => deal(a.getVar<Card[]>(MassDamageEventDefine.CARDS) ?? Array.Empty<Card>(), a));
        }

        public static Task<EventArg> gainArmor(this Card card, CardEngine game, int count) => setArmor(card, game, count, +1);
        /// <summary>Armor never goes below 0.</summary>
        public static Task<EventArg> loseArmor(this Card card, CardEngine game, int count) => setArmor(card, game, count, -1);

        static Task<EventArg> setArmor(Card card, CardEngine game, int count, int sign)
        {
            // A null card gives a null result and raises no event.
            if (card == null)
                return Task.FromResult<EventArg>(null);
            var arg = new EventArg(new SetArmorEventDefine());
            arg.setVar(SetArmorEventDefine.CARD, card);
            // The new total is computed before the event and clamped at 0: armor 2 with loseArmor
            // 5 gives 0, and gainArmor with a negative count lowers armor.
            arg.setVar(SetArmorEventDefine.VALUE, Math.Max(0, toInt(card.getProp(CARD.ARMOR)) + sign * count));
            return game.triggers.doEvent(arg, a =>
            {
                // The value is reread, so a trigger may change it, and it is written without
                // clamping again.
                card.setProp(CARD.ARMOR, a.getVar<int>(SetArmorEventDefine.VALUE));
                return Task.CompletedTask;
            });
        }

        /// <summary>Each card goes to its owner's grave, one discard event each.</summary>
        public static async Task<EventArg[]> discardObsoleteMass(this Card[] cards, CardEngine game)
        {
            var events = new List<EventArg>();
            foreach (var card in cards.Where(c => c != null))
            {
                var arg = new EventArg(new DiscardEventDefine());
                arg.setVar(DiscardEventDefine.CARD, card);
                // The move reads the card's pile when the action runs and targets its owner's
                // grave at position -1; a card with no owner gets a null target, so the move
                // fails.
                events.Add(await game.triggers.doEvent(arg, a => card.moveCardFromPileToPile(game, card.pile, card.owner?.getGrave(), -1)).ConfigureAwait(false));
            }
            return events.ToArray();
        }

        public static Task<EventArg> discard(this Card[] cards, CardEngine game)
        {
            var arg = new EventArg(new MassDiscardEventDefine());
            arg.setVar(MassDiscardEventDefine.CARDS, cards);
            // A null list becomes empty, and each card's own discard event runs inside the mass
            // event's action.
            return game.triggers.doEvent(arg, a => (a.getVar<Card[]>(MassDiscardEventDefine.CARDS) ?? Array.Empty<Card>()).discardObsoleteMass(game));
        }
    }
}
