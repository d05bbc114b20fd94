using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The card's charge level is set to var 值.</summary>
    public class BeChargedEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public const string VALUE = "值";
        public BeChargedEventDefine() : base(0, "蓄力") { }
    }
}
