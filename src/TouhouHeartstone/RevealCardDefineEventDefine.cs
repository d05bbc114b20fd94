using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A card define is shown to the players, except those it is invisible for.</summary>
    public class RevealCardDefineEventDefine : EventDefine
    {
        public const string CARD_DEFINE = "卡牌定义";
        public const string PLAYER = "玩家";
        public const string INVISIBLE_FOR_SELF = "自己不可见";
        public const string INVISIBLE_FOR_OPPONENT = "对手不可见";
        public RevealCardDefineEventDefine() : base(0, "展示卡牌定义") { }
    }
}
