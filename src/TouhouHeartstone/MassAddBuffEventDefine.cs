using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A buff of the define is put on each card; var 增益 holds the buffs.</summary>
    public class MassAddBuffEventDefine : EventDefine
    {
        public const string CARDS = "卡牌";
        public const string BUFF_DEFINE = "增益定义";
        public const string BUFFS = "增益";
        public MassAddBuffEventDefine() : base(0, "群体添加增益") { }
    }
}
