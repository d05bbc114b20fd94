using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Controllers
{
    /// <summary>
    /// A list of cards by name (cached workshop pools included), each a button; with the count shown, equal cards
    /// stand once with their count.
    /// </summary>
    class CardListPanelCtrl : GameObjectCtrl<MainSceneCtrl>
    {
        [SerializeField] private Button _cardTemplate;
        private readonly List<RectTransform> _items = new List<RectTransform>();
        private CardDefine[] _cards = new CardDefine[0];
        private bool _countEnabled = true;

        public event Action<CardDefine> onClickCard;

        public void enableCount(bool enabled)
        {
            _countEnabled = enabled;
        }

        public void updateCards(IEnumerable<CardDefine> cards)
        {
            var all = cards.ToArray();
            _cards = _countEnabled ? all.Distinct().ToArray() : all;
            var texts = _cards.Select(c => game.card.getCardName(game.card.getCardPoolReferenceOfCard(c), c.id) + (_countEnabled ? " x" + all.Count(a => a == c) : "")).ToArray();
            UI.WorkshopPanel.updateItems(_cardTemplate, _items, texts, i => onClickCard?.Invoke(_cards[i]));
        }
    }
}
