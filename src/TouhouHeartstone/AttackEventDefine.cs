using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A card attacks var 目标卡牌.</summary>
    public class AttackEventDefine : EventDefine
    {
        public AttackEventDefine() : base(0, "攻击") { }
    }
}
