using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine.Shared;

namespace Controllers
{
    /// <summary>
    /// What the pool multi-select panel offers and which of it is chosen; the asker decides in Confirm what the
    /// choice does, and false keeps the panel open.
    /// </summary>
    public abstract class CardPoolSelectSource
    {
        protected List<CardPoolReference> _selectedCardPools = new List<CardPoolReference>();

        public CardPoolSelectSource(IEnumerable<CardPoolReference> cardPools)
        {
            this.cardPools = cardPools.ToArray();
        }

        public CardPoolReference[] cardPools { get; }
        public string title { get; set; }

        public void setSelected(int index, bool selected)
        {
            var poolRef = cardPools[index];
            _selectedCardPools.Remove(poolRef);
            if (selected)
                _selectedCardPools.Add(poolRef);
        }

        public abstract bool Confirm();
    }
}
