/*
 * Opens an action graph that belongs to an effect, an action define or a rule, builds a view for
 * each node, and turns the editor UI's clicks into edits of that graph. Adding, removing and
 * connecting nodes change the graph first, then refresh the port views of every node touched, and
 * then push an operation onto the record list before calling callOnEdited. Port views are rebuilt
 * from the graph's connections each time, so they keep no link state of their own. Constants typed
 * or chosen for unwired inputs are stored as the node's default input values. The internal add and
 * remove methods change the graph and views without making a record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Game;
using Game.Defines;
using Game.UndoRedo;
using TouhouCardEngine;
using TouhouHeartstone;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// The graph that the action graph editor shows: opening it, the node views, adding, removing and connecting
    /// nodes with their undo records, the node help page and the check for obsolete nodes.
    /// </summary>
    partial class ActionNodeGraphCtrl
    {
        /// <summary>
        /// Hidden in Awake; showNodeDocument fills it with the HTML that getNodeDocument builds.
        /// </summary>
        [SerializeField] private NodeDocument _nodeDocument;

        /// <summary>
        /// Holds the node, removal and connection operations for undo and redo; the undo and redo
        /// buttons replay it and then call callOnEdited.
        /// </summary>
        private readonly OperationRecordList _recordList = new OperationRecordList();

        /// <summary>The texts of names that older graphs keep in English.</summary>
        private readonly Dictionary<string, string> _nameTextDict = new Dictionary<string, string>
        {
            { "PropertyName", EDITOR_PARAM_PROPERTY_NAME },
            { "DamageEvent", EDITOR_PARAM_DAMAGE_EVENT },
            { "DamageSource", EDITOR_PARAM_DAMAGE_SOURCE },
            { "Amount", EDITOR_PARAM_DAMAGE_AMOUNT },
            { "Target", EDITOR_PARAM_TARGET },
        };

        public event Action OnGraphEdited;

        /// <summary>The port that a dragged node snaps to.</summary>
        class NodeSnapTarget
        {
        }

        /// <summary>
        /// Carries the object whose graph this screen edits.
        /// </summary>
        public class DisplayInfo : UIDisplayInfo
        {
            public object editObject;
            public DisplayInfo(object editObject)
            {
                this.editObject = editObject;
            }
        }

        /// <summary>
        /// Wires every UI event to its graph edit, then hides the document and deactivates the
        /// screen, so it stays hidden until openGraph activates it.
        /// </summary>
        private void Awake()
        {
            _ui.onBackClick += () => hide();
            _ui.onAddNodeClick += async text => await addNode(text);
            _ui.onCopyClick += () =>
            {
                var clipboard = copySelection();
                // A null result from copySelection leaves the clipboard as it was.
                if (clipboard != null) scene.editor.nodeClipboard = clipboard;
            };
            _ui.onPasteClick += async () => await pasteClipboard(scene.editor.nodeClipboard);
            _ui.onDeleteClick += deleteSelection;
            // callOnEdited runs only after the awaited undo has finished changing the graph.
            _ui.onUndoClick += async () => { await _recordList.undo(); callOnEdited(); };
            _ui.onRedoClick += async () => { await _recordList.redo(); callOnEdited(); };
            _ui.onCheckClick += checkGraph;
            _ui.onNodeDocumentClick += view => showNodeDocument(getActionNode(view));
            _ui.onPortClick += (view, port) => onPortClick(port);
            _ui.onPortValueChanged += (view, port, text) => setInputValue(port, text);
            _ui.onPortOptionChosen += (view, port, index) => setInputOption(port, index);
            _nodeDocument.Hide();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Each open method sets one of _effect, _generatedActionDefine and _generatedRuleLogic and
        /// clears the other two.
        /// </summary>
        private Task openActionGraph(GeneratedEffect effect)
        {
            _effect = effect;
            _generatedActionDefine = null;
            _generatedRuleLogic = null;
            return openGraph(effect.graph);
        }

        private Task openGeneratedActionDefine(GeneratedActionDefine actionDefine)
        {
            _effect = null;
            _generatedActionDefine = actionDefine;
            _generatedRuleLogic = null;
            return openGraph(actionDefine.actionGraph);
        }

        private Task openGeneratedRuleLogic(GeneratedRuleLogic rule)
        {
            _effect = null;
            _generatedActionDefine = null;
            _generatedRuleLogic = rule;
            return openGraph(rule.graph);
        }

        /// <summary>
        /// Drops any port left half-connected from an earlier graph and gives each node its graph
        /// back-reference before building its view.
        /// </summary>
        private async Task openGraph(ActionGraph actionGraph)
        {
            graph = actionGraph;
            _connectingPort = null;
            gameObject.SetActive(true);
            // A copy of the node list is iterated because applyNode is awaited inside the loop.
            foreach (var node in graph.nodes.ToArray())
            {
                node.graph = graph;
                await applyNode(node);
            }
            // Links are shown only after every node has a view: updatePortViews skips a node with
            // no view, so an earlier pass would miss the other end.
            foreach (var connection in graph.connections)
                updateConnectionViews(connection.source, connection.destination);
        }

        /// <summary>The built-in actions and those of the pools the edited pool sees.</summary>
        private IEnumerable<ActionDefine> getActionDefines()
        {
            // A referenced pool that tryGetCardPool cannot find adds no actions.
            return game.card.builtinActionDefines.Concat(game.editor.getEnvCardPoolRefs()
                .SelectMany(r => game.card.tryGetCardPool(r, out var pool) ? pool.actionDefineList : Enumerable.Empty<ActionDefine>()));
        }

        private ActionDefine getActionDefine(DefineReference actionRef) => getNodeDefiner().getActionDefine(actionRef, null);

        private INodeDefiner getNodeDefiner() => game.card.getNodeDefiner(game.editor.getEnvCardPoolRefs());

        private string[] getAllEffectTagNames() => Array.Empty<string>();

        private string[] getAllEffectTagValues() => Array.Empty<string>();

        private Node getActionNode(UI.NodeView view) => view.node;

        private void addOperationRecord(IOperation operation)
        {
            _recordList.add(operation);
            callOnEdited();
        }

        #region 节点

        /// <summary>Adds a node of the action whose id or name is given, at the view's centre.</summary>
        private async Task addNode(string action)
        {
            // The text may be the define id or the editor name; the first match wins, and text
            // matching nothing adds no node.
            var define = getActionDefines().FirstOrDefault(d => d.defineId.ToString() == action || d.editorName == action);
            if (define == null) return;
            var node = new ActionNode(graph.getUniqueNodeId(), define) { graph = graph };
            var pos = getViewportCenter();
            // The count is taken before addNode, so with 3 nodes already the new one lands 600
            // units right of the centre rather than on top of the others.
            node.posX = pos.x + 200 * graph.nodes.Count();
            node.posY = pos.y;
            graph.addNode(node);
            await applyNode(node);
            addOperationRecord(new CreateNodeOperation(this, node));
            // The warning comes after the node is added and recorded, so an obsolete node still
            // stays in the graph.
            var obsolete = getObsoleteMessage(node);
            if (obsolete != null)
                game.ui.dialog.ShowConfirm(game.lang._(TITLE_NODE_OBSOLETE), obsolete);
        }

        private Task applyNode(Node node)
        {
            var view = _ui.addNodeView(node);
            // The title reads as "#5 " followed by the node's name, e.g. "#5 Damage".
            view.display(node, "#" + node.id + " " + getNodeTitle(node), CanNodeOpenDocument(node), node.getInputPorts<Port>(), node.getOutputPorts<Port>());
            updatePortViews(node);
            return Task.CompletedTask;
        }

        private string getNodeTitle(Node node)
        {
            switch (node)
            {
                // An action node without a define falls back to its stored title.
                case ActionNode actionNode: return translateActionName(actionNode.define?.editorName ?? actionNode.title);
                case ActiveEntryNode _: return game.lang._(EDITOR_NODE_NAME_ACTIVE_ENTRY_NODE);
                case PassiveEntryNode _: return game.lang._(EDITOR_NODE_NAME_PASSIVE_ENTRY_NODE);
                case AuraEntryNode _: return game.lang._(EDITOR_NODE_NAME_AURA_ENTRY_NODE);
                default: return node.title ?? node.GetType().Name;
            }
        }

        private void removeActionNode(Node node)
        {
            var connections = removeNodeFromGraph(node);
            // The removed connections go into the record with the node, so both can be put back
            // together.
            addOperationRecord(new RemoveNodeOperation(this, node, connections));
        }

        /// <summary>Takes the node and its connections out of the graph and the view; gives the connections.</summary>
        internal NodeConnection[] removeNodeFromGraph(Node node)
        {
            // Copied to an array because the loop below removes these connections from the
            // collection it came from.
            var connections = graph.getNodeConnections(node).ToArray();
            foreach (var connection in connections)
                graph.connections.Remove(connection);
            graph.nodeList = graph.nodeList.Where(n => n != node).ToArray();
            _ui.removeNodeView(node);
            // The removed node's view is already gone and is skipped; this refreshes the nodes at
            // the other ends of its links.
            foreach (var connection in connections)
                updateConnectionViews(connection.source, connection.destination);
            return connections;
        }

        /// <summary>
        /// A null connection list re-adds the node alone; no operation is recorded.
        /// </summary>
        internal async Task addNodeToGraph(Node node, IEnumerable<NodeConnection> connections)
        {
            node.graph = graph;
            graph.addNode(node);
            await applyNode(node);
            foreach (var connection in connections ?? Enumerable.Empty<NodeConnection>())
                addConnection(connection);
        }

        #endregion

        #region 连接

        private static bool isOutput(IPort port) => port is ValueOutput || port is ControlOutput;

        /// <summary>A click on a port remembers it; a click on a port of another node then connects the two.</summary>
        private void onPortClick(Port port)
        {
            // A first click, or a second click on the same node, just remembers the port,
            // replacing any port remembered before.
            if (_connectingPort == null || _connectingPort.node == port.node)
            {
                _connectingPort = port;
                return;
            }
            var first = (Port)_connectingPort;
            _connectingPort = null;
            // Whichever click hit an output becomes the source; two outputs or two inputs give a
            // pair that IsInvalidConnection rejects, and the remembered port is already cleared.
            var output = isOutput(first) ? first : port;
            var input = output == first ? port : first;
            if (IsInvalidConnection(new NodeConnection(output, input))) return;
            // The connections before the change are kept so that the set difference afterwards
            // gives the links graph.connect dropped.
            var before = graph.connections.ToArray();
            var connection = graph.connect(output, input);
            // A value input takes one source and a control output one target: the link it replaces goes.
            var replaced = before.Except(graph.connections).ToArray();
            foreach (var link in replaced)
                updateConnectionViews(link.source, link.destination);
            updateConnectionViews(output, input);
            // The record keeps the dropped links as well as the new one.
            addOperationRecord(new ConnectOperation(this, connection, replaced));
        }

        /// <summary>A link must go from an output of one node of the graph to an input of another: a chain to an
        /// action's entry, a value to an input that takes its type or to a condition.</summary>
        private bool IsInvalidConnection(NodeConnection connection)
        {
            var source = connection?.source;
            var destination = connection?.destination;
            // A link from a node to itself, or with a missing end, is never allowed.
            if (source == null || destination == null || source.node == destination.node) return true;
            if (!graph.nodes.Contains(source.node) || !graph.nodes.Contains(destination.node)) return true;
            if (source is ControlOutput) return !(destination is ControlInput);
            if (!(source is ValueOutput)) return true;
            // A value output may drive a control input.
            if (destination is ControlInput) return false;
            if (!(destination is ValueInput)) return true;
            Type from = source.define.type, to = destination.define.type;
            // Examples: int to long passes as both are primitive; int to int[] passes through the
            // element type; string to int fails; anything to or from object passes.
            return !(to == typeof(object) || from == typeof(object) || to.IsAssignableFrom(from) || to.IsPrimitive && from.IsPrimitive
                || to.IsArray && to.GetElementType().IsAssignableFrom(from));
        }

        internal void addConnection(NodeConnection connection)
        {
            graph.AddConnections(new[] { connection });
            updateConnectionViews(connection.source, connection.destination);
        }

        internal void removeConnection(NodeConnection connection)
        {
            graph.connections.Remove(connection);
            updateConnectionViews(connection.source, connection.destination);
        }

        /// <summary>Shows the link on the views of both nodes, as the graph has it now.</summary>
        private void updateConnectionViews(IPort source, IPort destination)
        {
            updatePortViews(source.node);
            updatePortViews(destination.node);
        }

        /// <summary>Each input shows where it is wired from, or the constant it takes (a number, truth value or text,
        /// or one of the list its type has); each output where it goes.</summary>
        private void updatePortViews(Node node)
        {
            // Nodes with no view, such as one just removed, are skipped.
            var view = _ui.getNodeView(node);
            if (view == null) return;
            var actionNode = node as ActionNode;
            foreach (var port in node.getInputPorts<Port>())
            {
                // Only the first connection into an input is shown.
                var source = graph.connections.FirstOrDefault(c => c.destination == port)?.source;
                // A wired input reads like "Target ← #3 Card".
                string text = translatePortName(port) + (source != null ? " ← #" + source.node.id + " " + translatePortName(source) : "");
                var type = port.define.type;
                // A text box is offered only for primitives, strings and object; other types get
                // at most the option list.
                bool typed = type.IsPrimitive || type == typeof(string) || type == typeof(object);
                // Constants apply only to unwired value inputs of action nodes; wired inputs show
                // no value or options.
                bool constant = actionNode != null && port is ValueInput && source == null;
                string value = constant && typed ? Convert.ToString(actionNode.getInputDefaultValue(port.name, 0)) ?? "" : null;
                var options = constant ? _ui.getValueOptions(type) : null;
                // The chosen index is the option whose value equals the stored default, or -1 when
                // none does or there is no list.
                view.setPort(port, text, value, options?.Select(o => o.name).ToArray(), options == null ? -1 : Array.FindIndex(options, o => Equals(o.value, actionNode.getInputDefaultValue(port.name, 0))));
            }
            foreach (var port in node.getOutputPorts<Port>())
            {
                var targets = graph.connections.Where(c => c.source == port).Select(c => "#" + c.destination.node.id + " " + translatePortName(c.destination)).ToArray();
                // An output lists every target, e.g. "Result → #4 Amount, #7 Target".
                view.setPort(port, translatePortName(port) + (targets.Length > 0 ? " → " + string.Join(", ", targets) : ""), null);
            }
        }

        /// <summary>The constant typed into an unwired input, as the input's type; text that doesn't fit is left out.</summary>
        private void setInputValue(Port port, string text)
        {
            if (!(port.node is ActionNode node)) return;
            var type = port.define.type;
            object value;
            try
            {
                // Strings and object keep the text as typed; other types convert, e.g. "12" for an
                // int input becomes 12.
                value = type == typeof(object) || type == typeof(string) ? text : Convert.ChangeType(text, type);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                // Text that fails to convert is not stored, and redrawing the port puts the stored
                // value back in its box.
                updatePortViews(node);
                return;
            }
            node.setInputDefaultValue(port.name, value);
            callOnEdited();
        }

        /// <summary>The constant of an unwired input chosen from its type's list; none for an index before the list.</summary>
        private void setInputOption(Port port, int index)
        {
            if (!(port.node is ActionNode node)) return;
            // A negative index clears the constant to null.
            node.setInputDefaultValue(port.name, index < 0 ? null : _ui.getValueOptions(port.define.type)[index].value);
            callOnEdited();
        }

        #endregion

        #region 文档与检查

        private void showNodeDocument(Node node)
        {
            // Only action nodes with a define and an allowed document show a page.
            if (!CanNodeOpenDocument(node) || !(node is ActionNode actionNode) || actionNode.define == null) return;
            _nodeDocument.Show(getNodeDocument(actionNode.define));
        }

        /// <summary>The help page of a node: its name, category, whether it is obsolete, and its input and output ports.</summary>
        public string getNodeDocument(ActionDefine define)
        {
            // The page is joined in a fixed order: title, category, the obsolete note when there
            // is one, then inputs and outputs.
            string html = string.Format(game.lang._(EDITOR_NODE_DOC_TITLE_TEMPLATE), translateActionName(define));
            html += string.Format(game.lang._(EDITOR_NODE_DOC_CATEGORY_TEMPLATE), translateCategoryName(define.category));
            if (define.isObsolete)
                html += string.Format(game.lang._(EDITOR_NODE_DOC_OBSOLETE_TEMPLATE), define.obsoleteMessage);
            html += game.lang._(EDITOR_NODE_DOC_PARAMETER_TITLE);
            html += game.lang._(EDITOR_NODE_DOC_INPUT_PARAMETERS) + getPortsDocument(define.inputs);
            html += game.lang._(EDITOR_NODE_DOC_OUTPUT_PARAMETERS) + getPortsDocument(define.outputs);
            return html;
        }

        private string getPortsDocument(IEnumerable<PortDefine> ports)
        {
            // Each port fills the template with its translated name, type name, whether it is an
            // array, raw name and an empty string.
            return "<ul>" + string.Concat(ports.Select(p => string.Format(game.lang._(EDITOR_NODE_DOC_PARAMETER_TEMPLATE),
                translatePortName(p), p.type.Name, p.type.IsArray, p.name, string.Empty))) + "</ul>";
        }

        /// <summary>Tells of every obsolete node in the graph.</summary>
        private void checkGraph()
        {
            // Nodes that are not obsolete give null and are left out; with none obsolete no dialog
            // opens.
            var messages = graph.nodes.Select(getObsoleteMessage).Where(m => m != null).ToArray();
            if (messages.Length > 0)
                game.ui.dialog.ShowConfirm(game.lang._(TITLE_NODE_OBSOLETE), string.Join("\n", messages));
        }

        /// <summary>The message for an obsolete node (an obsolete action, or a node type marked obsolete); null for others.</summary>
        private string getObsoleteMessage(Node node)
        {
            string hint;
            // An obsolete action's message comes before any attribute on the node's type.
            if (node is ActionNode actionNode && actionNode.define != null && actionNode.define.isObsolete)
                hint = actionNode.define.obsoleteMessage;
            else if (node.GetType().GetCustomAttribute<OBSOLETENODEAttribute>(true) is OBSOLETENODEAttribute attribute)
                hint = attribute.obsoleteHint;
            else
                return null;
            // Each line begins with the node id, e.g. "#7 ", then the localized message with the
            // hint, or an empty string when the hint is null.
            return "#" + node.id + " " + game.lang._(MESSAGE_NODE_OBSOLETE, hint ?? string.Empty);
        }

        #endregion
    }
}
