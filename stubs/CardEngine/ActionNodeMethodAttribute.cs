// Stand-in for the card engine's node-method attribute: marks a static method as a graph node with a unique id.
using System;

namespace TouhouCardEngine
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class ActionNodeMethodAttribute : Attribute
    {
        public ActionNodeMethodAttribute(int id, string category, string editorName, NodeDefineType nodeDefineType, string[] obsoleteNames)
        {
            this.id = id;
            this.nodeDefineType = nodeDefineType;
        }

        public int id { get; }
        public NodeDefineType nodeDefineType { get; }
    }
}
