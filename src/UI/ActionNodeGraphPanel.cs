/*
 * Renders the action graph editor and does nothing to the graph itself: every button, and every
 * node view made by addNodeView, only raises one of the panel's events, so a listener subscribes
 * once on the panel. initValueInputFieldProperties has to run before getValueOptions, since that
 * method reads _properties without checking it. Node views are tracked in _nodeViews, which
 * lookup, selection, removal and reset all go through.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Game;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// The action graph editor's view: a node view per node, the node to add typed by its name or id, and the
    /// tool buttons. Clicks are only passed on as events.
    /// </summary>
    public class ActionNodeGraphPanel : MonoBehaviour
    {
        [SerializeField] private Button _backButton;
        [SerializeField] private Text _backText;
        [SerializeField] private InputField _nodeInput;
        [SerializeField] private Button _addNodeButton;
        [SerializeField] private Button _copyButton;
        [SerializeField] private Button _pasteButton;
        [SerializeField] private Button _deleteButton;
        [SerializeField] private Button _undoButton;
        [SerializeField] private Button _redoButton;
        [SerializeField] private Button _checkButton;
        [SerializeField] private GameObject _nodeList;
        [SerializeField] private NodeView _nodeViewTemplate;

        private readonly List<NodeView> _nodeViews = new List<NodeView>();
        private ValueInputFieldProperties _properties;
        private Vector2 _viewCenter;

        public event Action onBackClick;
        public event Action<string> onAddNodeClick;
        public event Action onCopyClick;
        public event Action onPasteClick;
        public event Action onDeleteClick;
        public event Action onUndoClick;
        public event Action onRedoClick;
        public event Action onCheckClick;
        public event Action<NodeView> onNodeDocumentClick;
        public event Action<NodeView, Port> onPortClick;
        public event Action<NodeView, Port, string> onPortValueChanged;
        public event Action<NodeView, Port, int> onPortOptionChosen;

        private void Awake()
        {
            _backButton.onClick.AddListener(() => onBackClick?.Invoke());
            // The typed text is passed on as-is, whether empty or untrimmed; the listener decides
            // whether it names a node.
            _addNodeButton.onClick.AddListener(() => onAddNodeClick?.Invoke(_nodeInput.text));
            _copyButton.onClick.AddListener(() => onCopyClick?.Invoke());
            _pasteButton.onClick.AddListener(() => onPasteClick?.Invoke());
            _deleteButton.onClick.AddListener(() => onDeleteClick?.Invoke());
            _undoButton.onClick.AddListener(() => onUndoClick?.Invoke());
            _redoButton.onClick.AddListener(() => onRedoClick?.Invoke());
            _checkButton.onClick.AddListener(() => onCheckClick?.Invoke());
        }

        public void initValueInputFieldProperties(ValueInputFieldProperties properties)
        {
            _properties = properties;
            // The back button's label comes from the properties, so calling this again relabels
            // it.
            _backText.text = properties.backText;
        }

        /// <summary>The names and values that a constant of the type is chosen from, as the properties list them (a text
        /// made the type's own constant); null for a type without a list.</summary>
        public (string name, object value)[] getValueOptions(Type type)
        {
            var p = _properties;
            // The four card and card-define property name types share this one list, built from
            // the same cardProperties.
            var cardProperties = (p.cardProperties.Select(c => c.name).ToArray(), p.cardProperties.Select(c => c.value).ToArray());
            // Each supported type maps to parallel name and value lists; buffs have no separate
            // names, so each buff's ToString serves as its name.
            var lists = new Dictionary<Type, (string[] names, IEnumerable values)>
            {
                { typeof(CardPropertySetterName), cardProperties },
                { typeof(CardPropertyGetterName), cardProperties },
                { typeof(CardDefinePropertySetterName), cardProperties },
                { typeof(CardDefinePropertyGetterName), cardProperties },
                { typeof(PileName), (p.pileNames, p.pileValues) },
                { typeof(EventReference), (p.eventNames, p.eventValues) },
                { typeof(EventTriggerTime), (p.eventTriggerTimeNames, p.eventTriggerTimeValues) },
                { typeof(CardType), (p.cardTypeNames, p.cardTypeValues) },
                { typeof(KeywordName), (p.keywordNames, p.keywordValues) },
                { typeof(CardTagName), (p.cardTagNames, p.cardTagValues) },
                { typeof(EffectTag), (p.effectTagNames, p.effectTagValues) },
                { typeof(BuffReference), (p.buffValues.Select(b => b.ToString()).ToArray(), p.buffValues) },
                { typeof(TypeName), (p.graphTypeNames, p.graphTypeValues) },
            };
            if (!lists.TryGetValue(type, out var list)) return null;
            // Zip stops at the shorter list, so names without values are dropped. A string value
            // is wrapped in the requested type, so "hand" for PileName becomes new
            // PileName("hand"). Activator throws if the type has no constructor taking one string.
            return list.names.Zip(list.values.Cast<object>(), (name, value) => (name, value is string text ? Activator.CreateInstance(type, text) : value)).ToArray();
        }

        /// <summary>Removes every node view and centres the view on the origin.</summary>
        public void resetView()
        {
            // Each view's GameObject is destroyed before the list is cleared; the properties and
            // event subscribers stay in place.
            foreach (var view in _nodeViews)
                Destroy(view.gameObject);
            _nodeViews.Clear();
            _viewCenter = Vector2.zero;
        }

        public Vector2 getViewCenterPosition() => _viewCenter;

        /// <summary>
        /// Counts as focused whenever the panel is active in the hierarchy; input focus is not
        /// checked.
        /// </summary>
        public bool isFocused() => gameObject.activeInHierarchy;

        /// <summary>
        /// ToArray takes a copy, so callers can remove views while looping over the selection.
        /// </summary>
        public IEnumerable<NodeView> getSelectedNodes() => _nodeViews.Where(v => v.isSelected).ToArray();

        public void clearSelection()
        {
            foreach (var view in _nodeViews)
                view.isSelected = false;
        }

        /// <summary>
        /// Views are matched by node reference, and null is returned when no view shows the node.
        /// </summary>
        public NodeView getNodeView(Node node) => _nodeViews.FirstOrDefault(v => v.node == node);

        /// <summary>A new view of the node, named "Node" and its id.</summary>
        public NodeView addNodeView(Node node)
        {
            // The clone is parented under _nodeList and then activated, so the template itself can
            // stay inactive.
            var view = Instantiate(_nodeViewTemplate, _nodeList.transform);
            view.gameObject.name = "Node" + node.id;
            view.gameObject.SetActive(true);
            // Each view's events are rewrapped with the panel's own, which are looked up when they
            // fire, so listeners added later still receive them.
            view.onDocumentClick += v => onNodeDocumentClick?.Invoke(v);
            view.onPortClick += (v, p) => onPortClick?.Invoke(v, p);
            view.onPortValueChanged += (v, p, text) => onPortValueChanged?.Invoke(v, p, text);
            view.onPortOptionChosen += (v, p, index) => onPortOptionChosen?.Invoke(v, p, index);
            _nodeViews.Add(view);
            return view;
        }

        public void removeNodeView(Node node)
        {
            var view = getNodeView(node);
            // Removing a node that has no view does nothing.
            if (view == null) return;
            _nodeViews.Remove(view);
            Destroy(view.gameObject);
        }
    }
}
