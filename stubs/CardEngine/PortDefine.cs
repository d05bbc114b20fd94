// Stand-in for the card engine's port definition: a port's key (the C# parameter name), label and type.
using System;

namespace TouhouCardEngine
{
    public class PortDefine
    {
        public PortDefine(Type type, string name, string displayName)
        {
            this.type = type;
            this.name = name;
            this.displayName = displayName;
        }

        /// <summary>The value type; typeof(ControlInput) for control ports.</summary>
        public Type type { get; }
        public string name { get; }
        public string displayName { get; }
    }
}
