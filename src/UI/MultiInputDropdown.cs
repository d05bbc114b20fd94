/*
 * Keeps a multi-select dropdown in sync with a list of selected string values. The options list
 * the temporary values first, each shown by its own text, followed by the configured names. Option
 * index i maps to temporary value i, or to the configured value at i minus the temporary count.
 * Any selected value that is not configured is added to the temporary list. refreshOptions
 * rebuilds the options and selection flags after every change, and also every frame while the
 * dropdown is not active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BJSYGameCore.UI;
using UnityEngine;

namespace UI
{
    public class MultiInputDropdown : MonoBehaviour
    {
        private MultiDropdownList _dropdownList;
        [SerializeField]
        private bool _showingDropdownList;

        [SerializeField]
        private List<string> _values;
        [SerializeField]
        private List<string> _tempValues;

        [SerializeField]
        private MultiSelectDropdown _dropdown;

        [SerializeField]
        private List<string> _dropdownNames;
        [SerializeField]
        private List<string> _dropdownValues;

        public event Action<string[]> onValueChanged;

        private bool _interactable = true;
        public bool interactable
        {
            get
            {
                return _interactable;
            }

            set
            {
                _interactable = value;
                _dropdown.interactable = value;
            }
        }

        /// <summary>
        /// The getter returns a copy; the setter goes through Set and raises onValueChanged.
        /// </summary>
        public string[] values
        {
            get
            {
                return _values.ToArray();
            }

            set
            {
                Set(value);
            }
        }

        public void setValuesWithoutNotify(string[] values)
        {
            Set(values, false);
        }

        /// <summary>
        /// names[i] labels values[i]. The two should be the same length, since selections are
        /// mapped by index into the values.
        /// </summary>
        public void setDropdownValues(string[] names, string[] values)
        {
            _dropdownNames.Clear();
            _dropdownNames.AddRange(names);
            _dropdownValues.Clear();
            _dropdownValues.AddRange(values);
            refreshOptions();
        }

        public void updateOptionToggles()
        {
            if (!_showingDropdownList || !_dropdownList)
                return;
            // Uses the same temporary-then-configured order as the options, so toggle i matches
            // option i.
            var vals = _tempValues.Concat(_dropdownValues).ToArray();
            for(int i = 0;i<vals.Length;i++)
            {
                _dropdownList.setOptionSelected(i, _values.Contains(vals[i]));
            }
        }

        public void refreshShowingDropdown()
        {
            if (!_showingDropdownList)
                return;
            // Toggles this object off and on, then calls Show(true) with alphaFadeSpeed set to 0
            // so the list reappears without a fade; the old speed is restored afterwards.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            var oldSpeed = _dropdown.alphaFadeSpeed;
            _dropdown.alphaFadeSpeed = 0;
            _dropdown.Show(true);
            _dropdown.alphaFadeSpeed = oldSpeed;
        }

        public void onShowDropdownList(MultiDropdownList dropdownList)
        {
            _dropdownList = dropdownList;
            _showingDropdownList = true;
            // Temporary entries that are no longer selected are dropped only when the list opens.
            _tempValues.RemoveAll(v => !_values.Contains(v));
            refreshOptions();
        }

        public void onHideDropdownList(MultiDropdownList dropdownList)
        {
            _dropdownList = null;
            _showingDropdownList = false;
        }
        private void Awake()
        {
            // Flags the template's list so that only instantiated copies report to
            // onShowDropdownList.
            _dropdown.template.GetComponent<MultiDropdownList>().isTemplate = true;
            _dropdown.onValueChanged.AddListener(onDropdownValueChangedCallback);
        }

        private void Update()
        {
            if(!_dropdown.IsActive())
            {
                refreshOptions();
            }
        }

        private void onDropdownValueChangedCallback(bool[] values)
        {
            var result = new List<string>();
            for(int i =0;i<values.Length;i++)
            {
                if(values[i])
                {
                    // Example: with temporary [x] and values [a, b], the flags [true, false, true]
                    // give [x, b].
                    var val = i < _tempValues.Count ? _tempValues[i] : _dropdownValues[i - _tempValues.Count];
                    result.Add(val);
                }
            }
            Set(result.ToArray());
        }

        private void Set(string[] values, bool sendCallback = true)
        {
            _values.Clear();
            // Empty entries are dropped from the stored list, but subscribers get the array as it
            // was passed.
            _values.AddRange(values.Where(v => !string.IsNullOrEmpty(v)));
            refreshOptions();
            if (sendCallback)
                onValueChanged?.Invoke(values);
        }

        private bool refreshOptions()
        {
            bool changed = false;
            foreach(var val in _values)
            {
                if(!_dropdownValues.Contains(val) && !_tempValues.Contains(val))
                {
                    _tempValues.Add(val);
                    changed = true;
                }
            }
            //重置Option
            _dropdown.ClearOptions();
            _dropdown.AddOptions(_tempValues.Concat(_dropdownNames).ToList());
            updateDropdownValues();
            if (changed)
                refreshShowingDropdown();
            return changed;
        }

        private void updateDropdownValues()
        {
            _dropdown.SetValueWithoutNotify(_tempValues.Concat(_dropdownValues).Select(v => _values.Contains(v)).ToArray());
        }
    }
}
