using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A property of a buff is set.</summary>
    public class BuffPropertyChangeEventDefine : EventDefine
    {
        public const string BUFF = "增益";
        public const string PROP_NAME = "属性名";
        public const string VALUE = "值";
        public BuffPropertyChangeEventDefine() : base(0, "增益属性更改") { }
    }
}
