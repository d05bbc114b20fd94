using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>Each player reveals a card of the deck; the player wins with the higher cost.</summary>
    public class RevealDuelEventDefine : EventDefine
    {
        public const string PLAYER = "玩家";
        public const string WIN = "是否胜利";
        public const string SELF_CARD = "己方卡牌";
        public const string OPPONENT_CARD = "对方卡牌";
        public RevealDuelEventDefine() : base(0, "信仰对决") { }
    }
}
