// Stand-in for the card engine's record of card changes: each property change of a card is kept with the moment it
// happened, so a snapshot can be taken back to how the card was at an earlier moment; a new define resets them.
using System.Collections.Generic;
using System.Threading;

namespace TouhouCardEngine
{
    public partial class Card
    {
        static int lastMoment;
        readonly List<(int moment, string name, bool had, object oldValue)> changes = new List<(int, string, bool, object)>();

        /// <summary>The moment of the last change of any card; every later change has a greater moment.</summary>
        internal static int currentMoment => Volatile.Read(ref lastMoment);

        object recordChange(string name, object value)
        {
            bool had = props.TryGetValue(name, out var oldValue);
            changes.Add((Interlocked.Increment(ref lastMoment), name, had, oldValue));
            return value;
        }

        /// <summary>The card becomes a card of the define; a reset also takes off the properties set on the card.</summary>
        public void setDefine(CardDefine define, bool reset)
        {
            this.define = define;
            if (!reset)
                return;
            foreach (var name in new List<string>(props.Keys))
            {
                recordChange(name, null);
                props.Remove(name);
            }
        }

        /// <summary>A card in no pile, of this card's define, with its buffs and with its properties as they were before the
        /// changes made after the moment.</summary>
        internal Card copyAt(int moment)
        {
            var copy = new Card(define);
            copy.buffs.AddRange(buffs);
            var result = copy.props;
            foreach (var prop in props)
                result[prop.Key] = prop.Value;
            for (int i = changes.Count - 1; i >= 0 && changes[i].moment > moment; i--)
            {
                if (changes[i].had)
                    result[changes[i].name] = changes[i].oldValue;
                else
                    result.Remove(changes[i].name);
            }
            return copy;
        }
    }
}
