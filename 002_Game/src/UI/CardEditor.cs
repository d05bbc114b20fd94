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

        private string _name;

        private CardDefine card => displayInfo.displayObj.cardDefine;
        private CardSkinData skin => displayInfo.skins?.OfType<CardSkinData>().FirstOrDefault();

        protected override string getName() => _name;

        protected override void setName(string name)
        {
            _name = name;
        }

        protected override GeneratedEffect[] getEffects() => card.getGeneratedEffects();

        public override System.Threading.Tasks.Task display(CardPoolDisplayPage info)
        {
            displayInfo = info;
            _name = game.card.getCardName(getCardPoolReference(card.cardPoolId), skin);
            return base.display(info);
        }

        protected override void updateView()
        {
            var items = card.propDict.Select(p => new PropertyItemInfo(p.Key, new NodeValueType(ActionNodeValueType.integer, p.Value is int || p.Value == null ? 0 : 1)) { value = p.Value }).ToArray();
            _propertiesFoldout.updateItems(items);
        }

        private void onClickAddEffectButton()
        {
            card.effectList.Add(new GeneratedActiveEffect());
            refreshEffects();
            markUnsaved();
        }

        protected override void saveToCardPool(Game.CardPool cardPool)
        {
            var poolRef = getCardPoolReference(card.cardPoolId);
            game.card.setCardName(poolRef, skin, game.lang.getLanguage(), _name);
            int index = cardPool.cardDefineList.FindIndex(c => c.id == card.id);
            var saved = game.card.cloneCardDefine(card);
            if (index >= 0)
                cardPool.cardDefineList[index] = saved;
            else
                cardPool.cardDefineList.Add(saved);
            cardPool.cardSkinList.RemoveAll(s => s.id == card.id);
            cardPool.cardSkinList.AddRange(displayInfo.skins.OfType<CardSkinData>().Select(s => s.Clone()));
        }

        protected override void Awake()
        {
            base.Awake();
            _propertiesFoldout.onPropValueChanged += onPropValueChanged;
            _addPropertyButton.onClick.AddListener(onClickAddPropertyButton);
            _addEffectButton.onClick.AddListener(onClickAddEffectButton);
            _createPropertyItemDialog.setTypes(new[] { ActionNodeValueType.integer, ActionNodeValueType.cardReference, ActionNodeValueType.buffReference }, new[] { "整数", "卡牌", "增益" }.Select(n => game.lang._(n)).ToArray());
            _createPropertyItemDialog.onConfirm += onConfirmCreateProperty;
            _createPropertyItemDialog.hide();
            _copyButton.onClick.AddListener(() => scene.editor.copyCard(card.getDefineRef()));
            _newBuffButton.onClick.AddListener(onClickNewBuffButton);
            _newActionButton.onClick.AddListener(onClickNewActionButton);
            _createActionDefineDialog.setDefineTypeOptions(new[] { NodeDefineType.Action.ToString(), NodeDefineType.Function.ToString() });
            _createActionDefineDialog.onConfirm += onConfirmCreateAction;
            _createActionDefineDialog.hide();
        }

        private void onPropValueChanged(string name, object value)
        {
            card.propDict[name] = value;
            markUnsaved();
        }

        private void onClickAddPropertyButton()
        {
            _createPropertyItemDialog.display();
        }

        /// <summary>
        /// A new integer property starts at 0, any other at no value.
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
            card.propDict[info.name] = info.type.type == ActionNodeValueType.integer && info.type.dimension == 0 ? (object)0 : null;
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
            var buff = new GeneratedBuffDefine() { cardPoolId = card.cardPoolId, id = cardPool.buffDefineList.Select(b => b.id).DefaultIfEmpty(0).Max() + 1 };
            cardPool.buffDefineList.Add(buff);
            var prefix = $"{buff.cardPoolId}.buff.{buff.id}.";
            cardPool.buffSkinList.Add(new Game.BuffSkin() { buffId = buff.id, nameKey = prefix + "name", descKey = prefix + "desc", imagePathKey = prefix + "image" });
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
            cardPool.actionDefineList.Add(action);
            _createActionDefineDialog.hide();
            scene.editor.markCardPoolUnsaved(card.cardPoolId);
            _ = scene.editor.openActionEditor(action);
        }
    }
}
