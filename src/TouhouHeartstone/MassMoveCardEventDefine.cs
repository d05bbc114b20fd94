using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>Cards move to one of the player's piles; var 移动的卡牌 holds those that did.</summary>
    public class MassMoveCardEventDefine : EventDefine
    {
        public const string PLAYER = "玩家";
        public const string CARDS = "卡牌";
        public const string MOVED = "移动的卡牌";
        public MassMoveCardEventDefine() : base(0, "群体移动卡牌") { }
    }
}
