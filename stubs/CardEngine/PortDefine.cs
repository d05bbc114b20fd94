// Stand-in for the card engine's port definition: a port's key (the C# parameter name), type and label.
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
        /// <summary>The port's label in the editor.</summary>
        public string displayName { get; set; }

        public string getDisplayName() => displayName ?? name;
        public string[] getDisplayNameArgs() => Array.Empty<string>();
    }
}
