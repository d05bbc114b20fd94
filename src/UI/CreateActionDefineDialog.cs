/*
 * A modal dialog for entering a new action define's name, category and type. display resets every
 * input. Confirm reports the raw texts and the selected type index without closing, and cancel
 * closes the dialog, so the owner decides whether to hide it or to show an error through
 * showErrorTip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class CreateActionDefineDialog : MonoBehaviour
    {
        [SerializeField] private InputField _nameInputField;
        [SerializeField] private InputField _categoryInputField;
        [SerializeField] private Dropdown _defineTypeDropdown;
        [SerializeField] private Text _errorTipText;
        [SerializeField] private Button _confirmButton;
        [SerializeField] private Button _cancelButton;

        public void display()
        {
            gameObject.SetActive(true);
            _nameInputField.text = string.Empty;
            _categoryInputField.text = string.Empty;
            _errorTipText.text = string.Empty;
            // Index 0 selects the first option supplied to setDefineTypeOptions.
            _defineTypeDropdown.value = 0;
        }

        public void hide()
        {
            gameObject.SetActive(false);
        }

        public void showErrorTip(string errorTip)
        {
            _errorTipText.text = errorTip;
        }

        public void setDefineTypeOptions(string[] typeOptions)
        {
            _defineTypeDropdown.ClearOptions();
            // The new options replace the old ones in the given order, so an option's array
            // position is the index reported on confirm.
            _defineTypeDropdown.AddOptions(new System.Collections.Generic.List<string>(typeOptions));
        }

        private void Awake()
        {
            _confirmButton.onClick.AddListener(onConfirmClicked);
            _cancelButton.onClick.AddListener(onCancelClicked);
        }

        public event Action<string, string, int> onConfirm;

        private void onConfirmClicked()
        {
            // The dialog stays open here, and texts are passed exactly as typed, including empty
            // ones.
            onConfirm?.Invoke(_nameInputField.text, _categoryInputField.text, _defineTypeDropdown.value);
        }

        private void onCancelClicked()
        {
            hide();
        }
    }
}
