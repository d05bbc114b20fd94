using System;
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

        public Port port { get; set; }

        public event Action<PortView> onClick;
        public event Action<PortView, string> onValueChanged;

        private void Awake()
        {
            _button.onClick.AddListener(() => onClick?.Invoke(this));
            _valueInput.onEndEdit.AddListener(text => onValueChanged?.Invoke(this, text));
        }

        public void display(string text, string value)
        {
            _nameText.text = text;
            _valueInput.gameObject.SetActive(value != null);
            if (value != null)
                _valueInput.SetTextWithoutNotify(value);
        }
    }
}
