// Stand-in for the card engine's event: its define and its variables.
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public partial class EventArg : IEventArg
    {
        readonly Dictionary<string, object> vars = new Dictionary<string, object>();

        public EventArg(EventDefine define)
        {
            this.define = define;
        }

        public EventDefine define { get; }

        /// <summary>The variable, or default when it is missing or of another type.</summary>
        public T getVar<T>(string name) => vars.TryGetValue(name, out var value) && value is T typed ? typed : default;
        public void setVar(string name, object value) => vars[name] = value;
    }
}
