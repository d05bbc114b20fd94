using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The damage is split one point at a time among random cards.</summary>
    public class SplitDamageEventDefine : EventDefine
    {
        public SplitDamageEventDefine() : base(0, "分配伤害") { }
    }
}
