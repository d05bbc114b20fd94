using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A card is discarded to its owner's grave.</summary>
    public class DiscardEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public DiscardEventDefine() : base(0, "弃牌") { }
    }
}
