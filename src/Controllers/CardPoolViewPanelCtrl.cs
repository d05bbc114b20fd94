using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BJSYGameCore.UI;
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// The cards of some pools as a list the card pool editor shows; clicking or resting on a card is passed on.
    /// </summary>
    internal class CardPoolViewPanelCtrl : GameObjectCtrl<MainSceneCtrl>
    {
        [SerializeField] private RectTransform _cardListRoot;
        [SerializeField] private UI.EditorCardListItem _cardListItemTemplate;
        [SerializeField] private List<RectTransform> _cardListItems;

        private CardDefine[] _cards = new CardDefine[0];

        public event Action<CardDefine> onClickCard;
        public event Action<UI.EditorCardListItem, CardDefine> onCardHoverEnter;
        public event Action<UI.EditorCardListItem, CardDefine> onCardHoverExit;
        public event Action<int, UI.EditorCardListItem> onUpdateCardListItem;

        /// <summary>
        /// Lists the cards of the pools, found in the editor's pool environment or else among the local pools;
        /// only the pools of cardPoolFilterIds when given, and only the cards the filter accepts. The game's cards have
        /// no characters here, so characterRefs filters nothing.
        /// </summary>
        public async Task display(long[] cardPoolIds, long[] cardPoolFilterIds, DefineReference[] characterRefs, Predicate<CardDefine> cardFilter)
        {
            gameObject.SetActive(true);
            var env = game.editor.getEnvCardPoolRefs();
            var cards = new List<CardDefine>();
            foreach (var poolId in cardPoolIds)
            {
                if (cardPoolFilterIds != null && !cardPoolFilterIds.Contains(poolId))
                    continue;
                var poolRef = game.card.getCardPoolReferenceInEnv(poolId, env) ?? game.card.getLocalCardPoolReference(poolId);
                if (game.card.tryGetCardPool(poolRef, out var pool))
                    cards.AddRange(pool.cardDefineList.Where(c => cardFilter == null || cardFilter(c)));
            }
            _cards = cards.ToArray();
            var images = new Sprite[_cards.Length];
            for (int i = 0; i < _cards.Length; i++)
                images[i] = await game.card.loadCardImage(_cards[i]);
            UIHelper.updateList(_cardListRoot, (RectTransform)_cardListItemTemplate.transform, _cardListItems, _cards.Length, (index, rect) =>
            {
                var item = rect.GetComponent<UI.EditorCardListItem>();
                item.card.display(game.card.getCardName(_cards[index]), images[index]);
                onUpdateCardListItem?.Invoke(index, item);
            }, rect =>
            {
                var item = rect.GetComponent<UI.EditorCardListItem>();
                item.onClick += i => onClickCard?.Invoke(getCard(i));
                item.onHoverEnter += i => onCardHoverEnter?.Invoke(i, getCard(i));
                item.onHoverExit += i => onCardHoverExit?.Invoke(i, getCard(i));
            }, null);
        }

        public Task hide()
        {
            gameObject.SetActive(false);
            return Task.CompletedTask;
        }

        private CardDefine getCard(UI.EditorCardListItem item)
        {
            int index = _cardListItems.IndexOf((RectTransform)item.transform);
            return index >= 0 && index < _cards.Length ? _cards[index] : null;
        }
    }
}
