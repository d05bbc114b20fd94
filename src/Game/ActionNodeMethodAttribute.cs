/*
 * Attributes that mark action-node methods. The node's define type is derived from the attribute's
 * id through BuiltinActionDefineID.getNodeDefineType, so callers give only the id, category,
 * editor name and obsolete names.
 */
using System;
using TouhouCardEngine;
using System.Linq;

namespace Game {
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class THHActionMethodAttribute : ActionNodeMethodAttribute {
        public THHActionMethodAttribute(int id, string category, string editorName, params string[] obsoleteNames) :
            base(id, category, editorName, BuiltinActionDefineID.getNodeDefineType(id), obsoleteNames) {
        }
    }

    /// <summary>
    /// 将废弃的键名标记在该方法上
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class ObsoletedKeyMethodAttribute : THHActionMethodAttribute {
        public ObsoletedKeyMethodAttribute(int id, string category, string editorName, params string[] obsoleteNames) 
            : base(id, category, editorName, obsoleteNames.Append(editorName).ToArray()) {
        }
    }
}
