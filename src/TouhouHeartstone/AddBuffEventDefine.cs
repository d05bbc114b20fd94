using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A buff of the define is put on the card; var 增益 holds it.</summary>
    public class AddBuffEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public const string BUFF_DEFINE = "增益定义";
        public const string BUFF = "增益";
        public AddBuffEventDefine() : base(0, "添加增益") { }
    }
}
