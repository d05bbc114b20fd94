using System;
using TouhouCardEngine;

namespace UI
{
    /// <summary>
    /// The editor's kind of value for a C# type: arrays count as dimensions of their element's kind.
    /// </summary>
    public static class NodeValueTypeHelper
    {
        public static NodeValueType getNodeValueType(Type type)
        {
            int dimension = 0;
            while (type != null && type.IsArray)
            {
                dimension++;
                type = type.GetElementType();
            }
            if (type != null && typeof(BuffReference).IsAssignableFrom(type))
                return new NodeValueType(ActionNodeValueType.buffReference, dimension);
            if (type != null && typeof(DefineReference).IsAssignableFrom(type))
                return new NodeValueType(ActionNodeValueType.cardReference, dimension);
            return new NodeValueType(ActionNodeValueType.integer, dimension);
        }
    }
}
