// Stand-in for the card engine's record of a finished event: its variables, with each card as the state it had then.
namespace TouhouCardEngine
{
    public class EventRecord
    {
        internal EventRecord(EventArg eventArg)
        {
            this.eventArg = eventArg;
        }

        public EventArg eventArg { get; }

        /// <summary>The variable; a card is given as its <see cref="CardState"/> when the event's change was done.</summary>
        public object getVar(string name)
        {
            var value = eventArg.getVar(name);
            return value is Card card ? new CardState(card, eventArg.afterMoment) : value;
        }
    }

    /// <summary>A card as it was at a moment of its changes.</summary>
    public class CardState
    {
        public CardState(Card card, int stateIndex)
        {
            this.card = card;
            this.stateIndex = stateIndex;
        }

        public Card card { get; }
        public int stateIndex { get; }
    }
}
