/*
 * Lets the card pool editor edit one card define: its name through the skin's source-language key,
 * its property dictionary shown in a foldout, and its effect list. A property value is an integer,
 * a DefineReference for a card or a BuffReference for a buff. The foldout shows references as
 * their define ids, and onPropValueChanged parses typed ids back into references in the card's
 * pool. New properties, buffs and action defines are checked in dialogs. New buffs and actions go
 * straight into the local pool, which is marked unsaved, and then open in their own editors.
 */
using System.Linq;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Edits a card: its name, its properties and effects. From here a card is copied for pasting, and new buffs
    /// and action defines of the pool are made and opened.
    /// </summary>
    internal class CardEditor : DefineEditor
    {
        /// <summary>
        /// Passed through game.lang._ before being shown as a dialog's error tip.
        /// </summary>
        private const string ERROR_PROPERTY_NAME_EMPTY = "属性名不能为空";
        private const string ERROR_PROPERTY_NAME_EXISTS = "已经有同名的属性";
        private const string ERROR_ACTION_NAME_EMPTY = "动作名不能为空";
        private const string ERROR_ACTION_NAME_EXISTS = "已经有同名的动作";

        [SerializeField] private CardPropertiesFoldout _propertiesFoldout;
        [SerializeField] private Button _addPropertyButton;
        [SerializeField] private Button _addEffectButton;
        [SerializeField] private CreatePropertyItemDialog _createPropertyItemDialog;
        [SerializeField] private Button _copyButton;
        [SerializeField] private Button _newBuffButton;
        [SerializeField] private Button _newActionButton;
        [SerializeField] private CreateActionDefineDialog _createActionDefineDialog;

        /// <summary>
        /// Both are read from displayInfo on each access; skin is null when the page has no
        /// CardSkinData.
        /// </summary>
        private CardDefine card => displayInfo.displayObj.cardDefine;
        private CardSkinData skin => displayInfo.skins?.OfType<CardSkinData>().FirstOrDefault();

        protected override string getName() => game.card.getCardName(getCardPoolReference(card.cardPoolId), skin);

        /// <summary>
        /// The name is the source-language key of the page's skin.
        /// </summary>
        protected override void setName(string name)
        {
            game.card.setCardName(getCardPoolReference(card.cardPoolId), skin, "SOURCE", name);
        }

        protected override GeneratedEffect[] getEffects() => card.getGeneratedEffects();

        protected override void updateView()
        {
            // References are shown by their defineId and typed by getValueType. Dimension 0 marks
            // each property as a single value.
            var items = card.propDict.Select(p => new PropertyItemInfo(p.Key, new NodeValueType(getValueType(p.Value), 0)) { value = p.Value is DefineReference r ? r.defineId : p.Value }).ToArray();
            _propertiesFoldout.updateItems(items);
        }

        private void onClickAddEffectButton()
        {
            var effect = new GeneratedActiveEffect();
            // A new active effect starts with an entry node of id 1 in its own graph.
            effect.graph.addNode(new ActiveEntryNode() { id = 1, graph = effect.graph });
            card.effectList.Add(effect);
            // Rereads getEffects so the list shown includes the added effect.
            refreshEffects();
            markUnsaved();
        }

        protected override void saveToCardPool(Game.CardPool cardPool)
        {
            replaceOrAdd(cardPool.cardDefineList, c => c.id == card.id, game.card.cloneCardDefine(card));
            // Skins are matched by an id equal to the card id. The page's skins are cloned with
            // new sound lists, so pool entries and page skins don't share sound references.
            cardPool.cardSkinList.RemoveAll(s => s.id == card.id);
            cardPool.cardSkinList.AddRange(displayInfo.skins.OfType<CardSkinData>().Select(s => s.Clone()));
        }

        protected override void Awake()
        {
            base.Awake();
            _propertiesFoldout.onPropValueChanged += onPropValueChanged;
            _propertiesFoldout.onClickPropButton += onClickPropButton;
            _addPropertyButton.onClick.AddListener(onClickAddPropertyButton);
            _addEffectButton.onClick.AddListener(onClickAddEffectButton);
            // The type array and the label array line up by index. The labels are localized with
            // game.lang._ first.
            _createPropertyItemDialog.setTypes(new[] { ActionNodeValueType.integer, ActionNodeValueType.cardReference, ActionNodeValueType.buffReference }, new[] { "整数", "卡牌", "增益" }.Select(n => game.lang._(n)).ToArray());
            _createPropertyItemDialog.onConfirm += onConfirmCreateProperty;
            _createPropertyItemDialog.hide();
            // The card is copied as a define reference for a later paste in the pool view.
            _copyButton.onClick.AddListener(() => scene.editor.copyCard(card.getDefineRef()));
            _newBuffButton.onClick.AddListener(onClickNewBuffButton);
            _newActionButton.onClick.AddListener(onClickNewActionButton);
            // The option order is Action, then Function; onConfirmCreateAction reads option index
            // 0 as Action.
            _createActionDefineDialog.setDefineTypeOptions(new[] { NodeDefineType.Action.ToString(), NodeDefineType.Function.ToString() });
            _createActionDefineDialog.onConfirm += onConfirmCreateAction;
            _createActionDefineDialog.hide();
        }

        /// <summary>
        /// A reference property takes the id of a card or buff of the card's pool.
        /// </summary>
        private void onPropValueChanged(string name, object value)
        {
            // old is null for a name not yet in the dictionary, and the value is then stored as
            // given.
            var old = card.propDict.TryGetValue(name, out var o) ? o : null;
            // The foldout sends text for a reference, and text that isn't an integer is ignored
            // without marking anything unsaved. The kind is kept. Example: typing 12 over a buff
            // reference stores BuffReference(card pool id, 12), and typing abc changes nothing.
            if (old is DefineReference)
            {
                if (!int.TryParse(value as string, out int id))
                    return;
                value = old is BuffReference ? new BuffReference(card.cardPoolId, id) : new DefineReference(card.cardPoolId, id);
            }
            card.propDict[name] = value;
            markUnsaved();
        }

        /// <summary>
        /// Opens the buff or card the property names; a card reference naming no card opens a new card and
        /// points the property at it.
        /// </summary>
        private void onClickPropButton(string name, int[] indexes, ValueInputFieldButton button)
        {
            var value = card.propDict[name];
            if (value is BuffReference buffRef)
            {
                // A buff that isn't found, or isn't a GeneratedBuffDefine, opens nothing.
                if (game.card.tryGetBuffDefine(getCardPoolReference(buffRef.cardPoolId), buffRef.defineId, out var buff) && buff is GeneratedBuffDefine generated)
                    _ = scene.editor.openBuffEditor(generated);
                return;
            }
            // Captured now so the callback writes to this card even if the page shows another
            // define by the time it runs.
            var self = card;
            var cardRef = (DefineReference)value;
            // Id 0 is passed as null, which counts as naming no card.
            _ = scene.editor.openReferedCard(cardRef.defineId == 0 ? null : cardRef, newCard =>
            {
                self.propDict[name] = newCard.getDefineRef();
                markUnsaved();
            });
        }

        /// <summary>
        /// BuffReference is tested before DefineReference. Anything else, null included, counts as
        /// an integer.
        /// </summary>
        private static ActionNodeValueType getValueType(object value)
        {
            if (value is BuffReference)
                return ActionNodeValueType.buffReference;
            return value is DefineReference ? ActionNodeValueType.cardReference : ActionNodeValueType.integer;
        }

        private void onClickAddPropertyButton()
        {
            _createPropertyItemDialog.display();
        }

        /// <summary>
        /// A new integer property starts at 0, a reference at id 0 of the card's pool, an array at no value.
        /// </summary>
        private void onConfirmCreateProperty(PropertyItemInfo info)
        {
            if (string.IsNullOrEmpty(info.name))
            {
                _createPropertyItemDialog.showErrorTip(game.lang._(ERROR_PROPERTY_NAME_EMPTY));
                return;
            }
            if (card.propDict.ContainsKey(info.name))
            {
                _createPropertyItemDialog.showErrorTip(game.lang._(ERROR_PROPERTY_NAME_EXISTS));
                return;
            }
            object value = null;
            // A nonzero dimension leaves the value null.
            if (info.type.dimension == 0)
            {
                switch (info.type.type)
                {
                    case ActionNodeValueType.integer:
                        value = 0;
                        break;
                    case ActionNodeValueType.buffReference:
                        value = new BuffReference(card.cardPoolId, 0);
                        break;
                    case ActionNodeValueType.cardReference:
                        value = new DefineReference(card.cardPoolId, 0);
                        break;
                }
            }
            // Reached only with a non-empty name not yet in the dictionary, so no property is
            // overwritten.
            card.propDict[info.name] = value;
            _createPropertyItemDialog.hide();
            markUnsaved();
            updateView();
        }

        /// <summary>
        /// The buff goes into the pool of the card at once, with a skin for its name, and opens in the buff
        /// editor.
        /// </summary>
        private void onClickNewBuffButton()
        {
            var cardPool = game.card.getLocalCardPool(card.cardPoolId);
            // The new id is one past the pool's highest buff id, or 1 for a pool with no buffs.
            // Example: ids 3 and 7 give 8.
            var buff = new GeneratedBuffDefine() { cardPoolId = card.cardPoolId, id = cardPool.buffDefineList.Select(b => b.id).DefaultIfEmpty(0).Max() + 1 };
            cardPool.buffDefineList.Add(buff);
            // Example: pool 2 and buff 8 give the prefix 2.buff.8., so the name key is
            // 2.buff.8.name.
            var prefix = $"{buff.cardPoolId}.buff.{buff.id}.";
            cardPool.buffSkinList.Add(new Game.BuffSkin() { buffId = buff.id, nameKey = prefix + "name", descKey = prefix + "desc", imagePathKey = prefix + "image" });
            // The pool is marked unsaved because the buff and its skin are already in it, not only
            // on a page.
            scene.editor.markCardPoolUnsaved(card.cardPoolId);
            _ = scene.editor.openBuffEditor(buff);
        }

        private void onClickNewActionButton()
        {
            _createActionDefineDialog.display();
        }

        /// <summary>
        /// The action goes into the pool of the card under a name no action of the pool has, and opens in the
        /// action editor; the category isn't kept.
        /// </summary>
        private void onConfirmCreateAction(string name, string category, int typeIndex)
        {
            // An empty name or a name already used by one of the pool's actions keeps the dialog
            // open with an error tip.
            var cardPool = game.card.getLocalCardPool(card.cardPoolId);
            if (string.IsNullOrEmpty(name))
            {
                _createActionDefineDialog.showErrorTip(game.lang._(ERROR_ACTION_NAME_EMPTY));
                return;
            }
            if (cardPool.actionDefineList.Any(a => a.name == name))
            {
                _createActionDefineDialog.showErrorTip(game.lang._(ERROR_ACTION_NAME_EXISTS));
                return;
            }
            var action = new GeneratedActionDefine()
            {
                cardPoolId = card.cardPoolId,
                defineId = cardPool.actionDefineList.Select(a => a.defineId).DefaultIfEmpty(0).Max() + 1,
                name = name,
                type = typeIndex == 0 ? NodeDefineType.Action : NodeDefineType.Function,
            };
            // The graph starts with an entry node of id 1 and a return node of id 2, and the
            // define starts with no ports.
            action.actionGraph.addNode(new GeneratedActionEntryNode() { id = 1, graph = action.actionGraph });
            action.actionGraph.addNode(new GeneratedActionReturnNode() { id = 2, graph = action.actionGraph });
            action.setPorts(new PortDefine[0], new PortDefine[0]);
            cardPool.actionDefineList.Add(action);
            _createActionDefineDialog.hide();
            scene.editor.markCardPoolUnsaved(card.cardPoolId);
            _ = scene.editor.openActionEditor(action);
        }
    }
}
