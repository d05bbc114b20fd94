/*
 * A dialog for picking an event type by index; confirm reports the dropdown index without closing
 * the dialog, and cancel closes it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class CreateEventEffectDialog : MonoBehaviour
    {
        [SerializeField] private Dropdown _typeDropdown;
        [SerializeField] private Button _confirmButton;
        [SerializeField] private Button _cancelButton;

        public void setTypes(string[] types)
        {
            _typeDropdown.ClearOptions();
            _typeDropdown.AddOptions(types.ToList());
        }

        public void setEventValue(int index)
        {
            // Sets the selection without firing the dropdown's value-changed listeners; display
            // does not reset it.
            _typeDropdown.SetValueWithoutNotify(index);
        }

        public void display()
        {
            gameObject.SetActive(true);
        }

        public void hide()
        {
            gameObject.SetActive(false);
        }

        private void Awake()
        {
            _confirmButton.onClick.AddListener(onConfirmClicked);
            _cancelButton.onClick.AddListener(onCancelClicked);
        }

        public event Action<int> onConfirm;

        private void onConfirmClicked()
        {
            onConfirm?.Invoke(_typeDropdown.value);
        }
        private void onCancelClicked()
        {
            hide();
        }
    }
}
