using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A card enters the player's field.</summary>
    public class EnterFieldEventDefine : EventDefine
    {
        public const string PLAYER = "玩家";
        public const string CARD = "卡牌";
        public EnterFieldEventDefine() : base(0, "入场") { }
    }
}
