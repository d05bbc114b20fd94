using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A card is healed by var 值.</summary>
    public class HealEventDefine : EventDefine
    {
        public HealEventDefine() : base(0, "治疗") { }
    }
}
