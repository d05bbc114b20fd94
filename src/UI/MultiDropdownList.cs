/*
 * Runs inside the list that MultiInputDropdown's dropdown opens. While enabled, it reports itself
 * to that dropdown and adds any new non-empty text typed into its input field as a selected value.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class MultiDropdownList : MonoBehaviour
    {
        [SerializeField]
        private InputField _inputField;

        [SerializeField]
        private MultiInputDropdown _dropdown;

        [SerializeField]
        private Transform _optionsRoot;

        /// <summary>
        /// Not serialized, so copies instantiated from the template start with false and register
        /// normally; only the template itself is flagged, by MultiInputDropdown.Awake.
        /// </summary>
        public bool isTemplate { get; set; } = false;     //是不是作为模板，用于控制实际下拉列表子物体的OnEnable动作

        public void setOptionSelected(int index, bool selected)
        {
            // Toggles are indexed in hierarchy order, which must match the dropdown's option
            // order.
            var toggles = _optionsRoot.GetComponentsInChildren<Toggle>();
            if(index < 0 || index >= toggles.Length)
                throw new System.IndexOutOfRangeException($"设置的多选下拉列表选项索引{index}超出范围{toggles.Length}。");
            toggles[index].SetIsOnWithoutNotify(selected);
        }


        private void OnEnable()
        {
            if (isTemplate)
                return;
            _inputField.interactable = _dropdown.interactable;
            _inputField.onEndEdit.AddListener(onEndEditCallback);
            _dropdown.onShowDropdownList(this);
        }

        private void OnDisable()
        {
            if (isTemplate)
                return;
            _inputField.onEndEdit.RemoveListener(onEndEditCallback);
            _dropdown.onHideDropdownList(this);
        }

        private void onEndEditCallback(string text)
        {
            // Example: with values [a], typing b sets [a, b] through the values setter, which
            // raises onValueChanged.
            if (!_dropdown.values.Contains(text) && !string.IsNullOrEmpty(text))
                _dropdown.values = _dropdown.values.Append(text).ToArray();
        }
    }
}
