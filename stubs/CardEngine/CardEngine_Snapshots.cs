// Stand-in for the card engine's card snapshots: the card now, or as it was before or after an event.
namespace TouhouCardEngine
{
    public partial class CardEngine
    {
        public CardSnapshot snapshotCard(Card card) => new CardSnapshot(card, Card.currentMoment);

        /// <summary>The card as it was when the event started.</summary>
        public CardSnapshot getCardSnapshotBeforeEvent(Card card, EventArg eventArg) => new CardSnapshot(card, eventArg.beforeMoment);

        /// <summary>The card as it was when the event's change was done (now, while the change is not done yet).</summary>
        public CardSnapshot getCardSnapshotAfterEvent(Card card, EventArg eventArg) => new CardSnapshot(card, eventArg.afterMoment < 0 ? Card.currentMoment : eventArg.afterMoment);
    }
}
