/*
 * Shows a titled list of toggles, one for each pool a CardPoolSelectSource offers, and reports
 * each tick to the source by its place in the list. Confirm asks the source to accept the choice
 * and closes the panel only when it returns true; cancel closes without asking. Closing drops the
 * source, so a toggle changed afterwards tells no one.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BJSYGameCore.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Controllers
{
    /// <summary>
    /// Lets the player tick some of the pools a select source offers; confirming hands the choice to the source,
    /// which may refuse it and keep the panel open.
    /// </summary>
    internal class CardPoolMultiSelectPanelCtrl : GameObjectCtrl<MainSceneCtrl>
    {
        [SerializeField] private Text _titleText;
        [SerializeField] private RectTransform _poolListRoot;
        [SerializeField] private UI.UIToggle _poolItemTemplate;
        [SerializeField] private List<RectTransform> _poolItems;
        [SerializeField] private Button _confirmButton;
        [SerializeField] private Button _cancelButton;

        private CardPoolSelectSource _source;

        public Task display(CardPoolSelectSource source)
        {
            _source = source;
            gameObject.SetActive(true);
            _titleText.text = source.title;
            // Items are made anew, so no tick of an earlier choice is left.
            UIHelper.updateList(_poolListRoot, (RectTransform)_poolItemTemplate.transform, _poolItems, 0, null, null, null);
            // Names come from the pool info, or from the local pool of the same id when there is
            // none; SetIsOnWithoutNotify keeps this reset from telling the source false.
            UIHelper.updateList(_poolListRoot, (RectTransform)_poolItemTemplate.transform, _poolItems, source.cardPools.Length, (index, rect) =>
            {
                var item = rect.GetComponent<UI.UIToggle>();
                var poolRef = source.cardPools[index];
                item.LabelText.text = game.card.getCardPoolName(game.card.getCardPoolInfo(poolRef) ?? game.card.getLocalCardPoolInfo(poolRef.id));
                item.asToggle.SetIsOnWithoutNotify(false);
            }, rect =>
            {
                // Added once when an item is made; the index is looked up at click time, so it
                // matches the pool that item shows now.
                rect.GetComponent<UI.UIToggle>().asToggle.onValueChanged.AddListener(isOn => _source?.setSelected(_poolItems.IndexOf(rect), isOn));
            }, null);
            return Task.CompletedTask;
        }

        private void Awake()
        {
            _confirmButton.onClick.AddListener(onClickConfirmButton);
            _cancelButton.onClick.AddListener(hide);
            // Hidden until display is called.
            gameObject.SetActive(false);
        }

        private void onClickConfirmButton()
        {
            // Without a source, confirm does nothing.
            if (_source != null && _source.Confirm())
                hide();
        }

        private void hide()
        {
            _source = null;
            gameObject.SetActive(false);
        }
    }
}
