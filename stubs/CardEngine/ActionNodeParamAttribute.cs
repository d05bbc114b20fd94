// Stand-in for the card engine's node-parameter attribute: marks a node method's parameter as a port and says whether it is an output.
using System;

namespace TouhouCardEngine
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    public class ActionNodeParamAttribute : Attribute
    {
        /// <param name="name">The port's label in the editor.</param>
        /// <param name="clearIfNull">Editor hint for constant inputs; the runtime does not use it.</param>
        /// <param name="outParam">Editor hint on return values; the runtime does not use it.</param>
        public ActionNodeParamAttribute(string name, bool clearIfNull = false, bool isParams = false, bool isOut = false,
            bool eventOutParam = false, bool outParam = false)
        {
            this.name = name;
            this.isOut = isOut || eventOutParam;
        }

        public string name { get; }
        /// <summary>The port is an output that the method writes itself (or a control branch for a ControlInput).</summary>
        public bool isOut { get; }
    }
}
