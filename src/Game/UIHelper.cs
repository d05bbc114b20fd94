using TouhouCardEngine;
using TouhouHeartstone;
using UI;

namespace Game
{
    /// <summary>What the UI shows of the game's data.</summary>
    public static class UIHelper
    {
        /// <summary>The card's name and text in the chosen language, as its skin gives them, and its cost.</summary>
        public static CardViewData getCardDefineViewData(CardDefine card, CardSkinData skin, CardManager cardManager)
        {
            var poolRef = cardManager.getCardPoolReferenceOfCard(card);
            return new CardViewData
            {
                name = cardManager.getCardName(poolRef, skin),
                cost = card.getCost(),
                description = cardManager.getCardDesc(poolRef, skin),
            };
        }
    }
}
