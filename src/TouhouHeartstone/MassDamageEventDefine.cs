/*
 * Names the mass-damage event and the keys for its cards, source and value, which the split-damage
 * event also uses.
 */
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>Each card takes the damage.</summary>
    public class MassDamageEventDefine : EventDefine
    {
        public const string CARDS = "卡牌";
        public const string SOURCE = "伤害来源";
        public const string VALUE = "伤害值";
        public MassDamageEventDefine() : base(0, "群体伤害") { }
    }
}
