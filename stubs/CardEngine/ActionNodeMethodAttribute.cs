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
            this.category = category;
            this.editorName = editorName;
            this.nodeDefineType = nodeDefineType;
        }

        public int id { get; }
        public string category { get; }
        public string editorName { get; }
        public NodeDefineType nodeDefineType { get; }
    }
}
