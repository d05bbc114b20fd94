// Stand-in for the card engine's buff on a card: its define, an instance id and properties; the runtime injects the
// running buff into nodes.
using System.Collections.Generic;
using TouhouCardEngine.Interfaces;

namespace TouhouCardEngine
{
    public class Buff : IBuff
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        public Buff(BuffDefine define, int instanceID)
        {
            this.define = define;
            this.instanceID = instanceID;
        }

        public BuffDefine define { get; }
        public int instanceID { get; }
        public object getProp(string name) => props.TryGetValue(name, out var value) ? value : null;
        public void setProp(string name, object value) => props[name] = value;
    }
}
