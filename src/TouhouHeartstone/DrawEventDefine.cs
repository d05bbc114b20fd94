using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A player draws a card into the hand.</summary>
    public class DrawEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public DrawEventDefine() : base(0, "抽卡") { }
    }
}
