// Stand-in for the card engine's card snapshot: a copy of a card's define, owner and properties at one moment,
// which later changes of the card leave alone.
namespace TouhouCardEngine
{
    public class CardSnapshot
    {
        internal CardSnapshot(Card card, int moment)
        {
            this.card = card;
            define = card.define;
            owner = card.owner;
            this.moment = moment;
            state = card.copyAt(moment);
        }

        public Card card { get; }
        public CardDefine define { get; }
        public Player owner { get; }
        /// <summary>A card in no pile, with the card's define, buffs and properties as they were: the game's rules read it.</summary>
        public Card state { get; private set; }
        /// <summary>The moment of the card's changes that the snapshot shows.</summary>
        internal int moment { get; private set; }

        /// <summary>The property as it was on the card, else the define's.</summary>
        /// <param name="raw">The value on the card alone, without the define's.</param>
        public object getProp(CardEngine game, string name, bool raw)
        {
            var value = state.getProp(name);
            if (value != null || raw || define == null)
                return value;
            return define.propDict.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>Takes the snapshot back to the card as it was at an earlier moment.</summary>
        internal void revertTo(int earlier)
        {
            if (earlier >= moment)
                return;
            moment = earlier;
            state = card.copyAt(earlier);
        }
    }
}
