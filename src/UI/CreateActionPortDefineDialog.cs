/*
 * Collects a new action port definition from a name field, a type dropdown, and array and params
 * toggles, then raises onConfirm with the result. setTypes fills the dropdown. display resets the
 * inputs and remembers the port type and title. Confirming reads the stored types array, so
 * setTypes must be called before the confirm button is used. Cancel only hides the dialog.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class CreateActionPortDefineDialog : MonoBehaviour
    {
        [SerializeField] private Text _title;
        [SerializeField] private InputField _propertyName;
        [SerializeField] private Dropdown _typeDropdown;
        [SerializeField] private Toggle _isArrayToggle;
        [SerializeField] private Toggle _isParamsToggle;
        [SerializeField] private GameObject _errorTipObj;
        [SerializeField] private Text _errorTipText;
        [SerializeField] private Button _confirmButton;
        [SerializeField] private Button _cancelButton;

        /// <summary>
        /// Parallel to the dropdown options: the index of an option is its index in this array.
        /// </summary>
        private (Type, string)[] _valueTypes;
        private ActionPortDefineType _portType;

        public void setTypes((Type, string)[] types)
        {
            _valueTypes = types;
            _typeDropdown.ClearOptions();
            // Only the display names go into the dropdown; the Type half of each pair stays in
            // _valueTypes for the lookup on confirm.
            _typeDropdown.AddOptions(types.Select(a => a.Item2).ToList());
        }

        public void display(ActionPortDefineType portType, string title, bool canBeParams)
        {
            gameObject.SetActive(true);
            // Kept until the next display call and copied into every item built on confirm.
            _portType = portType;
            _title.text = title;
            _propertyName.text = string.Empty;
            _isArrayToggle.isOn = false;
            _isParamsToggle.isOn = false;
            // Params cannot be switched on when disallowed, but a value left from before is reset
            // to off above.
            _isParamsToggle.interactable = canBeParams;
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

        public event Action<ActionPortDefineItem> onConfirm;

        private void onConfirmClicked()
        {
            // The dialog is not hidden here, so a listener that rejects the input can call
            // showErrorTip and leave the dialog open.
            onConfirm?.Invoke(ToPortDefineItem());
        }

        private void onCancelClicked()
        {
            hide();
        }

        private ActionPortDefineItem ToPortDefineItem()
        {
            Type type = typeof(object);
            int typeIndex = _typeDropdown.value;
            // Any index outside the types array, such as -1 for an empty dropdown, falls back to
            // object.
            if (typeIndex >= 0 && typeIndex < _valueTypes.Length)
            {
                type = _valueTypes[typeIndex].Item1;
            }

            // The name is passed exactly as typed, with no trimming and no check for empty text.
            return new ActionPortDefineItem(_propertyName.text, _portType, type, _isArrayToggle.isOn, _isParamsToggle.isOn);
        }
    }
}
