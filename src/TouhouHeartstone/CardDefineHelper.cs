using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// What kind of card a define is.
    /// </summary>
    public static partial class CardDefineHelper
    {
        public const string MASTER_TYPE = "Master";
        public const string SPELL_TYPE = "Spell";
        public const string SERVANT_TYPE = "Servant";
        public const string SKILL_TYPE = "Skill";
        public const string ITEM_TYPE = "Item";
        /// <summary>A master is the hero a player plays as.</summary>
        public static bool isMaster(this CardDefine card) => card.type == MASTER_TYPE;
        public static bool isSpell(this CardDefine card) => card.type == SPELL_TYPE;
        public static bool isServant(this CardDefine card) => card.type == SERVANT_TYPE;
        public static bool isSkill(this CardDefine card) => card.type == SKILL_TYPE;
        public static bool isItem(this CardDefine card) => card.type == ITEM_TYPE;
    }
}
