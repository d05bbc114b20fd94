// Stand-in for the card engine's port definition: a port's key (the C# parameter name) and type.
using System;

namespace TouhouCardEngine
{
    public class PortDefine
    {
        public PortDefine(Type type, string name)
        {
            this.type = type;
            this.name = name;
        }

        /// <summary>The value type; typeof(ControlInput) for control ports.</summary>
        public Type type { get; }
        public string name { get; }
    }
}
