using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A buff is taken off the card; var 是否成功 tells whether it was on it.</summary>
    public class RemoveBuffEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public const string BUFF = "增益";
        public const string SUCCESS = "是否成功";
        public RemoveBuffEventDefine() : base(0, "移除增益") { }
    }
}
