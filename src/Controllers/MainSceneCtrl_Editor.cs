using System.Threading.Tasks;
using TouhouCardEngine;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// What the main scene holds for the card pool editor: its nested editors, the pool picker and the card
    /// popup.
    /// </summary>
    public partial class MainSceneCtrl
    {
        [SerializeField] private UI.CardEditor _cardEditor;
        internal UI.CardEditor cardEditor => _cardEditor;
        [SerializeField] private UI.BuffEditor _buffEditor;
        internal UI.BuffEditor buffEditor => _buffEditor;
        [SerializeField] private UI.ActionEditor _actionEditor;
        internal UI.ActionEditor actionEditor => _actionEditor;
        [SerializeField] private UI.RuleEditor _ruleEditor;
        internal UI.RuleEditor ruleEditor => _ruleEditor;
        [SerializeField] private CardPoolMultiSelectPanelCtrl _cardPoolMultiSelectPanel;
        [SerializeField] private UI.Card _cardPopup;

        internal Task displayCardPoolMultiSelectPanel(CardPoolSelectSource source)
        {
            return _cardPoolMultiSelectPanel.display(source);
        }

        /// <summary>
        /// Shows the card of a local pool beside the card the pointer rests on.
        /// </summary>
        public async void addLocalCardPopup(UI.Card card, CardDefine define)
        {
            _cardPopup.gameObject.SetActive(true);
            _cardPopup.display(game.card.getCardName(define), await game.card.loadCardImage(define));
        }

        public void removeCardPopup(UI.Card card)
        {
            _cardPopup.gameObject.SetActive(false);
        }
    }
}
