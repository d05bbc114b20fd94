using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>Var 卡牌 becomes a card of var 卡牌定义; with var 是否重置 it loses what was set on it.</summary>
    public class SetCardDefineEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public const string CARD_DEFINE = "卡牌定义";
        public const string RESET = "是否重置";
        public SetCardDefineEventDefine() : base(0, "变形") { }
    }
}
