using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>Cards go into the player's deck; the variables are those of <see cref="MassMoveCardEventDefine"/>.</summary>
    public class MassShuffleToDeckEventDefine : EventDefine
    {
        public MassShuffleToDeckEventDefine() : base(0, "群体洗入牌库") { }
    }
}
