using System.Collections.Generic;
using System.Threading.Tasks;
using BJSYGameCore.UI;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// The part the nested editors of the card pool editor share: the title, the name of what is edited, its
    /// effect list, and the save and close buttons. Edits change the page's copy; saving puts the copy into the
    /// pool and marks the pool unsaved, closing goes back to the card pool editor.
    /// </summary>
    internal abstract class DefineEditor : CardPoolEditor
    {
        [SerializeField] private Text _titleText;
        [SerializeField] private InputField _nameInputField;
        [SerializeField] private RectTransform _effectListRoot;
        [SerializeField] private DeckListItem _effectListItemTemplate;
        [SerializeField] private List<RectTransform> _effectListItems;
        [SerializeField] private Button _saveButton;
        [SerializeField] private Button _closeButton;

        private GeneratedEffect[] _effects = new GeneratedEffect[0];

        public override Task display(CardPoolDisplayPage info)
        {
            displayInfo = info;
            hasUnsavedChanges = info.unsaved;
            gameObject.SetActive(true);
            _nameInputField.SetTextWithoutNotify(getName());
            _effects = getEffects();
            updateEffectList(_effects);
            updateView();
            updateTitle();
            return getGraphObject() is object graphObject ? _graphEditor.display(graphObject) : Task.CompletedTask;
        }

        /// <summary>The action define or rule whose graph the editor opens with it; null for none.</summary>
        protected virtual object getGraphObject() => null;

        protected abstract string getName();
        protected abstract void setName(string name);
        protected virtual GeneratedEffect[] getEffects() => new GeneratedEffect[0];
        protected virtual void updateView() { }
        /// <summary>Puts the page's copy into its pool.</summary>
        protected abstract void saveToCardPool(Game.CardPool cardPool);

        /// <summary>Puts the saved copy in the place of the pool's entry it matches, or adds it.</summary>
        protected static void replaceOrAdd<T>(List<T> list, System.Predicate<T> match, T saved)
        {
            int index = list.FindIndex(match);
            if (index >= 0)
                list[index] = saved;
            else
                list.Add(saved);
        }

        protected override void setUIEffects(string[] names, int activeIndex)
        {
            var viewData = new DeckListItemViewData[names.Length];
            for (int i = 0; i < names.Length; i++)
                viewData[i] = new DeckListItemViewData { name = i == activeIndex ? "> " + names[i] : names[i] };
            UIHelper.updateList(_effectListRoot, (RectTransform)_effectListItemTemplate.transform, _effectListItems, names.Length, (index, rect) =>
            {
                rect.GetComponent<DeckListItem>().update(viewData[index]);
            }, rect =>
            {
                rect.GetComponent<DeckListItem>().onClick += item => onClickEffect(_effectListItems.IndexOf(rect));
            }, null);
        }

        public override void markUnsaved()
        {
            base.markUnsaved();
            updateTitle();
        }

        public override void clearUnsaved()
        {
            base.clearUnsaved();
            updateTitle();
        }

        protected override void Awake()
        {
            base.Awake();
            _nameInputField.onEndEdit.AddListener(onNameEndEdit);
            _saveButton.onClick.AddListener(save);
            _closeButton.onClick.AddListener(() => _ = scene.editor.closeEditor());
            _graphEditor.onEdited += markUnsaved;
            gameObject.SetActive(false);
        }

        protected void updateTitle()
        {
            _titleText.text = scene.editor.getTitleText(hasUnsavedChanges, getName());
        }

        private void onNameEndEdit(string name)
        {
            setName(name);
            markUnsaved();
        }

        private void onClickEffect(int index)
        {
            _effectEditorCtrl.display(_effects[index]);
            updateEffectList(_effects);
            _ = _graphEditor.display(_effects[index]);
        }

        protected void refreshEffects()
        {
            _effects = getEffects();
            updateEffectList(_effects);
        }

        private void save()
        {
            var cardPool = game.card.getLocalCardPool(displayInfo.cardPoolId);
            if (cardPool == null)
                return;
            saveToCardPool(cardPool);
            scene.editor.markCardPoolUnsaved(displayInfo.cardPoolId);
            clearUnsaved();
        }
    }
}
