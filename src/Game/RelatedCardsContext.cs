using System.Collections.Generic;
using TouhouCardEngine;
using TouhouCardEngine.Shared;

namespace Game
{
    /// <summary>
    /// The state of a search for the cards a card refers to.
    /// </summary>
    public struct RelatedCardsContext
    {
        public IEnumerable<ICardPoolReference> cardPoolSet;
        public CardDefine define;
        public ICollection<CardDefine> cardDefines;
        public ICollection<ActionGraph> checkedGraphs;
    }
}
