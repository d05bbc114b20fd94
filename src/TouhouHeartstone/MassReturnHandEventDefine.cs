using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>Cards return to the player's hand; the variables are those of <see cref="MassMoveCardEventDefine"/>.</summary>
    public class MassReturnHandEventDefine : EventDefine
    {
        public MassReturnHandEventDefine() : base(0, "群体进入手牌") { }
    }
}
