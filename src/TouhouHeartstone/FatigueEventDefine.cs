using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The player's fatigue grows by one and the master takes that much damage.</summary>
    public class FatigueEventDefine : EventDefine
    {
        public const string PLAYER = "玩家";
        public const string VALUE = "疲劳层数";
        public FatigueEventDefine() : base(0, "疲劳") { }
    }
}
