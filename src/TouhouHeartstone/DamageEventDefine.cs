using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A card takes damage: armor takes it first, life the rest.</summary>
    public class DamageEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public const string SOURCE = "伤害来源";
        public const string VALUE = "伤害值";
        public DamageEventDefine() : base(0, "伤害") { }
    }
}
