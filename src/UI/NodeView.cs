using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// A node of the graph editor: its title, a toggle that selects it, its help button and a view per port.
    /// </summary>
    public class NodeView : MonoBehaviour
    {
        [SerializeField] private Text _titleText;
        [SerializeField] private Toggle _selectToggle;
        [SerializeField] private Button _documentButton;
        [SerializeField] private GameObject _portList;
        [SerializeField] private PortView _portTemplate;

        private readonly List<PortView> _portViews = new List<PortView>();

        public Node node { get; private set; }
        public bool isSelected
        {
            get => _selectToggle.isOn;
            set => _selectToggle.isOn = value;
        }

        public event Action<NodeView> onDocumentClick;
        public event Action<NodeView, Port> onPortClick;
        public event Action<NodeView, Port, string> onPortValueChanged;
        public event Action<NodeView, Port, int> onPortOptionChosen;

        private void Awake()
        {
            _documentButton.onClick.AddListener(() => onDocumentClick?.Invoke(this));
        }

        /// <summary>Shows the node with a view per port, named "In_" or "Out_" and the port's key.</summary>
        public void display(Node node, string title, bool canOpenDocument, IEnumerable<Port> inputs, IEnumerable<Port> outputs)
        {
            this.node = node;
            _titleText.text = title;
            _documentButton.gameObject.SetActive(canOpenDocument);
            foreach (var (port, prefix) in inputs.Select(p => (p, "In_")).Concat(outputs.Select(p => (p, "Out_"))))
            {
                var view = Instantiate(_portTemplate, _portList.transform);
                view.gameObject.name = prefix + port.name;
                view.gameObject.SetActive(true);
                view.port = port;
                view.onClick += v => onPortClick?.Invoke(this, v.port);
                view.onValueChanged += (v, text) => onPortValueChanged?.Invoke(this, v.port, text);
                view.onOptionChosen += (v, index) => onPortOptionChosen?.Invoke(this, v.port, index);
                _portViews.Add(view);
            }
        }

        /// <summary>Sets the port's text, and the constant it takes when it is given one (null hides the field), or the names
        /// of the list it is chosen from (null hides the list) with the index of the chosen one.</summary>
        public void setPort(Port port, string text, string value, string[] options = null, int chosen = -1)
        {
            _portViews.FirstOrDefault(v => v.port == port)?.display(text, value, options, chosen);
        }
    }
}
