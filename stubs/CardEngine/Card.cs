// Stand-in for the card engine's card: a define, the pile it is in (whose owner owns it) and properties.
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class Card
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        public Card(CardDefine define)
        {
            this.define = define;
        }

        public CardDefine define { get; }
        public Pile pile { get; internal set; }
        public Player owner => pile?.owner;

        public object getProp(string name) => props.TryGetValue(name, out var value) ? value : null;
        public void setProp(string name, object value) => props[name] = value;
    }
}
