using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>Cards go into the player's delay zone; the variables are those of <see cref="MassMoveCardEventDefine"/>.</summary>
    public class MassMoveToHeadEventDefine : EventDefine
    {
        public MassMoveToHeadEventDefine() : base(0, "群体置入延迟区") { }
    }
}
