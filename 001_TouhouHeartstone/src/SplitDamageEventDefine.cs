using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The damage is split one point at a time among random cards.</summary>
    public class SplitDamageEventDefine : EventDefine
    {
        public const string CARDS = "卡牌";
        public const string SOURCE = "伤害源";
        public const string VALUE = "伤害值";
        public SplitDamageEventDefine() : base(0, "分配伤害") { }
    }
}
