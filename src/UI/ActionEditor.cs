/*
 * Edits the generated action define that the base editor is currently displaying. The port list
 * shows only value ports, with inputs as "→ name" and outputs as "name →". The create dialog adds
 * a port once its name passes the checks, after which the editor marks itself unsaved, redraws the
 * list and shows the action again in the graph editor. Saving puts a clone into the pool,
 * replacing any define with the same defineId.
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
    /// Edits an action define of the pool: its name and its input and output ports.
    /// </summary>
    internal class ActionEditor : DefineEditor
    {
        private const string ERROR_PORT_NAME_EMPTY = "端口名不能为空";
        private const string ERROR_PORT_NAME_EXISTS = "已经有同名的端口";

        [SerializeField] private RectTransform _portListRoot;
        [SerializeField] private DeckListItem _portListItemTemplate;
        [SerializeField] private List<RectTransform> _portListItems;
        [SerializeField] private Button _addInputButton;
        [SerializeField] private Button _addOutputButton;
        [SerializeField] private CreateActionPortDefineDialog _createPortDialog;

        /// <summary>
        /// This is read on every use, so it always follows whatever define displayInfo currently
        /// holds.
        /// </summary>
        private GeneratedActionDefine action => displayInfo.displayObj.actionDefine;

        protected override string getName() => action.name;

        protected override object getGraphObject() => action;

        protected override void setName(string name)
        {
            action.name = name;
        }

        protected override void updateView()
        {
            // For example, inputs [control, atk] and outputs [ok] give ["→ atk", "ok →"]; the
            // control port is left out and inputs come first.
            var names = valuePorts(action.inputs).Select(p => "→ " + p.name).Concat(valuePorts(action.outputs).Select(p => p.name + " →")).ToArray();
            UIHelper.updateList(_portListRoot, (RectTransform)_portListItemTemplate.transform, _portListItems, names.Length, (index, rect) =>
            {
                rect.GetComponent<DeckListItem>().update(new DeckListItemViewData { name = names[index] });
            }, null, null);
        }

        protected override void saveToCardPool(Game.CardPool cardPool)
        {
            // The pool receives a clone, so later edits to action do not reach the pool until the
            // editor saves again.
            replaceOrAdd(cardPool.actionDefineList, a => a.defineId == action.defineId, game.card.cloneActionDefine(action.cardPoolId, action));
        }

        protected override void Awake()
        {
            base.Awake();
            // Only int, bool and string are offered as port types, each labelled through
            // game.lang.
            _createPortDialog.setTypes(new (System.Type, string)[] { (typeof(int), game.lang._("整数")), (typeof(bool), game.lang._("布尔")), (typeof(string), game.lang._("字符串")) });
            _createPortDialog.onConfirm += onConfirmCreatePort;
            _createPortDialog.hide();
            _addInputButton.onClick.AddListener(() => _createPortDialog.display(ActionPortDefineType.input, game.lang._("添加输入"), true));
            _addOutputButton.onClick.AddListener(() => _createPortDialog.display(ActionPortDefineType.output, game.lang._("添加输出"), false));
        }

        /// <summary>
        /// Only ControlInput ports are excluded; every other port type counts as a value port.
        /// </summary>
        private static PortDefine[] valuePorts(PortDefine[] ports) => ports.Where(p => p.type != typeof(ControlInput)).ToArray();

        private void onConfirmCreatePort(ActionPortDefineItem item)
        {
            if (string.IsNullOrEmpty(item.name))
            {
                _createPortDialog.showErrorTip(game.lang._(ERROR_PORT_NAME_EMPTY));
                return;
            }
            // The duplicate check runs over all inputs and outputs, control ports included, so an
            // input and an output may not share a name.
            if (action.inputs.Concat(action.outputs).Any(p => p.name == item.name))
            {
                _createPortDialog.showErrorTip(game.lang._(ERROR_PORT_NAME_EXISTS));
                return;
            }
            // With the array flag set, a chosen int becomes int[].
            var port = new PortDefine(item.isArray ? item.type.MakeArrayType() : item.type, item.name);
            bool input = item.portType == ActionPortDefineType.input;
            // The new port is appended to the value ports of its own side, and the other side gets
            // its value ports unchanged.
            action.setPorts(valuePorts(action.inputs).Concat(input ? new[] { port } : new PortDefine[0]).ToArray(), valuePorts(action.outputs).Concat(input ? new PortDefine[0] : new[] { port }).ToArray());
            _createPortDialog.hide();
            markUnsaved();
            updateView();
            _ = _graphEditor.display(action);
        }
    }
}
