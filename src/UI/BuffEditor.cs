/*
 * Lets the card pool editor edit one generated buff define: its name goes through the skin's
 * source-language key, its effects come from the buff, and its skin's animation references are
 * listed by key. Clicking a row or the add button opens one shared key dialog.
 * _editingAnimRefIndex then tells the confirm handler whether to rename or add. A valid key
 * rebuilds the list and marks the page unsaved. Saving puts a clone of the buff into the pool's
 * define list and swaps in the page's buff skins.
 */
using System.Collections.Generic;
using System.Linq;
using BJSYGameCore.UI;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Edits a buff: its name, effects and the animations its skin plays, each under a key.
    /// </summary>
    internal class BuffEditor : DefineEditor
    {
        /// <summary>
        /// Both texts are passed through game.lang._ before they are shown as the dialog's error
        /// tip.
        /// </summary>
        private const string ERROR_ANIM_KEY_EMPTY = "键不能为空";
        private const string ERROR_ANIM_KEY_EXISTS = "已经有同名的键";

        [SerializeField] private RectTransform _animRefListRoot;
        [SerializeField] private CardViewDeckCardListItem _animRefListItemTemplate;
        /// <summary>
        /// Rows made for the animation list; a row's position here is the index of the animation
        /// reference it shows.
        /// </summary>
        [SerializeField] private List<RectTransform> _animRefListItems;
        [SerializeField] private Button _addAnimRefButton;
        [SerializeField] private CreateAnimationRefEditorDialog _createAnimRefDialog;

        /// <summary>The animation whose key the dialog edits; -1 while it adds one.</summary>
        private int _editingAnimRefIndex = -1;

        private GeneratedBuffDefine buff => displayInfo.displayObj.buffDefine;
        /// <summary>
        /// Read from displayInfo on each access; null when the page has no skins or none of them is
        /// a BuffSkin.
        /// </summary>
        private Game.BuffSkin skin => displayInfo.skins?.OfType<Game.BuffSkin>().FirstOrDefault();

        protected override string getName() => game.card.getBuffName(getCardPoolReference(buff.cardPoolId), skin);

        /// <summary>
        /// The name is the source-language key of the page's skin.
        /// </summary>
        protected override void setName(string name)
        {
            game.card.setBuffName(getCardPoolReference(buff.cardPoolId), skin, "SOURCE", name);
        }

        protected override GeneratedEffect[] getEffects() => buff.getGeneratedEffects();

        protected override void updateView()
        {
            // With no skin the list is emptied. The keys are captured once, so the row callbacks
            // read this same snapshot.
            var keys = skin?.animRefs.Select(a => a.key).ToArray() ?? new string[0];
            UIHelper.updateList(_animRefListRoot, (RectTransform)_animRefListItemTemplate.transform, _animRefListItems, keys.Length, (index, rect) =>
            {
                rect.GetComponent<CardViewDeckCardListItem>().updateView(keys[index], null);
            }, rect =>
            {
                // The row's position is looked up with IndexOf when it is clicked rather than
                // captured when it is made.
                rect.GetComponent<CardViewDeckCardListItem>().onClick += (item, data) => openAnimRefDialog(_animRefListItems.IndexOf(rect));
            }, null);
        }

        protected override void Awake()
        {
            base.Awake();
            // -1 opens the dialog in add mode.
            _addAnimRefButton.onClick.AddListener(() => openAnimRefDialog(-1));
            _createAnimRefDialog.onConfirm += onConfirmAnimRefKey;
            _createAnimRefDialog.onCancel += () => _createAnimRefDialog.gameObject.SetActive(false);
            _createAnimRefDialog.gameObject.SetActive(false);
        }

        private void openAnimRefDialog(int index)
        {
            // Kept for onConfirmAnimRefKey, which runs later when the dialog confirms.
            _editingAnimRefIndex = index;
            _createAnimRefDialog.gameObject.SetActive(true);
            _createAnimRefDialog.setKey(index < 0 ? string.Empty : skin.animRefs[index].key);
            // Clears an error tip left over from an earlier attempt.
            _createAnimRefDialog.setErrorTip(string.Empty);
        }

        /// <summary>
        /// Adds an animation under the key, or renames the one being edited; a key has to be given and be the
        /// skin's only one.
        /// </summary>
        private void onConfirmAnimRefKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                _createAnimRefDialog.setErrorTip(game.lang._(ERROR_ANIM_KEY_EMPTY));
                return;
            }
            // The entry being renamed is skipped, so an unchanged key is accepted. In add mode -1
            // matches no entry, so all keys are compared. Example: with keys a and b and index 0
            // being edited, typing b fails and typing a passes.
            if (skin.animRefs.Where((a, i) => i != _editingAnimRefIndex).Any(a => a.key == key))
            {
                _createAnimRefDialog.setErrorTip(game.lang._(ERROR_ANIM_KEY_EXISTS));
                return;
            }
            if (_editingAnimRefIndex < 0)
                skin.addAnimRef(new Game.SkinAnimationRef() { key = key });
            else
                skin.animRefs[_editingAnimRefIndex].key = key;
            // The dialog closes only after a valid key has been applied.
            _createAnimRefDialog.gameObject.SetActive(false);
            markUnsaved();
            updateView();
        }

        protected override void saveToCardPool(Game.CardPool cardPool)
        {
            // Entries are matched by id, so an existing define is replaced in place and a new one
            // is appended.
            replaceOrAdd(cardPool.buffDefineList, b => b.id == buff.id, game.card.cloneBuffDefine(buff));
            // All pool skins for this buff id are dropped before the page's buff skins are added.
            cardPool.buffSkinList.RemoveAll(s => s.buffId == buff.id);
            cardPool.buffSkinList.AddRange(displayInfo.skins.OfType<Game.BuffSkin>());
        }
    }
}
