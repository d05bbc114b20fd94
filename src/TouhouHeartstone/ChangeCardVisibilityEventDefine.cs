using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A card is hidden from a player or shown to them.</summary>
    public class ChangeCardVisibilityEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public const string PLAYER = "玩家";
        public const string VISIBLE = "可见";
        public ChangeCardVisibilityEventDefine() : base(0, "卡牌可见性更改") { }
    }
}
