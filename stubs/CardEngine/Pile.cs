// Stand-in for the card engine's pile: an ordered, named set of cards that a player owns.
using System;
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class Pile
    {
        readonly List<Card> cards = new List<Card>();
        readonly int capacity;

        /// <param name="capacity">The most cards the pile holds; 0 or less means no limit.</param>
        public Pile(string name, int capacity)
        {
            this.name = name;
            this.capacity = capacity;
        }

        public string name { get; }
        public Player owner { get; internal set; }
        public int count => cards.Count;
        public bool isFull => capacity > 0 && cards.Count >= capacity;
        public Card this[int index] => cards[index];

        /// <summary>Puts the card at the position (at the end when the position is outside the pile); false when full.</summary>
        public bool insert(Card card, int position)
        {
            if (isFull)
                return false;
            cards.Insert(position < 0 || position > cards.Count ? cards.Count : position, card);
            card.pile = this;
            return true;
        }

        public bool remove(Card card)
        {
            if (!cards.Remove(card))
                return false;
            card.pile = null;
            return true;
        }

        /// <summary>The cards in order; a null pile gives no cards.</summary>
        public static implicit operator Card[](Pile pile) => pile?.cards.ToArray() ?? Array.Empty<Card>();
    }
}
