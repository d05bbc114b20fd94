// Stand-in for UnityEngine.UI.InputField: the text and its change and end-of-edit events.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public string text
        {
            get => m_Text;
            // Unlike Unity's setter, this one applies no character limit, validation or line-type
            // stripping before storing.
            set
            {
                value ??= "";
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
        public void SetTextWithoutNotify(string value) => m_Text = value ?? "";
    }
}
