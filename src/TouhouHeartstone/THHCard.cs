using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's rules on cards: moves and properties.</summary>
    public static partial class THHCard
    {
        /// <summary>Card property: the spell damage the card adds to its owner's spells.</summary>
        public const string SPELL_DAMAGE = "spellDamage";
        /// <summary>Card properties of the define that buffs change (the names of the engine's modifiers).</summary>
        public const string COST = "cost";
        public const string ATTACK = "attack";
        public const string LIFE = "life";
        public const string KEYWORDS = "keywords";
        public const string TAGS = "tags";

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
            var arg = new EventArg(new MoveCardEventDefine());
            arg.setVar(MoveCardEventDefine.CARD, card);
            arg.setVar(MoveCardEventDefine.FROM_PILE, from ?? card.pile);
            arg.setVar(MoveCardEventDefine.TO_PILE, to);
            return game.triggers.doEvent(arg, a =>
            {
                a.setVar(MoveCardEventDefine.SUCCESS, move(card, a.getVar<Pile>(MoveCardEventDefine.FROM_PILE), a.getVar<Pile>(MoveCardEventDefine.TO_PILE), position));
                return Task.CompletedTask;
            });
        }

        public static Task<EventArg> setProp(this Card card, CardEngine game, string propName, object value)
        {
            var arg = new EventArg(new SetCardPropEventDefine());
            arg.setVar(SetCardPropEventDefine.CARD, card);
            arg.setVar(SetCardPropEventDefine.PROP_NAME, propName);
            arg.setVar(SetCardPropEventDefine.VALUE, value);
            return game.triggers.doEvent(arg, a =>
            {
                card.setProp(propName, a.getVar<object>(SetCardPropEventDefine.VALUE));
                return Task.CompletedTask;
            });
        }

        /// <summary>The property as the game sees it: the card's own value (else its define's), changed by the
        /// modifiers of its buffs in the order they were added.</summary>
        public static object getProp(this Card card, CardEngine game, string propName)
        {
            var value = card.getProp(propName) ?? (card.define != null && card.define.propDict.TryGetValue(propName, out var defined) ? defined : null);
            foreach (var modifier in card.getBuffs().Select(b => b.define).OfType<GeneratedBuffDefine>().SelectMany(d => d.propModifierList).Where(m => m.propName == propName))
            {
                if (modifier.isSet)
                    value = modifier.value;
                else if (modifier.value is IEnumerable<string> added)
                    value = ((value as IEnumerable<string>) ?? Array.Empty<string>()).Union(added).ToArray();
                else
                    value = toInt(value) + toInt(modifier.value);
            }
            return value;
        }

        internal static int toInt(object value) => value == null ? 0 : Convert.ToInt32(value);

        public static int getCost(this Card card, CardEngine game) => toInt(card.getProp(game, COST));
        public static int getAttack(this Card card, CardEngine game) => toInt(card.getProp(game, ATTACK));
        /// <summary>The most life the card has.</summary>
        public static int getLife(this Card card, CardEngine game) => toInt(card.getProp(game, LIFE));
        /// <summary>The life the card has now: its most life until it is damaged.</summary>
        public static int getCurrentLife(this Card card, CardEngine game) => card.getProp(CARD.CURRENT_LIFE) != null ? toInt(card.getProp(CARD.CURRENT_LIFE)) : card.getLife(game);
        public static int getSpellDamage(this Card card, CardEngine game) => toInt(card.getProp(game, SPELL_DAMAGE));
        public static string[] getTags(this Card card, CardEngine game) => (card.getProp(game, TAGS) as IEnumerable<string>)?.ToArray() ?? Array.Empty<string>();
        public static bool hasTag(this Card card, CardEngine game, string tag) => card.getTags(game).Contains(tag);
        public static bool hasKeyword(this Card card, CardEngine game, string keyword) => (card.getProp(game, KEYWORDS) as IEnumerable<string>)?.Contains(keyword) == true;

        public static bool isSpell(Card card) => card.define.isSpell();
        public static bool isServant(Card card) => card.define.isServant();
        public static bool isMaster(Card card) => card.define.isMaster();
        public static bool isSkill(Card card) => card.define.isSkill();
        public static bool isItem(Card card) => card.define.isItem();

        /// <summary>One of the cards, by the game's random source; null when there are none.</summary>
        public static Card random(this Card[] cards, CardEngine game) => cards.Length == 0 ? null : cards[game.randomInt(0, cards.Length - 1)];

        public static bool isUsed(this Card card, CardEngine game) => card.getProp(CARD.IS_USED) is true;
        public static Task<EventArg> setUsed(this Card card, CardEngine game, bool value) => card.setProp(game, CARD.IS_USED, value);
        /// <summary>Marks the card dead.</summary>
        public static Task<EventArg> kill(this Card card, CardEngine game) => card.setProp(game, CARD.ISDEAD, true);
    }
}
