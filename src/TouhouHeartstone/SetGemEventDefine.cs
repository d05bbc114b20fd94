using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The player's gem is set to var 值.</summary>
    public class SetGemEventDefine : EventDefine
    {
        public const string PLAYER = "玩家";
        public const string VALUE = "值";
        public SetGemEventDefine() : base(0, "设置灵力") { }
    }
}
