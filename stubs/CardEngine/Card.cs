// Stand-in for the card engine's card: a define, the pile it is in (whose owner owns it), properties and buffs.
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine
{
    public class Card
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        readonly List<Buff> buffs = new List<Buff>();
        int lastBuffId;

        public Card(CardDefine define)
        {
            this.define = define;
        }

        public CardDefine define { get; }
        public Pile pile { get; internal set; }
        public Player owner => pile?.owner;

        public object getProp(string name) => props.TryGetValue(name, out var value) ? value : null;
        public void setProp(string name, object value) => props[name] = value;
        /// <summary>The names of the properties set on the card itself.</summary>
        public string[] getPropNames() => props.Keys.ToArray();

        /// <summary>The buffs on the card, oldest first.</summary>
        public Buff[] getBuffs() => buffs.ToArray();
        public bool hasBuff(BuffDefine define) => buffs.Any(b => b.define == define);
        /// <summary>Puts a new buff of the define on the card; each buff of a card has its own instance id.</summary>
        public Buff addBuff(BuffDefine define)
        {
            var buff = new Buff(define, ++lastBuffId);
            buffs.Add(buff);
            return buff;
        }
        public bool removeBuff(Buff buff) => buffs.Remove(buff);
    }
}
