/*
 * Edits the name of an animation reference. setKey prefills the input field, and confirm reports
 * whatever text the field holds at click time. setErrorTip only replaces the tip text and never
 * shows or hides anything.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Confirm and cancel only raise events; the listener controls visibility.
    /// </summary>
    public class CreateAnimationRefEditorDialog : MonoBehaviour
    {
        [SerializeField] private InputField _nameInputField;
        [SerializeField] private Text _errorTipText;
        [SerializeField] private Button _confirmButton;
        [SerializeField] private Button _cancelButton;

        // 设置键
        public void setKey(string key)
        {
            // Sets the text without firing the input field's change events.
            _nameInputField.SetTextWithoutNotify(key);
        }

        // 设置错误提示
        public void setErrorTip(string errorTip)
        {
            _errorTipText.text = errorTip;
        }

        protected void Awake()
        {
            _confirmButton.onClick.AddListener(onConfirmButtonClickedCallback);
            _cancelButton.onClick.AddListener(onCancelButtonClickedCallback);
        }

        public event Action<string> onConfirm;

        private void onConfirmButtonClickedCallback()
        {
            // Reads the live text, so any edits made after setKey are included.
            onConfirm?.Invoke(_nameInputField.text);
        }

        public event Action onCancel;

        private void onCancelButtonClickedCallback()
        {
            onCancel?.Invoke();
        }
    }
}
