using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A drawn card goes to the grave because the hand is full.</summary>
    public class BurnEventDefine : EventDefine
    {
        public BurnEventDefine() : base(0, "爆牌") { }
    }
}
