/*
 * Runs the node-graph editor for effects, action definitions and rule logic. display clears the
 * undo history and fills the input-field option tables from game and editor data. It then shows
 * the panel and opens the edit object by its runtime type; getCurrentDisplayInfo picks whichever
 * of _effect, _generatedActionDefine or _generatedRuleLogic is set. The translation helpers first
 * map a name through _nameTextDict, then pass the result to the language service. Clipboard
 * methods gather selected nodes and their inner connections into a buffer graph and serialize it
 * to JSON; on paste they rebuild, renumber, reposition and record each node and connection for
 * undo.
 */
using BJSYGameCore.UI;
using Game;
using Game.UndoRedo;
using HSVPicker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouHeartstone;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Controllers
{
    /// <summary>
    /// 行为效果图控制器。
    /// </summary>
    partial class ActionNodeGraphCtrl : GameObjectCtrl<MainSceneCtrl>, IUICtrl
    {
        #region 通用

        /// <summary>
        /// HTML fragments used to build a node's help text. Each is marked for translation, and the
        /// {n} placeholders are filled by position when formatted.
        /// </summary>
        [MukioI18n.TranslateMsg("节点帮助的标题，{0}是节点名称")]
        const string EDITOR_NODE_DOC_TITLE_TEMPLATE = "<h2>{0}</h2>";

        [MukioI18n.TranslateMsg("节点参数列表的标题")]
        const string EDITOR_NODE_DOC_PARAMETER_TITLE = "<h3>参数列表</h3>";

        [MukioI18n.TranslateMsg("节点输入参数")]
        const string EDITOR_NODE_DOC_INPUT_PARAMETERS = "<p>输入参数</p>";

        [MukioI18n.TranslateMsg("节点输出参数")]
        const string EDITOR_NODE_DOC_OUTPUT_PARAMETERS = "<p>输出参数</p>";

        /// <summary>
        /// The template renders only {0}, {1} and {4}; the array and parameter arguments at {2} and
        /// {3} are accepted but do not appear in the output.
        /// </summary>
        [MukioI18n.TranslateMsg("参数模板。{0}: 参数名称, {1}: 参数类型, {2}: 数组, {3}: 参数, {4}: 注释")]
        const string EDITOR_NODE_DOC_PARAMETER_TEMPLATE = "<li>{0}({1}): {4}</li>";

        [MukioI18n.TranslateMsg("节点说明模板, {0} 为节点自带说明", "节点文档说明")]
        const string EDITOR_NODE_DOC_SUMMARY_TEMPLATE = "<p>{0}</p>";

        [MukioI18n.TranslateMsg("节点分类模板, {0} 为分类名称")]
        const string EDITOR_NODE_DOC_CATEGORY_TEMPLATE = "<p><b>分类</b>: {0}</p>";

        /// <summary>
        /// {0} receives the node's own obsolescence note, appended after the fixed bold warning.
        /// </summary>
        [MukioI18n.TranslateMsg("节点过期模板")]
        const string EDITOR_NODE_DOC_OBSOLETE_TEMPLATE = "<p><b>此节点已被废弃，可能在后续版本中删除。</b>{0}</p>";

        [MukioI18n.TranslateMsg("节点示例标题")]
        const string EDITOR_NODE_DOC_EXAMPLE_TITLE = "<h3>示例</h3>";

        [MukioI18n.TranslateMsg("节点示例模板, {0} 为节点自带说明", "节点文档示例")]
        const string EDITOR_NODE_DOC_EXAMPLE_TEMPLATE = "<p>{0}</p>";

        /// <summary>
        /// Public names shared outside this class for entry nodes, effect types and the two
        /// entry-node error messages.
        /// </summary>
        [MukioI18n.TranslateMsg("编辑器-参数名称-目标增益（自定义光环-更新动作-输出值）")]
        public const string EDITOR_PARAM_NAME_TARGET_BUFF = "目标增益";

        [MukioI18n.TranslateMsg("编辑器-节点名称-主动效果入口节点")]
        public const string EDITOR_NODE_NAME_ACTIVE_ENTRY_NODE = "主动效果入口";

        [MukioI18n.TranslateMsg("编辑器-节点名称-被动效果入口节点")]
        public const string EDITOR_NODE_NAME_PASSIVE_ENTRY_NODE = "被动效果入口";

        [MukioI18n.TranslateMsg("编辑器-节点名称-光环效果入口节点")]
        public const string EDITOR_NODE_NAME_AURA_ENTRY_NODE = "光环效果入口";

        [MukioI18n.TranslateMsg("编辑器-效果类型-主动效果")]
        public const string EDITOR_ENUM_EFFECT_TYPE_ACTIVE = "主动效果";

        [MukioI18n.TranslateMsg("编辑器-效果类型-被动效果")]
        public const string EDITOR_ENUM_EFFECT_TYPE_PASSIVE = "被动效果";

        [MukioI18n.TranslateMsg("编辑器-效果类型-事件效果")]
        public const string EDITOR_ENUM_EFFECT_TYPE_EVENT = "事件效果";

        [MukioI18n.TranslateMsg("编辑器-效果类型-光环效果")]
        public const string EDITOR_ENUM_EFFECT_TYPE_AURA = "光环效果";

        [MukioI18n.TranslateMsg("编辑器-错误提示")]
        public const string EDITOR_ERROR_CREATE_ENTRY_FOR_NON_EVENT_EFFECT = "非事件效果不能添加事件入口节点。";

        [MukioI18n.TranslateMsg("编辑器-错误提示")]
        public const string EDITOR_ERROR_ALREADY_HAS_EVENT_ENTRY = "该事件效果已包含入口节点，请将其删除。";

        /// <summary>
        /// The panel view; selection, view centre, focus and option tables are all read from or
        /// pushed to it.
        /// </summary>
        [SerializeField]
        UI.ActionNodeGraphPanel _ui;

        [SerializeField]
        bool _isReadonly;

        ConfigManager _config;

        /// <summary>
        /// 当前打开的规则
        /// </summary>
        ActionGraph graph;
        /// <summary>
        /// 图中所编辑的行为效果。
        /// </summary>
        GeneratedEffect _effect;
        /// <summary>
        /// 鼠标当前悬停的端口
        /// </summary>
        IPort _connectingPort;
        /// <summary>
        /// 当前编辑的节点
        /// </summary>
        Node _curEditNode;
        /// <summary>
        /// 当前编辑节点的默认值项目的下标列表。顺序与NodeDefine的里的defaultValueOptions相同。
        /// </summary>
        int[] _curEditNodeInputDefaultValueItemIndexes;

        #endregion

        #region 编辑器上下文

        /// <summary>
        /// Display names of event and damage parameters, kept under translation markers so they
        /// reach the translation table.
        /// </summary>
        [MukioI18n.TranslateMsg("节点参数 PropertyName")]
        const string EDITOR_PARAM_PROPERTY_NAME = "属性名";

        [MukioI18n.TranslateMsg("节点参数 DamageEvent")]
        const string EDITOR_PARAM_DAMAGE_EVENT = "伤害事件";

        [MukioI18n.TranslateMsg("节点参数 DamageSource")]
        const string EDITOR_PARAM_DAMAGE_SOURCE = "伤害来源";

        [MukioI18n.TranslateMsg("节点参数 Amount")]
        const string EDITOR_PARAM_DAMAGE_AMOUNT = "伤害量";

        [MukioI18n.TranslateMsg("节点参数 Target")]
        const string EDITOR_PARAM_TARGET = "目标";

        #endregion

        #region 版本兼容

        #region NodeDefine PortDefine

        /// <summary>
        /// Display names for the integer, logic and comparison operator choices; the operator each
        /// stands for is given in its translation note.
        /// </summary>
        [MukioI18n.TranslateMsg("整数运算符，加法 +")]
        const string EDITOR_ENUM_INT_OPERATOR_ADD = "加";

        [MukioI18n.TranslateMsg("整数运算符，减法 -")]
        const string EDITOR_ENUM_INT_OPERATOR_SUB = "减";

        [MukioI18n.TranslateMsg("整数运算符，乘法 *")]
        const string EDITOR_ENUM_INT_OPERATOR_MUL = "乘";

        [MukioI18n.TranslateMsg("整数运算符，除法 /")]
        const string EDITOR_ENUM_INT_OPERATOR_DIV = "除";

        [MukioI18n.TranslateMsg("整数运算符，取模 %")]
        const string EDITOR_ENUM_INT_OPERATOR_MOD = "取模";

        [MukioI18n.TranslateMsg("逻辑运算符，取反 !")]
        const string EDITOR_ENUM_LOGIC_OPERATOR_NOT = "非";

        [MukioI18n.TranslateMsg("逻辑运算符，逻辑与 &&")]
        const string EDITOR_ENUM_LOGIC_OPERATOR_AND = "与";

        [MukioI18n.TranslateMsg("逻辑运算符，逻辑或 ||")]
        const string EDITOR_ENUM_LOGIC_OPERATOR_OR = "或";

        [MukioI18n.TranslateMsg("比较运算符，等于 ==")]
        const string EDITOR_ENUM_CMP_OPERATOR_EQUAL = "等于";

        [MukioI18n.TranslateMsg("比较运算符，不等于 !=")]
        const string EDITOR_ENUM_CMP_OPERATOR_UNEQUAL = "不等于";

        [MukioI18n.TranslateMsg("比较运算符，大于 >")]
        const string EDITOR_ENUM_CMP_OPERATOR_GREATER = "大于";

        [MukioI18n.TranslateMsg("比较运算符，大于等于 >=")]
        const string EDITOR_ENUM_CMP_OPERATOR_GREATER_EQUAL = "大于等于";

        [MukioI18n.TranslateMsg("比较运算符，小于 <")]
        const string EDITOR_ENUM_CMP_OPERATOR_LESS = "小于";

        [MukioI18n.TranslateMsg("比较运算符，小于等于 <=")]
        const string EDITOR_ENUM_CMP_OPERATOR_LESS_EQUAL = "小于等于";

        #endregion

        #endregion

        [MukioI18n.TranslateMsg]
        const string TITLE_NODE_OBSOLETE = "过时的节点";

        /// <summary>
        /// {0} is replaced with the node's own obsolescence message, placed after a line break.
        /// </summary>
        [MukioI18n.TranslateMsg("参数0为节点自带的消息")]
        const string MESSAGE_NODE_OBSOLETE = "此节点已被弃用，很可能在之后的版本中删除。\n{0}";

        /// <summary>
        /// Set on each display from the editor's card types and passed to the input fields as the
        /// card type values.
        /// </summary>
        private string[] cardTypeValues;
        /// <summary>
        /// Short type names (Type.Name) of every port type, in the order GraphTypes returns them,
        /// passed as graphTypeValues alongside graphTypeNames.
        /// </summary>
        private string[] typeValues;

        /// <summary>
        /// 动作定义节点图
        /// </summary>
        GeneratedActionDefine _generatedActionDefine;

        /// <summary>
        /// 当前查找卡牌使用的效果属性名称
        /// </summary>
        string _curCardSeekingEffectPropName;
        /// <summary>
        /// 当前查找卡牌使用的效果属性回调
        /// </summary>
        int[] _curCardSeekingEffectPropIndexes;

        /// <summary>
        /// 是否正在贴合节点
        /// </summary>
        bool _nodeSnapped;
        /// <summary>
        /// 当前的目标贴合节点端口
        /// </summary>
        NodeSnapTarget _currentNodeSnapTarget;

        /// <summary>
        /// 行为规则图
        /// </summary>
        private GeneratedRuleLogic _generatedRuleLogic;
        
        /// <summary>
        /// Clears the undo/redo record list; display calls it first so history from a previously
        /// opened graph cannot be undone into the new one.
        /// </summary>
        public void quitGraph()
        {
            _recordList.clear();
        }

        /// <summary>
        /// 显示内置编辑的道具
        /// </summary>
        /// <param name="edit">道具数据</param>
        /// <returns></returns>
        public Task display(object editObject)
        {
            quitGraph();

            // The port type list is read fresh on every display, so the typeValues derived from it
            // match the current set of graph types.
            GraphTypeInfo[] allGraphTypes = GraphTypes.getAllPortTypeInfos();
            var allKeywords = Game.EditorManager.editorKeywords;
            var allTags = Game.EditorManager.editorCardTags;

            cardTypeValues = game.editor.getCardTypes();
            typeValues = allGraphTypes.Select(i => i.type.Name).ToArray();

            // Each names array is shown to the user and each matching values array is stored.
            // Keyword and tag pairs are built from the same source sequence, so their names and
            // values keep the same order and length.
            UI.ValueInputFieldProperties properties = new UI.ValueInputFieldProperties
            {
                backText = game.lang._("返回"),
                graphTypeNames = game.editor.getEditorPortTypeNames(),
                graphTypeValues = typeValues,
                eventNames = scene.editor.eventEditorNames,
                eventValues = scene.editor.eventReferences,
                eventTriggerTimeNames = scene.editor.eventTriggerTimeEditorNames,
                eventTriggerTimeValues = scene.editor.eventTriggerTimes,
                cardTypeNames = game.editor.getCardTypeNames(),
                cardTypeValues = cardTypeValues,
                buffValues = game.editor.getBuffReferenceRecursions(),
                anyPileName = game.editor.getAnyPileName(),
                pileNames = game.editor.getAllPileNames(),
                pileValues = game.editor.getAllPileValues(),
                keywordNames = allKeywords.Select(k => game.card.getKeywordName(k)).ToArray(),
                keywordValues = allKeywords.ToArray(),
                cardTagNames = allTags.Select(t => game.card.getCardTagName(t)).ToArray(),
                cardTagValues = allTags.ToArray(),
                effectTagNames = getAllEffectTagNames(),
                effectTagValues = getAllEffectTagValues(),
                cardProperties = game.editor.getTranslatedCardProperties().ToArray(),
                defaultValueTypeName = game.editor.getDefaultValueTypeName(),
                valueTypeNames = game.editor.getValueTypeNameMaps()
            };
            // The option tables are pushed before the panel is activated and its view reset, and
            // all of this happens before the graph is opened.
            _ui.initValueInputFieldProperties(properties);
            _ui.gameObject.SetActive(true);
            _ui.resetView();

            // The type tests run in this order and the first match wins. Anything else, including
            // null, returns a completed task with the panel shown and empty undo history.
            if (editObject is GeneratedActionDefine actionDefine)
            {
                return openGeneratedActionDefine(actionDefine);
            }
            else if (editObject is GeneratedRuleLogic rule)
            {
                return openGeneratedRuleLogic(rule);
            }
            else if (editObject is GeneratedEffect effect)
            {
                return openActionGraph(effect);
            }
            else
            {
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Only DisplayInfo is accepted; any other info object, or null, throws
        /// NotImplementedException.
        /// </summary>
        public Task display(UIDisplayInfo uiDisplayInfo)
        {
            if (uiDisplayInfo is DisplayInfo info)
            {
                return display(info.editObject);
            }
            throw new NotImplementedException();
        }

        public UIDisplayInfo getCurrentDisplayInfo()
        {
            // Priority is _effect, then the action define, then the rule logic. When none is set,
            // the returned info carries null, and passing it back to display resets the panel
            // without opening anything.
            object editObject;
            if (_effect != null) editObject = _effect;
            else if (_generatedActionDefine != null) editObject = _generatedActionDefine;
            else if (_generatedRuleLogic != null) editObject = _generatedRuleLogic;
            else editObject = null;
            return new DisplayInfo(editObject);
        }

        public Task hide()
        {
            // This deactivates the controller's own GameObject, whereas display activates
            // _ui.gameObject.
            gameObject.SetActive(false);
            return Task.CompletedTask;
        }

        /// <summary>
        /// 行为定义名是否存在。
        /// </summary>
        /// <param name="name">行为名</param>
        /// <returns>指定行为名已存在则返回 true。</returns>
        public bool isActionDefineNameExist(string name)
        {
            // Linear scan with ordinal, case-sensitive string equality; a null name matches a
            // define whose editorName is also null.
            foreach (var define in getActionDefines())
            {
                if (define.editorName == name) return true;
            }
            return false;
        }

        #region Extensions

        /// <summary>
        /// 尝试转换常用关键词
        /// </summary>
        /// <param name="input">输入的关键词</param>
        /// <returns></returns>
        public string tryTranslateWithDict(string input)
        {
            // Null or empty input yields an empty string rather than a lookup. Otherwise the
            // dictionary alias, when present, replaces the input before translation through
            // game.i18n.
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }
            if (_nameTextDict.TryGetValue(input, out var result))
            {
                return game.i18n._(result);
            }
            return game.i18n._(input);
        }

        /// <summary>
        /// 翻译节点分类名称。
        /// </summary>
        /// <param name="category">节点分类。</param>
        /// <returns></returns>
        public string translateCategoryName(string category)
        {
            // Same lookup as the other helpers, but translated through game.lang with an empty
            // context string.
            if (string.IsNullOrEmpty(category)) return string.Empty;

            if (_nameTextDict.TryGetValue(category, out var result))
            {
                return game.lang._p(string.Empty, result);
            }
            return game.lang._p(string.Empty, category);
        }

        /// <summary>
        /// 翻译行为名称。
        /// </summary>
        /// <param name="actionDefine">行为定义对象。</param>
        /// <returns></returns>
        public string translateActionName(ActionDefine actionDefine)
        {
            // A null define yields a null name, which tryTranslateWithDict turns into an empty
            // string.
            return translateActionName(actionDefine?.editorName);
        }

        /// <summary>
        /// 翻译行为名称。
        /// </summary>
        /// <param name="actionName">行为名称。</param>
        /// <returns></returns>
        public string translateActionName(string actionName)
        {
            return tryTranslateWithDict(actionName);
        }

        /// <summary>
        /// 返回节点端口名称。
        /// </summary>
        /// <param name="port">端口对象。</param>
        /// <returns></returns>
        public string translatePortName(IPort port)
        {
            return translatePortName(port?.define);
        }

        /// <summary>
        /// 返回节点端口名称。
        /// </summary>
        /// <param name="portDefine">端口定义对象。</param>
        /// <returns></returns>
        public string translatePortName(PortDefine portDefine)
        {
            // A null portDefine makes both args and the display name null, so the single-argument
            // overload returns an empty string. With at least one argument, the formatting
            // overload is used instead.
            var args = portDefine?.getDisplayNameArgs();
            if (args == null || args.Length == 0)
            {
                return translatePortName(portDefine?.getDisplayName());
            }
            else
            {
                return translatePortName(portDefine?.getDisplayName(), args);
            }
        }

        /// <summary>
        /// 返回节点端口名称。
        /// </summary>
        /// <param name="portName">端口名称。</param>
        /// <returns></returns>
        public string translatePortName(string portName)
        {
            // Port names are translated under the fixed context "节点参数名称", the same context the
            // argument overload uses, so both share translation entries.
            if (string.IsNullOrEmpty(portName)) return string.Empty;

            if (_nameTextDict.TryGetValue(portName, out var result))
            {
                return game.lang._p("节点参数名称", result);
            }
            return game.lang._p("节点参数名称", portName);
        }

        /// <summary>
        /// Same lookup as the single-argument overload, but the args are passed on to the language
        /// service to fill the translated template.
        /// </summary>
        public string translatePortName(string portName, params string[] args)
        {
            if (string.IsNullOrEmpty(portName)) return string.Empty;

            if (_nameTextDict.TryGetValue(portName, out var result))
            {
                return game.lang._p("节点参数名称", result, args);
            }
            return game.lang._p("节点参数名称", portName, args);
        }

        /// <summary>
        /// Event variable names use the empty context, like category names, rather than the
        /// port-name context.
        /// </summary>
        public string translateEventVarName(string eventVarName)
        {
            if (string.IsNullOrEmpty(eventVarName)) return string.Empty;

            if (_nameTextDict.TryGetValue(eventVarName, out var result))
            {
                return game.lang._p(string.Empty, result);
            }
            return game.lang._p(string.Empty, eventVarName);
        }

        /// <summary>
        /// 返回当前可视窗口的中心世界位置。
        /// </summary>
        /// <returns></returns>
        public Vector2 getViewportCenter()
        {
            return _ui.getViewCenterPosition();
        }

        public void callOnEdited()
        {
            // Null-conditional so that raising the event with no subscribers does nothing.
            OnGraphEdited?.Invoke();
        }

        public bool isFocused()
        {
            return _ui.isFocused();
        }
        
        #endregion

        #region 剪贴板

        /// <summary>
        /// 将行为图中指定的节点进行深拷贝。
        /// </summary>
        /// <param name="nodes">要拷贝的节点。</param>
        /// <param name="buffer">拷贝目标行为图。</param>
        /// <returns>深拷贝后新生成的指定节点。</returns>
        public static SerializableActionNodeGraph copyNodes(IEnumerable<Node> nodes, out ActionGraph buffer)
        {
            // A fresh buffer graph receives each node in turn. Only connections whose source and
            // destination nodes are both in the set are kept, so links to unselected nodes are
            // dropped. The nodes sequence is enumerated again for every Contains check, so a lazy
            // query passed in is re-run each time.
            buffer = new ActionGraph();
            foreach (var node in nodes)
            {
                buffer.addNode(node);
                IEnumerable<NodeConnection> connectionsInNodeSet = buffer.getNodeConnections(node).Where(c => c != null && nodes.Contains(c.source?.node) && nodes.Contains(c.destination?.node));
                buffer.AddConnections(connectionsInNodeSet);
            }
            // The buffer graph is handed back through the out parameter, and its serializable form
            // is the return value.
            return copyNodeGraph(buffer);
        }

        public static SerializableActionNodeGraph copyNodeGraph(ActionGraph buffer)
        {
            return new SerializableActionNodeGraph(buffer);
        }

        /// <summary>
        /// 粘贴剪贴板中的节点。
        /// </summary>
        /// <param name="seri">剪贴板数据。</param>
        /// <param name="graph">粘贴目标行为图。</param>
        /// <param name="pos">粘贴目标位置。</param>
        /// <param name="definer">节点定义器。</param>
        /// <param name="idMap">粘贴前旧ID到新ID的映射。</param>
        /// <returns>粘贴后的节点图。</returns>
        public static ActionGraph pasteNodes(SerializableActionNodeGraph seri, ActionGraph graph, Vector2 pos, INodeDefiner definer, out Dictionary<int, int> idMap)
        {
            // Pasted nodes are shifted so the centre of their bounding rect lands on pos. For
            // example, a clip centre of (100, 50) and pos (300, 200) add 200 to every posX and 150
            // to every posY.
            var clipGraph = seri.toActionGraph(definer);
            var clipRect = THHActionGraph.evaluateGraphRect(clipGraph);
            var clipCenter = clipRect.center;
            idMap = new Dictionary<int, int>();
            foreach (Node node in clipGraph.nodes)
            {
                int oldId = node.id;
                // A unique id is requested after each previous node is added, so the pasted nodes
                // get distinct ids within the target graph.
                node.id = graph.getUniqueNodeId();
                node.posX += pos.x - clipCenter.x;
                node.posY += pos.y - clipCenter.y;
                node.graph = graph;
                graph.addNode(node);
                // Maps each id from the clipboard to the newly assigned id; two clipboard nodes
                // with the same old id would make Dictionary.Add throw.
                idMap.Add(oldId, node.id);
            }

            // The connections reference the same node objects, which now carry their new ids and
            // positions. The clip graph is returned so the caller can walk exactly the pasted
            // nodes and connections.
            graph.AddConnections(clipGraph.connections);
            return clipGraph;
        }

        /// <summary>
        /// 复制当前已被选中的节点。
        /// </summary>
        /// <returns>复制结果。</returns>
        public string copySelection()
        {
            var nodes = _ui.getSelectedNodes();
            // Returns null when nothing is selected. If nodes are selected but none can be cloned,
            // an empty graph is still serialized rather than null.
            if (nodes.Count() <= 0) return null;

            var copyResult = copyNodes(nodes.Select(i => getActionNode(i)).Where(n => CanNodeBeCloned(n)), out var clipBuffer);
            return JsonHelper.toJson(copyResult, false);
        }

        /// <summary>
        /// 粘贴剪贴板中的节点到编辑器中央。
        /// </summary>
        /// <param name="clipboard">剪贴板字符串。</param>
        /// <returns>执行结果。</returns>
        public Task pasteClipboard(string clipboard)
        {
            // Pastes at the centre of the visible viewport, in world coordinates.
            return pasteClipboard(clipboard, _ui.getViewCenterPosition());
        }

        /// <summary>
        /// 粘贴剪贴板中的节点。
        /// </summary>
        /// <param name="clipboard">剪贴板字符串。</param>
        /// <param name="pos">粘贴目标位置。</param>
        /// <returns>执行结果。</returns>
        public async Task pasteClipboard(string clipboard, Vector2 pos)
        {
            // Null or empty clipboard text pastes nothing and records nothing.
            if (string.IsNullOrEmpty(clipboard)) return;

            SerializableActionNodeGraph seri = JsonHelper.fromJson<SerializableActionNodeGraph>(clipboard);
            var definer = getNodeDefiner();
            var clipGraph = pasteNodes(seri, graph, pos, definer, out var idMap);

            // Nodes are applied one at a time, each awaited before the next, and every node gets
            // its own create record so each one can be undone.
            foreach (Node node in clipGraph.nodes)
            {
                await applyNode(node);
                addOperationRecord(new CreateNodeOperation(this, node));
            }

            foreach (NodeConnection connection in clipGraph.connections)
            {
                // Invalid connections are removed from the target graph and get neither a view
                // update nor an undo record. Only the connections that remain are drawn and
                // recorded.
                if (IsInvalidConnection(connection)) { graph.connections.Remove(connection); continue; }

                updateConnectionViews(connection.source, connection.destination);
                addOperationRecord(new ConnectOperation(this, connection));
            }

            // The selection is cleared once all nodes and connections have been handled.
            _ui.clearSelection();
        }

        /// <summary>
        /// 删除选中的节点。
        /// </summary>
        public void deleteSelection()
        {
            // Only nodes that pass CanNodeBeDeleted are removed, so a mixed selection deletes just
            // its deletable part. The Count call runs the query once just to test for emptiness.
            var selectedNodes = _ui.getSelectedNodes().Select(n => getActionNode(n)).Where(n => CanNodeBeDeleted(n));
            if (selectedNodes.Count() <= 0) return;

            // Materialized first, so the loop does not re-query the panel selection while nodes
            // are being removed.
            foreach (var node in selectedNodes.ToArray())
            {
                removeActionNode(node);
            }
            // 立即取消属性编辑面板
            _curEditNode = null;
        }

        /// <summary>
        /// 获取选中节点对象。
        /// </summary>
        /// <returns>选中节点对象。</returns>
        public Node[] getSelectedNodes()
        {
            // Unlike deleteSelection and copySelection, this applies no filter, so every selected
            // view is mapped to its node.
            return _ui.getSelectedNodes().Select(n => getActionNode(n)).ToArray();
        }

        public static bool CanNodeBeCloned(Node node)
        {
            // Only action nodes can be copied; other node kinds, such as entry nodes, are left out
            // of the clipboard.
            if (node == null) return false;
            if (!(node is ActionNode)) return false;
            return true;
        }

        public static bool CanNodeBeDeleted(Node node)
        {
            // Event entry nodes are deletable even though they are not action nodes; every other
            // non-action node, and null, is not.
            if (node is EventEntryNode) return true;
            if (!(node is ActionNode)) return false;
            return true;
        }

        public bool CanNodeBeEdited(Node node)
        {
            if (!(node is ActionNode actNode)) return false;
            // Editable only when the node's defineRef resolves to a GeneratedActionDefine, that
            // is, a graph-built definition rather than any other define type.
            var nodeDefine = getActionDefine(actNode.defineRef);
            if (!(nodeDefine is GeneratedActionDefine)) return false;
            return true;
        }

        public static bool CanActionDefineBeCreated(ActionDefine define)
        {
            // Any non-null definition can be created.
            if (define == null) return false;
            return true;
        }

        public static bool CanNodeOpenDocument(Node node)
        {
            if (!(node is ActionNode actNode)) return false;
            // Help documents exist only for nodes whose definition comes from the built-in card
            // pool.
            if (actNode.defineRef.cardPoolId != CardManager.BUILTIN_POOL_ID) return false;
            return true;
        }

        public static bool CanNodeDefineOpenDocument(NodeDefine node)
        {
            // Same built-in pool rule as CanNodeOpenDocument. node itself must be non-null, since
            // its actionDefine is read without a null check.
            if (node.actionDefine == null) return false;
            if (node.actionDefine.cardPoolId != CardManager.BUILTIN_POOL_ID) return false;
            return true;
        }

        #endregion
    }
}
