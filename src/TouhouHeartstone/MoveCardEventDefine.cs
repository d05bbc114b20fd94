using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A card moves from a pile to a pile; var 是否成功 tells whether it did.</summary>
    public class MoveCardEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public const string FROM_PILE = "源牌堆";
        public const string TO_PILE = "目标牌堆";
        public const string SUCCESS = "是否成功";
        public MoveCardEventDefine() : base(0, "卡牌移动") { }
    }
}
