// Stand-in for the card engine's list-node markers: a method that handles a list node of the editor, the generic
// handler type it belongs to, and the parameters taken from the node's items.
using System;

namespace TouhouCardEngine
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class ListActionNodeMethodAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class DynamicActionHandlerAttribute : Attribute
    {
        public DynamicActionHandlerAttribute(Type handlerType)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
    public class ItemNodeAttribute : Attribute
    {
        public ItemNodeAttribute(int index)
        {
        }
    }

    /// <summary>The generic list-node handler type that list-node methods name.</summary>
    public class ListNodeGenerics
    {
    }
}
