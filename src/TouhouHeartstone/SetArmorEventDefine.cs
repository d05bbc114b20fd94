using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The card's armor is set to var 值.</summary>
    public class SetArmorEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public const string VALUE = "值";
        public SetArmorEventDefine() : base(0, "护甲改变") { }
    }
}
