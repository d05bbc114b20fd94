using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>Cards enter the player's field; the variables are those of <see cref="MassMoveCardEventDefine"/>.</summary>
    public class MassEnterFieldEventDefine : EventDefine
    {
        public MassEnterFieldEventDefine() : base(0, "群体入场") { }
    }
}
