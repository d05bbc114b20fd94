using System;
using System.Linq;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// A port of a node view: a button to connect it, its text and the field of the constant an unwired input takes.
    /// </summary>
    public class PortView : MonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private Text _nameText;
        [SerializeField] private InputField _valueInput;
        [SerializeField] private Dropdown _valueDropdown;

        public Port port { get; set; }

        public event Action<PortView> onClick;
        public event Action<PortView, string> onValueChanged;
        /// <summary>The index in the list of the chosen constant; -1 for the blank before it (none).</summary>
        public event Action<PortView, int> onOptionChosen;

        private void Awake()
        {
            _button.onClick.AddListener(() => onClick?.Invoke(this));
            _valueInput.onEndEdit.AddListener(text => onValueChanged?.Invoke(this, text));
            _valueDropdown.onValueChanged.AddListener(index => onOptionChosen?.Invoke(this, index - 1));
        }

        public void display(string text, string value, string[] options, int chosen)
        {
            _nameText.text = text;
            _valueInput.gameObject.SetActive(value != null);
            if (value != null)
                _valueInput.SetTextWithoutNotify(value);
            _valueDropdown.gameObject.SetActive(options != null);
            if (options == null)
                return;
            _valueDropdown.ClearOptions();
            _valueDropdown.AddOptions(new[] { "" }.Concat(options).ToList());
            _valueDropdown.SetValueWithoutNotify(chosen + 1);
        }
    }
}
