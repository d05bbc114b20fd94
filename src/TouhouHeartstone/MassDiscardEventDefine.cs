using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>Cards are discarded, each to its owner's grave.</summary>
    public class MassDiscardEventDefine : EventDefine
    {
        public const string CARDS = "卡牌";
        public MassDiscardEventDefine() : base(0, "群体弃牌") { }
    }
}
