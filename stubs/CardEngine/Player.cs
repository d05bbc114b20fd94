// Stand-in for the card engine's player: named piles of cards and properties.
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine
{
    public class Player
    {
        readonly List<Pile> piles = new List<Pile>();
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        public Pile getPile(string name) => piles.FirstOrDefault(p => p.name == name);
        public Pile[] getPiles() => piles.ToArray();

        public void addPile(CardEngine game, Pile pile)
        {
            pile.owner = this;
            piles.Add(pile);
        }

        public bool removePlayerPile(CardEngine game, Pile pile)
        {
            if (!piles.Remove(pile))
                return false;
            pile.owner = null;
            return true;
        }

        public object getProp(string name) => props.TryGetValue(name, out var value) ? value : null;
        public void setProp(CardEngine game, string name, object value) => props[name] = value;
    }
}
