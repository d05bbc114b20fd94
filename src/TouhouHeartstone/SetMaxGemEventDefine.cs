using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The player's most gem is set to var 值.</summary>
    public class SetMaxGemEventDefine : EventDefine
    {
        public SetMaxGemEventDefine() : base(0, "设置灵力上限") { }
    }
}
