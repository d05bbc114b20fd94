// Stand-in for UnityEngine.UI.Dropdown: the option list and the chosen index with its change event.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [Serializable] public class OptionData { public string text; }
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        public List<OptionData> options => m_Options;
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public int value { get => m_Value; set => set(value, true); }
        public void SetValueWithoutNotify(int input) => set(input, false);
        /// <summary>As Unity's: kept within the options, and no event when nothing changes.</summary>
        void set(int input, bool notify)
        {
            if (input == m_Value || m_Options.Count == 0) return;
            m_Value = Mathf.Clamp(input, 0, m_Options.Count - 1);
            if (notify) onValueChanged.Invoke(m_Value);
        }
        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
        }
        public void AddOptions(List<string> options)
        {
            foreach (var text in options) m_Options.Add(new OptionData { text = text });
        }
    }
}
