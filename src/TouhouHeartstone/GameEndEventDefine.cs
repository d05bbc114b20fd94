using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game ends with the winners in var 获胜者.</summary>
    public class GameEndEventDefine : EventDefine
    {
        public const string WINNERS = "获胜者";
        public GameEndEventDefine() : base(0, "游戏结束") { }
    }
}
