using System.Runtime.CompilerServices;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    public static partial class CardDefineHelper
    {
        /// <summary>Card define properties besides the stats (THHCard's names): whether the card is made by other cards only,
        /// its hero skill and its character.</summary>
        public const string IS_TOKEN = "isToken";
        public const string SKILL = "skill";
        public const string CHARACTER = "character";

        /// <summary>The defines made while a game runs (clones and conjoined defines): only these may be changed.</summary>
        static readonly ConditionalWeakTable<CardDefine, object> _editables = new ConditionalWeakTable<CardDefine, object>();

        public static int getCost(this CardDefine card) => THHCard.toInt(card.getProp<object>(THHCard.COST));
        public static int getAttack(CardDefine card) => THHCard.toInt(card.getProp<object>(THHCard.ATTACK));
        public static int getLife(CardDefine card) => THHCard.toInt(card.getProp<object>(THHCard.LIFE));
        public static int getSpellDamage(CardDefine card) => THHCard.toInt(card.getProp<object>(THHCard.SPELL_DAMAGE));
        public static bool isToken(this CardDefine card) => card.getProp<bool>(IS_TOKEN);

        /// <summary>A define of a loaded card pool is shared by every card of it and is not changed by a game.</summary>
        public static bool isEditable(CardDefine card) => _editables.TryGetValue(card, out _);
        internal static CardDefine makeEditable(CardDefine card)
        {
            _editables.AddOrUpdate(card, null);
            return card;
        }
    }
}
