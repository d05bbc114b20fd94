using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A property of a card is hidden from a player or shown to them.</summary>
    public class ChangeCardPropVisibilityEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public const string PROP_NAME = "属性名";
        public const string PLAYER = "玩家";
        public const string INVISIBLE = "不可见";
        public ChangeCardPropVisibilityEventDefine() : base(0, "卡牌属性可见性更改") { }
    }
}
