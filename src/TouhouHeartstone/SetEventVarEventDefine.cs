using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A variable of another event is set to var 值.</summary>
    public class SetEventVarEventDefine : EventDefine
    {
        public const string EVENT = "事件";
        public const string VAR_NAME = "变量名";
        public const string VALUE = "值";
        public SetEventVarEventDefine() : base(0, "设置事件变量") { }
    }
}
