using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// One property of a card in the property foldout: its name and its value to type. An integer property
    /// reports the typed text as a number, and text that is no number is not reported; a reference property has
    /// a button to open what it names.
    /// </summary>
    public class PropertyItemField : MonoBehaviour
    {
        [SerializeField] private Text _nameText;
        [SerializeField] private InputField _valueInputField;
        [SerializeField] private ValueInputFieldButton _openButton;

        private PropertyItemInfo _info;

        public string propertyName => _info?.name;

        public event Action<string, object> onValueChanged;
        public event Action<string, int[], ValueInputFieldButton> onClickButton;

        public void updateItem(PropertyItemInfo info)
        {
            _info = info;
            _nameText.text = info.name;
            _valueInputField.SetTextWithoutNotify(info.value?.ToString() ?? string.Empty);
            _openButton.gameObject.SetActive(info.type.type != ActionNodeValueType.integer);
        }

        private void Awake()
        {
            _valueInputField.onEndEdit.AddListener(onEndEditCallback);
            _openButton.onClick += button => onClickButton?.Invoke(propertyName, new int[0], button);
        }

        private void onEndEditCallback(string text)
        {
            if (_info == null)
                return;
            if (_info.type.type == ActionNodeValueType.integer && _info.type.dimension == 0)
            {
                if (int.TryParse(text, out int number))
                    onValueChanged?.Invoke(_info.name, number);
                return;
            }
            onValueChanged?.Invoke(_info.name, text);
        }
    }
}
