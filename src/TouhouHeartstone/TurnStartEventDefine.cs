/*
 * Defines the turn-start event and its single variable, the player whose turn starts.
 */
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A player's turn starts.</summary>
    public class TurnStartEventDefine : EventDefine
    {
        public const string PLAYER = "玩家";
        public TurnStartEventDefine() : base(0, "回合开始") { }
    }
}
