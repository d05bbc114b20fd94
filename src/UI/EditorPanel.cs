/*
 * Holds the card pool editor's main screen and turns each widget interaction into a C# event,
 * doing no editing itself. The pool, rule and dependency lists are all filled through updateItems,
 * which runs UIHelper.updateList on DeckListItem rows. A row click is reported as the row's
 * position in its item list at the moment of the click. Setter methods show what the owner passes
 * in: titles, dropdown options, list rows and which buttons can be pressed. Awake wires the
 * buttons, the name field, the language dropdown and the event rule dialog, and hides that dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BJSYGameCore.UI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// The card pool editor's screen: the pool list, and the open pool's name, cover, cards, rules and
    /// dependencies. Clicks and typing are only passed on as events; list events carry the row index.
    /// </summary>
    public class EditorPanel : MonoBehaviour
    {
        [SerializeField] private Text _titleText;
        [SerializeField] private Button _returnButton;
        /// <summary>
        /// The Header attributes only group these fields in the Unity inspector.
        /// </summary>
        [Header("Pool list")]
        [SerializeField] private GameObject _cardPoolListObj;
        [SerializeField] private RectTransform _cardPoolListRoot;
        [SerializeField] private DeckListItem _cardPoolListItemTemplate;
        /// <summary>
        /// Rows made from the template; a row's position in this list is the index its events
        /// report.
        /// </summary>
        [SerializeField] private List<RectTransform> _cardPoolListItems;
        /// <summary>
        /// Shown or hidden through setCardPoolListWaiting.
        /// </summary>
        [SerializeField] private GameObject _cardPoolListWaitingObj;
        [SerializeField] private Button _addCardPoolButton;
        [SerializeField] private Button _importCardPoolButton;
        [Header("Open pool")]
        [SerializeField] private GameObject _editCardPoolPanelObj;
        [SerializeField] private InputField _cardPoolNameInputField;
        /// <summary>
        /// Its options come from initLanguages, and its option index is reported by
        /// onCardPoolNameInputFieldLanguageChanged.
        /// </summary>
        [SerializeField] private Dropdown _cardPoolNameLanguageDropdown;
        [SerializeField] private Image _cardPoolImage;
        [SerializeField] private Button _editCardPoolImageButton;
        [SerializeField] private Button _saveCardPoolButton;
        [SerializeField] private Button _exportCardPoolButton;
        [SerializeField] private Button _deleteCurCardPoolButton;
        [SerializeField] private Button _returnToCardPoolViewButton;
        [SerializeField] private Button _newCardButton;
        [SerializeField] private Button _pasteCardButton;
        [Header("Rules")]
        [SerializeField] private Dropdown _ruleTypeDropdown;
        [SerializeField] private Button _addRuleButton;
        [SerializeField] private RectTransform _ruleListRoot;
        [SerializeField] private DeckListItem _ruleListItemTemplate;
        /// <summary>
        /// Rows of the rule list; a row's position is the index reported by onClickRuleItem and
        /// onClickRemoveRuleItem.
        /// </summary>
        [SerializeField] private List<RectTransform> _ruleListItems;
        /// <summary>
        /// Its types come from initEventNames. Confirming it reports the chosen index through
        /// onConfrimCreateEventRule.
        /// </summary>
        [SerializeField] private CreateEventEffectDialog _createEventRuleDialog;
        [Header("Dependencies")]
        [SerializeField] private RectTransform _dependencyListRoot;
        [SerializeField] private DeckListItem _dependencyListItemTemplate;
        /// <summary>
        /// Rows of the dependency list; a row's position is the index reported by
        /// onClickRemoveCardPoolDepButton.
        /// </summary>
        [SerializeField] private List<RectTransform> _dependencyListItems;
        [SerializeField] private Button _addCardPoolDepButton;
        [SerializeField] private Button _updateCardPoolDepsButton;

        public event Action onClickReturnButton;
        public event Action onClickAddCardPoolButton;
        /// <summary>
        /// Carries the position of the clicked row in the pool list.
        /// </summary>
        public event Action<int> onClickCardPoolListItem;
        public event Action<int> onClickCardPoolListItemDeleteButton;
        public event Action onClickImportCardPoolButton;
        public event Action onClickSaveCardPoolButton;
        public event Action onClickReturnToCardPoolViewButton;
        public event Action onClickDeleteCurCardPoolButton;
        public event Action onClickEditCardPoolImageButton;
        /// <summary>
        /// Raised with the field's text when editing of the name field ends, not on each keystroke.
        /// </summary>
        public event Action<string> onCardPoolNameInputFieldValueChanged;
        public event Action<int> onCardPoolNameInputFieldLanguageChanged;
        public event Action onClickNewCardButton;
        public event Action onClickPasteCardButton;
        public event Action onClickExportCardPoolButton;
        /// <summary>
        /// Carries the rule type dropdown's value at the moment of the click.
        /// </summary>
        public event Action<int> onClickAddRuleItem;
        public event Action<int> onClickRuleItem;
        public event Action<int> onClickRemoveRuleItem;
        public event Action<int> onConfrimCreateEventRule;
        public event Action onClickAddCardPoolDepButton;
        public event Action<int> onClickRemoveCardPoolDepButton;
        public event Action onClickUpdateCardPoolDepsButton;

        public void setTitleText(string text)
        {
            _titleText.text = text;
        }

        public void initLanguages(string[] languages)
        {
            _cardPoolNameLanguageDropdown.ClearOptions();
            // The order of the languages gives the index used by setCardPoolNameLanguage and by
            // the language event.
            _cardPoolNameLanguageDropdown.AddOptions(languages.ToList());
        }

        public void setCardPoolNameLanguage(int index)
        {
            // Set without notify, so choosing the language from code doesn't raise
            // onCardPoolNameInputFieldLanguageChanged.
            _cardPoolNameLanguageDropdown.SetValueWithoutNotify(index);
        }

        public void initEventNames(string[] names)
        {
            _createEventRuleDialog.setTypes(names);
        }

        /// <summary>
        /// The index of the chosen option is what onClickAddRuleItem reports.
        /// </summary>
        public void initRuleNames(string[] names)
        {
            _ruleTypeDropdown.ClearOptions();
            // The order of the names fixes the index reported when Add is clicked.
            _ruleTypeDropdown.AddOptions(names.ToList());
        }

        public void setCardPoolListActive(bool active)
        {
            _cardPoolListObj.SetActive(active);
        }

        public void setEditCardPoolPanelActive(bool active)
        {
            _editCardPoolPanelObj.SetActive(active);
        }

        public void setCardPoolListWaiting(bool waiting)
        {
            _cardPoolListWaitingObj.SetActive(waiting);
        }

        public void updateCardPoolList(DeckListItemViewData[] viewData)
        {
            // Pool rows keep the mode and error flag given in viewData, so the caller decides
            // whether each row shows a delete button.
            updateItems(_cardPoolListRoot, _cardPoolListItemTemplate, _cardPoolListItems, viewData, onClickCardPoolListItemCallback, onClickCardPoolListItemDeleteCallback);
        }

        /// <summary>
        /// Shown without raising the name event, so showing a name doesn't count as an edit.
        /// </summary>
        public void updateCurCardPoolInfo(string name, Sprite image)
        {
            _cardPoolNameInputField.SetTextWithoutNotify(name);
            _cardPoolImage.sprite = image;
        }

        public void updateRules(string[] names)
        {
            // Rule rows are always in CanDelete mode, so each one shows its delete button.
            var viewData = names.Select(n => new DeckListItemViewData { name = n, mode = DeckListItem.Mode.CanDelete }).ToArray();
            updateItems(_ruleListRoot, _ruleListItemTemplate, _ruleListItems, viewData, onClickRuleItemCallback, onClickRemoveRuleItemCallback);
        }

        public void openCreateEventRuleDialog()
        {
            _createEventRuleDialog.display();
        }

        public void hideCreateEventRuleDialog()
        {
            _createEventRuleDialog.hide();
        }

        /// <summary>
        /// A dependency whose pool isn't found is marked as an error.
        /// </summary>
        public void updateCardPoolDependencies(string[] names, bool[] unknowns)
        {
            // names and unknowns are read in step by index, so unknowns needs at least as many
            // entries as names.
            var viewData = names.Select((n, i) => new DeckListItemViewData { name = n, mode = DeckListItem.Mode.CanDelete, isError = unknowns[i] }).ToArray();
            // No click callback is given, so clicking a dependency row raises nothing; only its
            // delete button is reported.
            updateItems(_dependencyListRoot, _dependencyListItemTemplate, _dependencyListItems, viewData, null, onClickRemoveDependencyCallback);
        }

        public void setAutoUpdateDepButtonInteractable(bool interactable)
        {
            _updateCardPoolDepsButton.interactable = interactable;
        }

        public void setPasteButtonInteractable(bool interactable)
        {
            _pasteCardButton.interactable = interactable;
        }

        private void Awake()
        {
            _returnButton.onClick.AddListener(() => onClickReturnButton?.Invoke());
            _addCardPoolButton.onClick.AddListener(() => onClickAddCardPoolButton?.Invoke());
            _importCardPoolButton.onClick.AddListener(() => onClickImportCardPoolButton?.Invoke());
            _saveCardPoolButton.onClick.AddListener(() => onClickSaveCardPoolButton?.Invoke());
            _exportCardPoolButton.onClick.AddListener(() => onClickExportCardPoolButton?.Invoke());
            _deleteCurCardPoolButton.onClick.AddListener(() => onClickDeleteCurCardPoolButton?.Invoke());
            _returnToCardPoolViewButton.onClick.AddListener(() => onClickReturnToCardPoolViewButton?.Invoke());
            _editCardPoolImageButton.onClick.AddListener(() => onClickEditCardPoolImageButton?.Invoke());
            _newCardButton.onClick.AddListener(() => onClickNewCardButton?.Invoke());
            _pasteCardButton.onClick.AddListener(() => onClickPasteCardButton?.Invoke());
            // The dropdown value is read when the button is clicked, so it is the option shown at
            // that time.
            _addRuleButton.onClick.AddListener(() => onClickAddRuleItem?.Invoke(_ruleTypeDropdown.value));
            _addCardPoolDepButton.onClick.AddListener(() => onClickAddCardPoolDepButton?.Invoke());
            _updateCardPoolDepsButton.onClick.AddListener(() => onClickUpdateCardPoolDepsButton?.Invoke());
            // The name event is raised only when editing ends, so it isn't raised on each
            // keystroke.
            _cardPoolNameInputField.onEndEdit.AddListener(text => onCardPoolNameInputFieldValueChanged?.Invoke(text));
            _cardPoolNameLanguageDropdown.onValueChanged.AddListener(index => onCardPoolNameInputFieldLanguageChanged?.Invoke(index));
            // The dialog's confirm is forwarded with the chosen index; the dialog starts hidden
            // until openCreateEventRuleDialog.
            _createEventRuleDialog.onConfirm += index => onConfrimCreateEventRule?.Invoke(index);
            _createEventRuleDialog.hide();
        }

        /// <summary>
        /// Shared by the three lists. It updates each row from its view data and, on rows the
        /// helper sets up, subscribes click and delete to the given callbacks. A null callback
        /// drops that kind of click.
        /// </summary>
        private void updateItems(RectTransform root, DeckListItem template, List<RectTransform> items, DeckListItemViewData[] viewData, Action<int> onClick, Action<int> onClickDelete)
        {
            UIHelper.updateList(root, (RectTransform)template.transform, items, viewData.Length, (index, rect) =>
            {
                rect.GetComponent<DeckListItem>().update(viewData[index]);
            }, rect =>
            {
                var item = rect.GetComponent<DeckListItem>();
                // The position is looked up with IndexOf on each click. A row that is no longer in
                // items reports -1.
                item.onClick += i => onClick?.Invoke(items.IndexOf(rect));
                item.onClickDelete += i => onClickDelete?.Invoke(items.IndexOf(rect));
            }, null);
        }

        /// <summary>
        /// These wrappers read the public events when a click happens, so handlers added after the
        /// rows were made still receive it.
        /// </summary>
        private void onClickCardPoolListItemCallback(int index) => onClickCardPoolListItem?.Invoke(index);
        private void onClickCardPoolListItemDeleteCallback(int index) => onClickCardPoolListItemDeleteButton?.Invoke(index);
        private void onClickRuleItemCallback(int index) => onClickRuleItem?.Invoke(index);
        private void onClickRemoveRuleItemCallback(int index) => onClickRemoveRuleItem?.Invoke(index);
        private void onClickRemoveDependencyCallback(int index) => onClickRemoveCardPoolDepButton?.Invoke(index);
    }
}
