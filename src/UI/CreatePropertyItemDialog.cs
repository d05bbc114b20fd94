/*
 * Builds a PropertyItemInfo for a new property from a name field, a type dropdown and an array
 * toggle. setTypes supplies the value types and their display names. display clears the inputs and
 * hides any error tip. Confirm hands the built info to onConfirm listeners without closing the
 * dialog, which leaves closing to them: they can call hide on success or showErrorTip to keep it
 * open with a message.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class CreatePropertyItemDialog : MonoBehaviour
    {
        [SerializeField] private InputField _propertyName;
        [SerializeField] private Dropdown _typeDropdown;
        [SerializeField] private Toggle _isArrayToggle;
        [SerializeField] private GameObject _errorTipObj;
        [SerializeField] private Text _errorTipText;
        [SerializeField] private Button _confirmButton;
        [SerializeField] private Button _cancelButton;

        /// <summary>
        /// Index-aligned with the names passed to setTypes; both arrays need the same order and
        /// length.
        /// </summary>
        private ActionNodeValueType[] _propTypes;

        public void setTypes(ActionNodeValueType[] types, string[] names)
        {
            _propTypes = types;
            _typeDropdown.ClearOptions();
            // The names fill the options in order. If names is longer than types, choosing one of
            // the extra options falls back to integer on confirm.
            _typeDropdown.AddOptions(names.ToList());
        }

        public void display()
        {
            gameObject.SetActive(true);
            _propertyName.text = string.Empty;
            _isArrayToggle.isOn = false;
            // Hiding the tip here stops an error from the previous opening showing again on the
            // next one.
            _errorTipObj.SetActive(false);
        }

        public void hide()
        {
            gameObject.SetActive(false);
        }

        public void showErrorTip(string text)
        {
            _errorTipObj.SetActive(true);
            _errorTipText.text = text;
        }

        private void Awake()
        {
            _confirmButton.onClick.AddListener(onConfirmClicked);
            _cancelButton.onClick.AddListener(onCancelClicked);
        }

        public event Action<PropertyItemInfo> onConfirm;

        private void onConfirmClicked()
        {
            onConfirm?.Invoke(ToPropertyItemInfo());
        }
        private void onCancelClicked()
        {
            hide();
        }

        private PropertyItemInfo ToPropertyItemInfo()
        {
            ActionNodeValueType type = ActionNodeValueType.integer;
            int typeIndex = _typeDropdown.value;
            // An index outside the types array falls back to integer rather than failing.
            if (typeIndex >= 0 && typeIndex < _propTypes.Length)
            {
                type = _propTypes[typeIndex];
            }

            // The array toggle maps to a dimension of 1, otherwise 0.
            return new PropertyItemInfo(_propertyName.text, new NodeValueType(type, _isArrayToggle.isOn ? 1 : 0));
        }
    }
}
