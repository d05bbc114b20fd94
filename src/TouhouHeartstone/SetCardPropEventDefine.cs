using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A property of a card is set.</summary>
    public class SetCardPropEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public const string PROP_NAME = "属性名";
        public const string VALUE = "值";
        public SetCardPropEventDefine() : base(0, "修改卡牌属性") { }
    }
}
