using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A property of a buff is hidden from a player or shown to them.</summary>
    public class ChangeBuffPropVisibilityEventDefine : EventDefine
    {
        public const string BUFF = "增益";
        public const string PROP_NAME = "属性名";
        public const string PLAYER = "玩家";
        public const string INVISIBLE = "不可见";
        public ChangeBuffPropVisibilityEventDefine() : base(0, "增益属性可见性更改") { }
    }
}
